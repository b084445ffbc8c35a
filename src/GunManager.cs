/*
 * Tracks three gun slots, which of them the player owns and which is current. Start marks slot 0
 * owned and slots 1 and 2 owned only when both the PlayerPrefs key exists and the
 * EncryptionManager count is above zero. Next and previous cycling skip unowned slots, deactivate
 * the gun being left and parent it back under this object. GetGun also changes the current index,
 * which GetGunLevel undoes.
 */
using UnityEngine;

public class GunManager : MonoBehaviour {

	public static GunManager instance;

	public GameObject[] gunList;
	private bool[] gunsAvailable;
	private int index;

	private EncryptionManager encryptionManager;

	// Use this for initialization
	void Awake () {
		instance = this;
	}


	void Start()
	{
		gunsAvailable = new bool[3];
		for(int i = 0; i < gunsAvailable.Length; i++)
		{
			gunsAvailable[i] = false;
		}

        // The scene must hold an object named Encryption Manager with that component.
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();

		//always gonna have the basic gun avaialable
		gunsAvailable[0] = true;
		//if the player has the shotgun PlayerPref, set it to true
        if (PlayerPrefs.HasKey("shotgun") && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.SHOTGUN) > 0) gunsAvailable[1] = true;
        if (PlayerPrefs.HasKey("alien gun") && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.RAYGUN) > 0) gunsAvailable[2] = true;
	}

	public bool GetGunsAvailable(int getIndex)
	{
		if(getIndex >= 0 && getIndex < 3)
			return gunsAvailable[getIndex];
		else
			return false;
	}

	public int GetCurrentIndex()
	{
		return index;
	}

	public void SetCurrentIndex(int setTo)
	{
		if(setTo >= 0 && setTo < 3)
			index = setTo;
	}

	public GameObject GetGunAtIndex(int getIndex)
	{
		if(getIndex >= 0 && getIndex < 3)
			return gunList[getIndex];
		else
			return null;
	}

	public GameObject GetCurrentGun()
	{
		return gunList[index];
	}

	public string GetCurrentGunName()
	{
		// These names match the item names the EncryptionManager stores for the three guns.
		if(index == 0)
			return "musket";
		else if(index == 1)
			return "shotgun";
		else if(index == 2)
			return "alien gun";

		Debug.Log("NULL");
		return null;
	}

	public GameObject GetGun(string name)
	{
		if(name == "musket")
		{
			index = 0;
			return gunList[0];
		}
		else if(name == "shotgun" && gunsAvailable[1])
		{
			index = 1;
			return gunList[1];
		}
		else if(name == "alien gun" && gunsAvailable[2])
		{
			index = 2;
			return gunList[2];
		}
		else
			return null;
	}

    public int GetGunLevel(string name)
    {
        // GetGun makes the gun it finds the current one, so the current index is put back.
        int current = index;
        int level = GetGun(name).GetComponent<Weapon>().Level;
        index = current;
        return level;
    }

    //will do this when both guns get grabbed again
    public void DeactiveGuns()
    {
        // Parks every active gun except the current one under this object, disabled.
        for(int i = 0; i < gunList.Length; i++)
        {
            if (i != index)
            {
                if(gunList[i].activeInHierarchy)
                {
                    gunList[i].SetActive(false);
                    gunList[i].transform.parent = this.transform;
                }
            }
        }
    }

	public GameObject GetPreviousAvailableGun()
	{
		int prev = index;
		index--;
		if(index < 0)
			index = 2;
		// Slot 0 is always owned after Start, so the loop stops within three steps.
		while(!gunsAvailable[index])
		{
			index--;
			if(index < 0)
				index = 2;
		}
        if (prev != index)
        {
            gunList[prev].SetActive(false);
            gunList[prev].transform.parent = this.transform;
        }
		return gunList[index];
	}

	public GameObject GetNextAvailableGun()
	{
		int prev = index;
		index = (index + 1) % 3;
		// Wraps modulo 3: from slot 0 with only slots 0 and 2 owned, slot 1 is skipped, slot 2 is
		// returned and gun 0 is deactivated.
		while(!gunsAvailable[index])
		{
			index = (index +1) % 3;
		}
        if (prev != index)
        {
            gunList[prev].SetActive(false);
            gunList[prev].transform.parent = this.transform;
        }
		return gunList[index];
	}
}
