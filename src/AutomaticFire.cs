using UnityEngine;

/// <summary>
/// This is a script for Gaurds or Sharpshooters which have the
/// Fire or Shotgun weapons
/// </summary>
public class AutomaticFire : MonoBehaviour
{
    public enum Facing
    {
        enemy = 1,
        player = -1
    }

	public GameObject bulletPrefab;
	public Facing shootTowards = Facing.player;
    public int numBullets = 1;
	/// <summary>
	/// These are yaw angles in degrees. The default range of 170 to 200 fans bullets around 180.
	/// </summary>
	public float spredMin = 170;
	public float spreadMax = 200;
	
	public float reloadTime = 5.0f;
	private float reload;

    /// <summary>
    /// This method shoots all the bullets the enemy has.
    /// </summary>
    void Fire()
    {
        for (int i = 1; i <= numBullets; i++)
        {
            // The float overload of Random.Range can return both the minimum and the maximum.
            float yRot = (Random.Range(spredMin, spreadMax));
            Quaternion bulletRotation = Quaternion.identity;
            bulletRotation.eulerAngles = new Vector3(0f, yRot, 0f);
            Instantiate(bulletPrefab, transform.position, bulletRotation);
            // Every bullet fired is added to numEnemiesOnField.
            GameManager.instance.numEnemiesOnField++;
        }
    }

    /// <summary>
    /// Constantly waits until after a given intervel to call Fire
    /// </summary>
    void Update()
	{
		// Reload starts at 0, so the first volley fires almost immediately, and after that every
		// reloadTime seconds of scaled time.
		if (Time.time > reload)
		{
			reload = Time.time + reloadTime;
			Fire();
		}
	}
}
