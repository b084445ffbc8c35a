/*
 * Slows game time while the consumable is active and scales the current gun's reload time and the
 * player's movement rate by the same factor. It saves the original values so EndEffect can restore
 * them, and switchWeapons moves the reload scaling from the old gun to a new one.
 */
using UnityEngine;

public class CaneTime : Consumable {
	public float bulletTimeSpeed = 0.25f;
	private Weapon weaponScript;
	private PlayerStatus playerScript;
	float originalReloadTime, originalPlayerMovement;

	protected override void ActivateEffect() {
		consumableType = PlayerStatus.consumables.CaneTime;
		NewGameManager.instance.SetPowerupType(consumableType, true);
		Time.timeScale = bulletTimeSpeed;
		weaponScript = GameObject.FindGameObjectWithTag("Gun").GetComponent<Weapon>();
		originalReloadTime = weaponScript.reloadTime;
		weaponScript.reloadTime *= bulletTimeSpeed;
		playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStatus>();
		originalPlayerMovement = playerScript.movementRate;
		playerScript.movementRate *= bulletTimeSpeed;


		Vector3 newPos = new Vector3(this.transform.position.x, this.transform.position.y + 0.5F, this.transform.position.z);
		GameObject vis = (GameObject)Instantiate(this.visual, newPos, Quaternion.identity);
		vis.transform.parent = this.gameObject.transform;
		// Playback speed is divided by the factor (0.25 gives 4x), so the particles look
		// normal-speed under the slowed time scale.
		vis.GetComponent<ParticleSystem>().playbackSpeed *= 1/bulletTimeSpeed;
	}

	public void switchWeapons(GameObject newGun) {
		// The old gun is restored first, so only one Weapon is scaled at a time.
		weaponScript.reloadTime = originalReloadTime;
		weaponScript = newGun.GetComponent<Weapon>();
		originalReloadTime = weaponScript.reloadTime;
		weaponScript.reloadTime *= bulletTimeSpeed;
	}

	protected override void EndEffect() {
		// Time scale returns to exactly 1, not to a value saved at activation.
		Time.timeScale = 1 ;
		weaponScript.reloadTime = originalReloadTime;
		playerScript.movementRate = originalPlayerMovement;
	}
}
