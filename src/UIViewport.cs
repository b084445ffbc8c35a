using UnityEngine;

/// <summary>
/// Viewport script -- attach this to a camera to give it control over rect, clip area and aspect ratio.
/// Using this script you can scale the camera's viewport as the screen is being resized, to achieve results
/// similar to scene view in that the scene's contents always fit inside the viewport.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public float fullSize = 1f;							// Orthographic size used to calculate the viewport
	public Camera sourceCamera;							// Source camera should have its properties retained
	public Transform topLeft, bottomRight;				// Objects that work as points -- have this camera fit inside these
	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			var topLeftScreen = sourceCamera.WorldToScreenPoint(topLeft.position);
			var bottomRightScreen = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen points become 0..1 fractions, y taken from bottomRight since screen y grows
			// upward. E.g. topLeftScreen=(100,500), bottomRightScreen=(500,100) on 1000x1000 gives (0.1,0.1,0.4,0.4).
			var rect = new Rect(topLeftScreen.x / Screen.width, bottomRightScreen.y / Screen.height, (bottomRightScreen.x - topLeftScreen.x) / Screen.width, (topLeftScreen.y - bottomRightScreen.y) / Screen.height);
			// Scaling by rect height keeps the same world scale as a full-screen view.
			var size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
