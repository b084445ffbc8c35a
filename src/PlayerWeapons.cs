using UnityEngine;

/// <summary>
/// Allows the player to select different types of guns
/// </summary>
public class PlayerWeapons : MonoBehaviour {
	
	public GameObject[] Weapons;
	private int currentWeapon;

    /// <summary>
    /// Starts with the first gun selected
    /// </summary>
	void Awake () {
        currentWeapon = 0;
	}

    /// <summary>
    /// Check to see if the player has decided to change guns
    /// and change to that gun
    /// </summary>
	void Update () {
        // Weapon input is ignored while the menu is open or the game is paused.
        if (GameManager.instance.currentState == GameManager.gameState.StartMessage || GameManager.instance.GamePaused)
        {
            return;
        }

        // Each direct-select key returns right away, so Next or Previous Gun is never handled in
        // the same frame. Selecting the current gun does not reload it.
        if (Input.GetButtonDown("Musket"))
        {
            if (currentWeapon != 0)
            {
                currentWeapon = 0;
                LoadGun(currentWeapon);
            }
            return;
        }
        else if (Input.GetButtonDown("Shotgun"))
        {
            // The Shotgun needs at least two entries in Weapons, and the Ray Gun needs three.
            if (Weapons.Length > 1 && currentWeapon != 1 )
            {
                currentWeapon = 1;
                LoadGun(currentWeapon);
            }
            return;
        }
        else if (Input.GetButtonDown("Ray Gun"))
        {
            if (Weapons.Length > 2 && currentWeapon != 2)
            {
                currentWeapon = 2;
                LoadGun(currentWeapon);
            }
            return;
        }

        if (Input.GetButtonDown("Next Gun"))
        {
            if (Weapons.Length > 1)
            {
                // Wraps forward. With 3 weapons, index 2 goes back to 0.
                if (currentWeapon == Weapons.Length - 1)
                {
                    currentWeapon = 0;
                }
                else
                {
                    currentWeapon++;
                }
                LoadGun(currentWeapon);
            }
                        
        }
        else if(Input.GetButtonDown("Previous Gun"))
        {
            if(Weapons.Length > 1)
            {
                if (currentWeapon == 0)
                {
                    // Wraps backward. From 0 it goes to the last index, so with 3 weapons that is
                    // 2.
                    currentWeapon = Weapons.Length -1;
                }
                else
                {
                    currentWeapon--;
                }
                LoadGun(currentWeapon);
            }
        }

	}

    /// <summary>
    /// Changes the player's gun visual to match the gun they've selected
    /// and change the gun's functional.
    /// </summary>
    /// <param name="index">
    /// This is the currently selected gun
    /// </param>
	public void LoadGun(int index)
	{
		// The old gun is found by tag before the new one is created and tagged, so the new
		// instance is never the one removed.
		Destroy (GameObject.FindWithTag("Gun"));
		// X follows this object, while Y and Z keep the prefab's own position.
		Vector3 postition = new Vector3(transform.position.x, Weapons[index].transform.position.y ,Weapons[index].transform.position.z);
		GameObject actor =(GameObject) Instantiate(Weapons[index], postition, Quaternion.identity);

		actor.transform.parent = this.gameObject.transform;
		actor.tag = "Gun";
	}
}
