// Stands in for the FingerGestures library's FingerGestures component: it watches the mouse and turns a
// press and release of the left button at nearly one point into OnFingerTap(0, position). The scene that
// wants taps hosts one.
using System;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	// How far, in pixels, the release may be from the press for a tap.
	const float TapTolerance = 5.0f;

	public static event Action<int, Vector2> OnFingerTap;

	bool pressed;
	Vector3 pressPosition;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressed = true;
			pressPosition = Input.mousePosition;
		}
		if (pressed && Input.GetMouseButtonUp(0))
		{
			pressed = false;
			Vector3 position = Input.mousePosition;
			if (Vector3.Distance(position, pressPosition) <= TapTolerance && OnFingerTap != null)
				OnFingerTap(0, new Vector2(position.x, position.y));
		}
	}
}
