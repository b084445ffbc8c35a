// Stand-in for NGUI's UICamera (NGUI is not on this machine). Only the click: the host calls
// UICamera.Click(go) and, as NGUI's camera does, the clicked object gets OnPress(true),
// OnPress(false) and OnClick -- only when it is active and has an enabled collider.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// Clicks go; returns false (and sends nothing) when go is missing, inactive or has no
	/// enabled collider.
	/// </summary>
	static public bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;

		Collider col = go.GetComponent<Collider>();
		if (col == null || !col.enabled) return false;

		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
