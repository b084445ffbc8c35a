/*
 * A pooled bullet that does not travel on its own. Its caller sets the start, destination, target
 * enemy and an end time through the setters. While endWait is not -1, FixedUpdate moves it along
 * z. When the end time arrives, it returns itself to the pool through Reset, then damages the
 * enemy if that enemy is still spawned. If no enemy was set, it resets the combo instead. Reset
 * deactivates the bullet, restores its material and tells BulletManager that its index is free.
 */
using UnityEngine;

public class NewBullet : MonoBehaviour
{	
	public float speed = 2.0f;
	public float life = 2.0f;
	public float bounceStrength = 20f;
	public float moveInterval = 0.05f;
	public bool piercing;
	public int index;
	protected int damage = 2;
	protected bool hitTarget = false;
	
	protected float killTime;
	protected Material originalMat;
	protected float amtToMove;
	protected MeshRenderer rend;
	protected GameObject hitEffect;
	protected int lane;
	protected Rigidbody rigid;
	protected int enemyToHit = -1;
	protected GameObject enemyObject;
	protected Vector3 bulletDestination;
	protected Vector3 bulletStartPos;
	
	protected float endWait = -1;
	protected float waitLength = 0.5f;
	
	/// <summary>
	/// The shared material is cached so that Reset can undo any material swap.
	/// </summary>
	void Start(){
		rend = GetComponent<MeshRenderer>();
		originalMat = rend.sharedMaterial;
		hitTarget = false;
		enemyToHit = -1;
	}
	
	/// <summary>
	/// Clears the hit state each time the pool reactivates this bullet.
	/// </summary>
	void OnEnable(){
		killTime = Time.time +life;
		hitTarget = false;
		enemyToHit = -1;
	}
	
    void FixedUpdate()
	{
		if(endWait>-1){
			if(Time.time>=endWait){
				// The bullet returns to the pool first, so its slot is freed whether or not the
				// enemy still exists.
				Reset();
				if(enemyObject!=null){
					EnemyStatus stat = enemyObject.GetComponent<EnemyStatus>();
					// A target that has despawned in the meantime gets no damage and no counted
					// hit, and the combo is not reset in that case.
					if(stat!=null && stat.GetSpawned()){
						stat.TakeDamage(damage);
						ScoreManager.instance.incrementHits();
					}
				}else{
					ScoreManager.instance.ResetComboLevels();	
				}
				endWait = -1;
				enemyObject = null;

			}else{
				// The z distance is split into floor(waitLength / step + 1) moves; with 0.5 and a
				// 0.02 fixed step that is 26 moves, so a 5.2 gap gives 0.2 per move.
				float dist = (bulletDestination.z - bulletStartPos.z)/ (float)System.Math.Floor(waitLength/Time.deltaTime + 1);
				transform.position  = transform.position+(Vector3.forward*dist);
			}
		}
	}
	
	protected void ApplyDamage(EnemyStatus targetStatus)
	{
		if(targetStatus != null){
			targetStatus.TakeDamage(damage);
		}
	}
	
    public void SetDamage(int setTo){
        damage = setTo;
    }

    public void SetLife(float setTo){
        life = setTo;
    }
	
	public virtual void Reset(){
		gameObject.SetActive(false);
		// Parked bullets are spaced along x by index; index 2 sits at x = 6.
		transform.position = new Vector3(5+index*0.5f,0,0);
		amtToMove = 0;
		killTime = 0;
		rend.sharedMaterial = originalMat;
		BulletManager.instance.SetMusketBulletsAvaialable(index,true);
	}
	
	public void SetHitEffect(GameObject setTo){
		hitEffect = setTo;
	}
	
	public virtual void SetLane(int setTo){
		// Lanes 0 to 6 are stored as 1 to 7, and any value out of that range leaves lane
		// unchanged.
		if(setTo>=0 && setTo<=6){
			lane = setTo+1;
		}
	}
	
	public void SetEnemy(GameObject setTo){
		enemyObject = setTo;
	}
	
	public void SetDestination(Vector3 setTo){
		bulletDestination = setTo;
	}
	
	public void SetStartPos(Vector3 setTo){
		bulletStartPos = setTo;
	}
	
	public void SetEndWait(float setTo){
		endWait = setTo;
	}
	
	public void SetWaitLength(float setTo){
		waitLength = setTo;
	}
}
