/*
 * On any trigger contact, destroys the entering object, then itself.
 */
using UnityEngine;

public class InstaDeathTower : MonoBehaviour {

	void OnTriggerEnter(Collider collided)
	{
		Destroy(collided.gameObject);
		Destroy(gameObject);
	}
}
