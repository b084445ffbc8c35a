// Stand-in for NGUI's UIDragCamera (NGUI is not on this machine): put on a control, it passes
// scrolling over that control on to its draggable camera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;

	public void OnScroll(float delta)
	{
		if (enabled && draggableCamera != null) draggableCamera.Scroll(delta);
	}
}
