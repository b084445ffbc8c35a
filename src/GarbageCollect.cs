/*
 * Receives trigger enter events but takes no action on them.
 */
using UnityEngine;

public class GarbageCollect : MonoBehaviour
{
	void OnTriggerEnter(Collider KillMe)
	{
	}
}
