/*
 * Has an empty OnEnable handler, so enabling it does nothing.
 */
using UnityEngine;

public class SetPosition : MonoBehaviour {
	
	void OnEnable(){
	}
}
