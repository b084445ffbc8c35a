/*
 * Logs a debug message when a mouse press on this object is released.
 */
using UnityEngine;

public class MouseClickTest : MonoBehaviour
{
	void OnMouseUp()
	{
		Debug.Log("You Clicked me!");
	}
}
