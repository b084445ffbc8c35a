using UnityEngine;

/// <summary>
/// Detached armour uses the Rigidbody and BoxCollider to fall as a physics object.
/// </summary>
[RequireComponent (typeof (Rigidbody))]
[RequireComponent (typeof (BoxCollider))]

public class EnemyArmourPiece : MonoBehaviour {
	private Vector3 originalPosition;
	private Quaternion originalRotation;
	private Transform originalParent;

	private Rigidbody body;
	private BoxCollider boxCollider;

	private float killTime;
	private bool detached;

	/// <summary>
	/// Stores the local pose and parent so Reset can reattach the piece after a detach.
	/// </summary>
	void Awake(){
		//saving the original position for re-spawning purposes
		originalPosition = transform.localPosition;
		originalRotation = transform.localRotation;
		originalParent = transform.parent;

		body = GetComponent<Rigidbody>();
		boxCollider = GetComponent<BoxCollider>();
	}

	void Update(){
		// A detached piece is put back and hidden one second after it falls off.
		if(detached && Time.time >= killTime){
			Reset();
		}
	}

	//detach armor pieces so they dont follow the enemy forever
	public void Detach(){
		// Pieces that are already detached or inactive are skipped, so repeat hits do not restart
		// the timer.
		if(!detached && gameObject.activeInHierarchy){
			transform.parent = null;
			boxCollider.enabled = true;
			body.isKinematic = false;

			killTime = Time.time + 1;
			detached = true;
		}
	}

	//reset the armor piece back to its original location
	public void Reset(){
		if(boxCollider){
			boxCollider.enabled = false;
		}

		if(body){
			body.isKinematic = true;
		}

		transform.parent = originalParent;
		transform.localPosition = originalPosition;
		transform.localRotation = originalRotation;

		detached = false;
		killTime = 0;

		// Reset leaves the piece hidden; AdjustToLevel turns the needed sets back on.
		gameObject.SetActive(false);
	}
}
