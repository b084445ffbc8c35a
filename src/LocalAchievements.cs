/*
 * Keeps achievement progress on the device as percentages, one float per achievement name. The
 * values are mirrored between an in-memory array and PlayerPrefs keys of the same names. One
 * instance survives scene loads, and any later duplicate destroys its own GameObject in Awake.
 * Callers add progress by index through RegisterAchievementIfNotComplete, which caps each entry at
 * 100. Clear wipes both the stored keys and the in-memory values.
 */
using UnityEngine;

public class LocalAchievements : MonoBehaviour {

    public static LocalAchievements instance;

    string[] namesArray;
    float[] progressArray;

	void Awake ()
    {
		// A second copy, such as one in a scene that is loaded again, removes itself so the first
		// instance and the progress it loaded stay in use.
		if(instance)
    	{
	       	Destroy(gameObject);
	    }
    	else
    	{
    		instance = this;
    		DontDestroyOnLoad(gameObject);

            // Each name's position is its index for RegisterAchievementIfNotComplete and for
            // progressArray, so the order has to stay in step with callers. The declared size of
            // 71 forces the initializer to hold exactly that many names.
            namesArray = new string[ 71 ] {
                "SCORE_1000",
                "SCORE_5000",
                "SCORE_20000",
                "ALL_GUNS",
                "ALL_UTILITIES",
                "GRUNT_MUSKET_1",
                "GRUNT_MUSKET_2",
                "GRUNT_MUSKET_3",
                "GRUNT_SHOTGUN_1",
                "GRUNT_SHOTGUN_2",
                "GRUNT_SHOTGUN_3",
                "GRUNT_RAYGUN_1",
                "GRUNT_RAYGUN_2",
                "GRUNT_RAYGUN_3",
                "DODGER_MUSKET_1",
                "DODGER_MUSKET_2",
                "DODGER_MUSKET_3",
                "DODGER_SHOTGUN_1",
                "DODGER_SHOTGUN_2",
                "DODGER_SHOTGUN_3",
                "DODGER_RAYGUN_1",
                "DODGER_RAYGUN_2",
                "DODGER_RAYGUN_3",
                "BEHEMOTH_MUSKET_1",
                "BEHEMOTH_MUSKET_2",
                "BEHEMOTH_MUSKET_3",
                "BEHEMOTH_SHOTGUN_1",
                "BEHEMOTH_SHOTGUN_2",
                "BEHEMOTH_SHOTGUN_3",
                "BEHEMOTH_RAYGUN_1",
                "BHEMOTH_RAYGUN_2",
                "BEHEMOTH_RAYGUN_3",
                "TANK_MUSKET_1",
                "TANK_MUSKET_2",
                "TANK_MUSKET_3",
                "TANK_SHOTGUN_1",
                "TANK_SHOTGUN_2",
                "TANK_SHOTGUN_3",
                "TANK_RAYGUN_1",
                "TANK_RAYGUN_2",
                "TANK_RAYGUN_3",
                "FIRST_KILL",
                "LEVEL_5",
                "LEVEL_10",
                "LEVEL_15",
                "LEVEL_20",
                "ORBS_100",
                "ORBS_1000",
                "ORBS_2500",
                "MULTIPLIER",
                "FULL_UPGRADE_HOUSE",
                "FULL_UPGRADE_MUSKET",
                "FULL_UPGRADE_SHOTGUN",
                "FULL_UPGRADE_RAYGUN",
                "UPGRADE_GUN_3",
                "UPGRADE_GUN_MAX",
                "SPEND_1000",
                "SPEND_10000",
                "SPEND_50000",
                "HEAD_START",
                "DONT_FIRE",
                "LAST_SQUARE_10",
                "LAST_SQUARE_100",
                "LAST_SQUARE_1000",
                "LAST_STAND",
                "CREDITS",
                "MISS_8",
                "CANE_TIME_3",
                "CANE_TIME_5",
                "CANE_TIME_7",
                "PURCHASE"};

            progressArray = new float[71];

            for (int i = 0; i < namesArray.Length; ++i)
            {
                // Names that have never been saved start at zero progress.
                if (PlayerPrefs.HasKey(namesArray[i]))
                {
                    progressArray[i] = PlayerPrefs.GetFloat(namesArray[i]);
                }
                else
                {
                    progressArray[i] = 0.0f;
                }
            }
        }
	}

    /// <summary>
    /// Deletes the stored keys and zeroes the progress held in memory.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < namesArray.Length; ++i)
        {
            if (PlayerPrefs.HasKey(namesArray[i]))
            {
                PlayerPrefs.DeleteKey(namesArray[i]);
            }
            progressArray[i] = 0.0f;
        }
    }

    public void ShowAchievements()
    {

    }

    //We pass the name we want to save, and the percentage we wish to save it as
    public void RegisterAchievementIfNotComplete(string name, float percentage, int index)
    {
        // An entry that already reached 100 is left untouched and is not written again.
        if (progressArray[index] >= 100.0f)
            return;

        // Progress accumulates onto the stored value. For example, 40 stored plus 30 passed in
        // gives 70, while 90 plus 30 gives 120, which is clamped to 100.
        percentage += progressArray[index];

        if (percentage > 100.0f)
        {
            percentage = 100.0f;
        }

        progressArray[index] = percentage;

        // The key written here comes from the name argument, but Awake reloads by
        // namesArray[index], so callers must pass the name that matches the index.
        PlayerPrefs.SetFloat(name, percentage);
    }
}
