/*
 * Draws the named icon at the object's position in the Scene view.
 */
using UnityEngine;

public class DrawGizmo : MonoBehaviour
{
	public string gizmoName;

	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, gizmoName, true);
	}
}
