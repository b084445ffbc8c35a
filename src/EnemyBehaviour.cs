using UnityEngine;

[RequireComponent (typeof (Status))]
[RequireComponent (typeof (SoundController))]

public class EnemyBehaviour : MonoBehaviour {
	private Status status;
	private SoundController soundcontroller;
	public OldSpoils spoils;
	public DropItem[] dropItems;

	public float speed = 1;
	public bool BouncesBack = true;

	void Start () {
		//getting the EnemyTile component, setting the tile starting location if the anchor tile exists
		status = gameObject.GetComponent <Status>();
		soundcontroller = GetComponent<SoundController>();
		soundcontroller.PlayClip(soundcontroller.spawningClip, false, gameObject);
	}
	
	void FixedUpdate () {
		float distance = speed*Time.fixedDeltaTime;
		transform.Translate (Vector3.back*distance);
	}
	
	void OnTriggerEnter(Collider target){
		if (target.tag == "House"){
			// damage the house
			Status houseStatus = target.GetComponent<Status>();
			int damageTaken = status.AttackStrength;
			houseStatus.HitPoints -= damageTaken;
			StatTracker.instance.houseDamage += damageTaken;			
			ScoreManager.instance.ResetComboLevels();
			Instantiate(houseStatus.HitEffect, houseStatus.HitEffect.transform.position, Quaternion.identity);
			// Dying at the house gives no spoils; setting HitPoints to 0 leaves the death handling
			// to Status.
			status.generateSpoils = false;
			status.HitPoints = 0;
		}
	}
	
	public void GenerateSpoils ()
	{
		int spoilsValue = spoils.numberOfSpoils ();
		if (spoilsValue == -1)
		{
			return;
		}
		else
		{
			// The drop count is scaled by the combo multiplier, e.g. 3 coins at x2 gives 6 coin
			// objects.
			spoilsValue *= ScoreManager.instance.getCurrentMuliplier();
			StatTracker.instance.goldCollected += (spoilsValue*spoils.spoilsPrefab.GetComponent<CoinManager>().coinValue);

			for (int i = 1; i <= spoilsValue; i ++)
			{
				Instantiate (spoils.spoilsPrefab, new Vector3(transform.position.x, 0.6f, transform.position.z), Quaternion.identity);
			}
		}
	}

	//spawns a random power up if the vehicle has any power ups available for it to drop
	public void DropPowerUp(){
		if(dropItems.Length > 0){
			int randomIndex = Random.Range (0, dropItems.Length);
			if(dropItems[randomIndex].CanDrop()){
				Instantiate(dropItems[randomIndex].DropItemPrefab, transform.position, Quaternion.identity);
			}
		}
	}
}

[System.Serializable]
public class OldSpoils{
	public GameObject spoilsPrefab;
	public int min = 1, max = 1;
	public double ChanceToDrop = 100;

	//true if the spoils can drop, false if not
	public bool canDrop(){
		// Clamps ChanceToDrop to 0..100; Random.Range(0, 100) gives 0..99, so 100 always drops and
		// 0 never does.
		if(ChanceToDrop < 0){
			ChanceToDrop = 0;
		}
		else if(ChanceToDrop > 100){
			ChanceToDrop = 100;
		}
		int randomNum = Random.Range (0, 100);
		if (randomNum < ChanceToDrop){
			return true;
		}
		return false;
	}

	public int numberOfSpoils(){
		if (canDrop()){
			// The int Random.Range excludes its upper bound, so max + 1 lets max itself be
			// returned; min = max = 1 always gives 1.
			return Random.Range(min, max + 1);
		}
		return -1;
	}
}
