/*
 * Swaps a renderer's material set between highlightMaterials and the set captured in Awake, so
 * that SwapHighlight(false) restores the starting look.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour
{
	public Material[] highlightMaterials;
	private Material[] originalMaterials;
	

	
	private bool highlighted;
	
	void Awake()
	{
		// The copy is taken in Awake, before any swap can replace the renderer's materials.
		originalMaterials = new Material[renderer.materials.Length];
		for (int i = 0; i < originalMaterials.Length; i++)
        {
        	originalMaterials[i] = renderer.materials[i];
        }
	}
	
	public void SwapHighlight(bool swapTo)
	{
		highlighted = swapTo;
		
		
		if(highlighted)
		{
			renderer.materials = highlightMaterials;
		}
		else
		{
			renderer.materials = originalMaterials;
		}
	}
}
