using UnityEngine;

/// <summary>
/// Charging weapon: Fire starts a charge and Update deals the damage to the whole lane once
/// reloadTime has passed.
/// </summary>
public class Raygun : Weapon
{
	public AudioClip chargeSound;//sound played when gun is charging
	public float chargeSoundVolume = 1.0f;//volume of charge sound
    public GameObject chargingParticle;//particle played when gun is charging
    public rayGunLaser laserScript;//script of the laser sight on the gun

    protected bool charging;//True if the gun is charging
    protected GameObject beam;//beam object charging

	void OnEnable()
	{
		charging = false;
        beam = null;
	}
	
	void OnDisable()
	{
        //if player dies or changes guns while charging, delete the beam
        Destroy(beam);
	}
	
	void Update()
	{
        //if the gun is charge and it is time to fire, then fire the gun
		if(charging && Time.time > reload)
        {
            if (!NewGameManager.instance.GetLost())
            {
                playerScript.GetComponent<PlayerStatus>().PlayFireRaygun();

                //gun sound
                if (fireSound)
                {
                    MusicManager.instance.PlaySoundClip(fireSound, fireSoundVolume);
                }

                //flash and bullet if requested
                if (muzzleFlash[0] != null)
                {
                    Instantiate(muzzleFlash[0], this.transform.position, Quaternion.identity);
                }

                // Damage goes straight to every enemy in the lane; no bullet object is spawned.
                NewGameManager.instance.DamageEnemiesInLane(bulletDamage);

                //on other weapons, this is when the bullet object would be spawned
            }
            else
            {
                //if player lost the game in the time the weapon was charging, destroy the charging beam
                Destroy(beam);
            }

            // Cleared on both paths so a lost game does not leave the gun stuck charging.
            charging = false;
            beam = null;
        }
	}
	
	public override void Fire()
	{
        //as long as the gun is not currently charging
        if (!charging)
		{
            //play charging sound
            if (chargeSound)
            {
                MusicManager.instance.PlaySoundClip(chargeSound, chargeSoundVolume);
            }

            //if beam exists create it so it starts charging
            if(chargingParticle)
            {
                // Beam appears 0.1 in front of the gun.
                Vector3 offset = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 0.1f);
                beam = (GameObject)Instantiate(chargingParticle, offset, Quaternion.identity);
            }

            //reload
            reload = Time.time + reloadTime;

            charging = true;//begin charging
            // Reported as fired at charge start, before any damage is dealt.
            NewGameManager.instance.SetBulletFired(true);
		}
	}
	
	/// <summary>
	/// Drops a pending charge without dealing damage.
	/// </summary>
	public void ResetCharging()
	{
		charging = false;

        //delete charging beam if it exists
        Destroy(beam);
        beam = null;
	}
	
	public bool IsCharging() { return charging; }
}
