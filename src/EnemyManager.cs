/*
 * Keeps fixed pools of pre-placed enemy objects for four enemy kinds, each inspector list paired
 * with a bool array of the same length marking which entries are free. Awake publishes the
 * component through the static instance and marks every entry free. Each GetNextAvaialable method
 * hands out the first free entry, marks it taken and returns null once the pool is exhausted. An
 * entry is handed out again only after a caller passes its index and true to the matching setter.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

    public static EnemyManager instance;

    public GameObject[] gruntList;
    public GameObject[] dodgerList;
    public GameObject[] behemothList;
    public GameObject[] splitterList;

    private bool[] gruntsAvaialable;
    private bool[] dodgersAvaialable;
    private bool[] behemothsAvaialable;
    private bool[] splittersAvaialable;

	// Use this for initialization
	void Awake ()
    {
        // Assigned in Awake so other scripts can reach the pools from their own Start.
        instance = this;
        //bool array init to 'true'
        gruntsAvaialable = new bool[gruntList.Length];
        for(int i = 0; i < gruntsAvaialable.Length; i++)
        {
            gruntsAvaialable[i] = true;
        }
        dodgersAvaialable = new bool[dodgerList.Length];
        for(int i = 0; i < dodgersAvaialable.Length; i++)
        {
            dodgersAvaialable[i] = true;
        }
        behemothsAvaialable = new bool[behemothList.Length];
        for(int i = 0; i < behemothsAvaialable.Length; i++)
        {
            behemothsAvaialable[i] = true;
        }
        splittersAvaialable = new bool[splitterList.Length];
        for(int i = 0; i < splittersAvaialable.Length; i++)
        {
            splittersAvaialable[i] = true;
        }
	}


    //-----Setters-----

    public void SetDodgersAvaialable(int index, bool setTo)
    {
        // The index must lie within the dodger list, or the array access throws.
        dodgersAvaialable[index] = setTo;
    }
    public void SetSplittersAvaialable(int index, bool setTo)
    {
        splittersAvaialable[index] = setTo;
    }
    public void SetBehemothsAvaialable(int index, bool setTo)
    {
        behemothsAvaialable[index] = setTo;
    }
    public void SetGruntsAvaialable(int index, bool setTo)
    {
        gruntsAvaialable[index] = setTo;
    }
    //-----Getters-----

    public GameObject GetNextAvaialableDodger()
    {
        // The scan starts at 0, so lower entries are reused first: with entries 0 and 2 free,
        // entry 0 is returned and flagged taken.
        for(int i = 0; i < dodgersAvaialable.Length; i++)
        {
            if(dodgersAvaialable[i] == true)
            {
                SetDodgersAvaialable(i, false);
                return dodgerList[i];
            }
        }
        return null;
    }

    public GameObject GetNextAvaialableSplitter()
    {
        for (int i = 0; i < splittersAvaialable.Length; i++)
        {
            if (splittersAvaialable[i] == true)
            {
                SetSplittersAvaialable(i, false);
                return splitterList[i];
            }
        }
        return null;
    }

    public GameObject GetNextAvaialableBehemoth()
    {
        for (int i = 0; i < behemothsAvaialable.Length; i++)
        {
            if (behemothsAvaialable[i] == true)
            {
                SetBehemothsAvaialable(i, false);
                return behemothList[i];
            }
        }
        return null;
    }

    public GameObject GetNextAvaialableGrunt()
    {
        int length = gruntsAvaialable.Length;
        for (int i = 0; i < length; i++)
        {
            if (gruntsAvaialable[i] == true)
            {
                // Clears the flag directly, with the same effect as SetGruntsAvaialable(i, false).
                gruntsAvaialable[i] = false;
                return gruntList[i];
            }
        }
        return null;
    }

    
}
