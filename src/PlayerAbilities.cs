/*
 * Spawns an ability prefab at this object's position and attaches it as a child.
 */
using UnityEngine;

public class PlayerAbilities : MonoBehaviour {
	public GameObject Rage;
	public GameObject Passive;
	public GameObject Trap;

	void Awake(){
	}
	
	public void InstantiateAbility(GameObject abilityPrefab){
		GameObject ability = Instantiate(abilityPrefab, transform.position, Quaternion.identity) as GameObject;
		// Parenting makes the spawned ability follow the player.
		ability.transform.parent = transform;
	}
}
