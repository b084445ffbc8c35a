/*
 * In Awake, caches the UIAnchor on the same object and then destroys this component, so nothing
 * here runs after Awake.
 */
using UnityEngine;

public class PositionBasedOnPlatform : MonoBehaviour
{
	private const int IPHONE_HEIGHT = 480;
	private const int IPHONE_HEIGHT_RETINA = 640;

	private const int IPAD_HEIGHT = 768;
	private const int IPAD_HEIGHT_RETINA = 1536;

	private UIAnchor anchor;

	public int buttonOffset;

	public int distanceFromEdge;

	// iphone only values
	public int startPosition_iPhone;

	public int CentreButton;

	public bool LeftSided;

	public Transform[] Buttons;

	void Awake()
	{
		anchor = GetComponent <UIAnchor>();

		// don't need this laoded now
		Destroy(this);
	}
}
