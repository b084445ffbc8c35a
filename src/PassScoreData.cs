using UnityEngine;

public class PassScoreData : MonoBehaviour 
{
	//Data that needs to be ported over to leaderboard scene
	public static PassScoreData instance;
	int orbs;
	float time;
	int score;
    /// <summary>
    /// Counts releases, since two callers each give the object up once.
    /// </summary>
    int timesDestroyed = 0;
    int protipIndex = -1;

	void Awake ()
	{
		// Every new instance takes over the static reference and is kept across loads without a
		// duplicate check.
		instance = this;
		DontDestroyOnLoad(instance);
	}

	public void SetScoreInfo(int setOrbs, float setTime, int setScore)
	{
		//Set the new score info to be passed along in the data class
		orbs = setOrbs;
		time = setTime;
		score = setScore;
	}

	public int GetOrbs()
	{
		return orbs;
	}

	public int GetScore()
	{
		return score;
	}

	public float GetTime()
	{
		return time;
	}

    public void DestroyObject()
    {
        timesDestroyed += 1;

        //Only destroy the object once it has been released twice
        if (timesDestroyed >= 2)
        {
            Destroy(gameObject);
        }
    }

    public void SetProtipIndex(int setTo)
    {
        protipIndex = setTo;
    }
}
