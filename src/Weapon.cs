using UnityEngine;

/// <summary>
/// Base gun: Fire marks the first enemy in the lane as hit and sends a pooled musket bullet to it.
/// </summary>
public class Weapon : MonoBehaviour
{
    public string key;//key to find the gun in PlayerPrefs
    public AudioClip fireSound;//sound played each time the gun is fired
    public AudioClip loadSound;//sound played when the gun is loaded
    public int[] damageAtLevel;//damage that the gun does at each upgrade lavel
    public GameObject[] muzzleFlash;//one of two muzzleflashes to use on the first muzzle flash
    public GameObject playerScript;//script to find out the player status

    protected int level = 1;//upgrade level of the gun
    protected float reload;//reload speed of the gun
    protected GameObject enemyObject;//enemy object that the gun searches for
    protected GameObject bulletObject;//bullet object from the bullet pool
    protected Vector3 bulletDestination;//destination for the bullet
    protected Vector3 bulletStartPos;//start position of the bullet
    protected float endWait = -1.0f;//time that the bullet should wait to arrive at its destination
    private EncryptionManager encryptionManager;//game manager gets and stores information from PlayerPrefs

    public float reloadTime = 5;//total reload time between gun fire
	public float waitLength = 0.5f;//total wait length for firing a gun
    public int bulletDamage = 2;//damage the gun does
    public float fireSoundVolume = 1.0f;//volume on the gun sound
    public float loadSoundVolume = 1.0f;//volume for the gun load sound

    /// <summary>
    /// Accessor for the level
    /// </summary>
    public int Level
    {
        get { return level; }
    }

    void Awake()
    {
        //store the encryption manager reference
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();

        //the key is in PlayerPrefs (level is stored there)
        if (PlayerPrefs.HasKey(key))
        {
            //store the level found
            level = encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(key));
            // Stored levels above the table length are clamped and written back, so
            // damageAtLevel[level - 1] stays in range.
            if (level >= damageAtLevel.Length)
            {
                level = damageAtLevel.Length;
                encryptionManager.SetEncryptedItem(encryptionManager.StringToItem(key), level);
            }
            // A stored level of 0 or below is not clamped and would index out of range.
            bulletDamage = damageAtLevel[level - 1];
        }
        //the key is not in PlayerPrefs
        else
        {
            //store the starting level
            encryptionManager.SetEncryptedItem(encryptionManager.StringToItem(key), 1);
        }
		
        //start reload as soon as gun appears
        reload = Time.time;
		
		//gun sound
		if (loadSound)
		{
			MusicManager.instance.PlaySoundClip(loadSound, loadSoundVolume);
		}
		
		//store the starting position of the bullet
		bulletStartPos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 0.37f);
    }

	void OnDestroy()
	{
		muzzleFlash[0] = null;
		fireSound = null;
		loadSound = null;
	}
	
    public virtual void Fire()
    {
		//as long as the weapon is not reloading
        if (Time.time > reload)
        {
            //animate player
            playerScript.GetComponent<PlayerStatus>().PlayFire();

            //reset the reload
            reload = Time.time + reloadTime;

            //gun sound
            if (fireSound)
            {
                MusicManager.instance.PlaySoundClip(fireSound, fireSoundVolume);
            }

            //flash and bullet if requested
            if (muzzleFlash[0] != null)
            {
				GameObject flash = (GameObject)Instantiate(muzzleFlash[0], new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z + 0.37f), Quaternion.identity);
				// Flash is parented to the gun so it follows the player.
				flash.transform.parent = gameObject.transform;
            }

            //find enemy
            enemyObject = NewGameManager.instance.GetFirstEnemyInLane(playerScript.GetComponent<PlayerStatus>().GetCurrentLane());
			
			endWait = Time.time + waitLength;
			bulletStartPos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 0.37f);
			
			// A stale inactive enemy is removed from its lane; this shot then flies with the
			// previous destination and counts neither hit nor miss.
			if(enemyObject != null)
			{
				if (!enemyObject.active)
				{
                    Debug.Log("enemy is not active in lane " + playerScript.GetComponent<PlayerStatus>().GetCurrentLane());
                    NewGameManager.instance.RemoveFirstEnemyInLane(playerScript.GetComponent<PlayerStatus>().GetCurrentLane());
				}
				else
				{
						//set the enemy's hitpoints
						EnemyStatus enemyScript = enemyObject.GetComponent<EnemyStatus>();
						
						if(enemyScript != null)
						{
							enemyScript.SetWillBeHit(true, 0);//this enemy will be hit by bullet
						}
	
						// Bullet keeps the gun's x and y and only travels along z to the enemy.
						bulletDestination = new Vector3(bulletStartPos.x, bulletStartPos.y, enemyObject.transform.position.z);
						NewGameManager.instance.ZeroMisses();
				}
            }
            else
            {
				//set the destination in non hit mode
				bulletDestination = bulletStartPos + Vector3.forward*5f;
                NewGameManager.instance.IncrementMisses();
            }
			
			
            //Spawn the bullet from the bullet pool
			bulletObject = BulletManager.instance.GetNextAvaialableMusketBullet();
			bulletObject.transform.position = bulletStartPos;
			bulletObject.SetActive(true);
			
			NewBullet bulletScript = bulletObject.GetComponent<NewBullet>();
			bulletScript.SetDamage(bulletDamage);
			bulletScript.SetEnemy(enemyObject);
			bulletScript.SetDestination(bulletDestination);
			bulletScript.SetStartPos(bulletStartPos);
			bulletScript.SetEndWait(endWait);
			bulletScript.SetWaitLength(waitLength);

            NewGameManager.instance.SetBulletFired(true);
        }
    }
}
