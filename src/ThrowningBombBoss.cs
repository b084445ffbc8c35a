using UnityEngine;

/// <summary>
/// Has throw settings only; Start and Update do nothing yet.
/// </summary>
public class ThrowningBombBoss : MonoBehaviour {
	public GameObject bombPrefab;
	public float throwingFrequency = 2;
	public float throwningRange = 5;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
