// Stand-in for NGUI's UIWidget (NGUI is not on this machine): the base of labels and sprites,
// keeping colour, alpha and depth. Nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth = 0;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}
}
