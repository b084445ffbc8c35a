/*
 * Shows or hides an optional mesh renderer; a null mesh is skipped.
 */
using UnityEngine;

public class HighlightLane : MonoBehaviour
{
	public MeshRenderer mesh;
	public ChangeMaterial[] laneObjects;

	public void SetRenderer(bool setTo)
	{
		if(mesh!=null)
			mesh.enabled = setTo;
	}

}
