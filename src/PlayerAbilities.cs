using UnityEngine;

public class PlayerAbilities : MonoBehaviour {
	public GameObject Rage;
	public GameObject Passive;
	public GameObject Trap;

	void Awake(){
	}
	
	public void InstantiateAbility(GameObject Ability){
		GameObject _EB = Instantiate(Ability, transform.position, Quaternion.identity) as GameObject;
		// Parenting makes the spawned ability follow the player as it changes lanes.
		_EB.transform.parent = transform;
	}
}
