/*
 * Hands out bronze, silver and gold coin objects from three pools set in the inspector, each
 * paired with a private flag array of the same length. Awake publishes the instance and marks
 * every entry free. Each GetNextAvaialable call takes the lowest-indexed free entry and marks it
 * used. Entries become free again only through the Set calls with true, and the getters return no
 * index, so the caller must know which slot it holds.
 */
using UnityEngine;

public class OffscreenCoinManager : MonoBehaviour {

    public static OffscreenCoinManager instance;
    public GameObject[] bronzeList;
    public GameObject[] silverList;
    public GameObject[] goldList;
    /// <summary>
    /// One flag per entry of the matching list, true while that object is free, so the two arrays
    /// share indexes.
    /// </summary>
    private bool[] bronzeAvaialable;
    private bool[] silverAvaialable;
    private bool[] goldAvaialable;

    void Awake() {
        instance = this;
        bronzeAvaialable = new bool[bronzeList.Length];
        for(int i = 0; i < bronzeAvaialable.Length; i++) {
            bronzeAvaialable[i] = true;
        }
        silverAvaialable = new bool[silverList.Length];
        for(int i = 0; i < silverAvaialable.Length; i++) {
            silverAvaialable[i] = true;
        }
        goldAvaialable = new bool[goldList.Length];
        for(int i = 0; i < goldAvaialable.Length; i++) {
            goldAvaialable[i] = true;
        }
    }

    public void SetBronzeAvaialable(int index, bool setTo) {
        bronzeAvaialable[index] = setTo;
    }

    public void SetSilverAvaialable(int index, bool setTo) {
        silverAvaialable[index] = setTo;
    }

    public void SetGoldAvaialable(int index, bool setTo) {
        goldAvaialable[index] = setTo;
    }

    /// <summary>
    /// Scans from index 0, so freed low slots are reused first; returns null when every entry is
    /// taken.
    /// </summary>
    public GameObject GetNextAvaialableBronze() {
        for(int i = 0; i < bronzeAvaialable.Length; i++) {
            if(bronzeAvaialable[i] == true) {
                SetBronzeAvaialable(i, false);
                return bronzeList[i];
            }
        }
        return null;
    }

    public GameObject GetNextAvaialableSilver() {
        for(int i = 0; i < silverAvaialable.Length; i++) {
            if(silverAvaialable[i] == true) {
                SetSilverAvaialable(i, false);
                return silverList[i];
            }
        }
        return null;
    }

    public GameObject GetNextAvaialableGold() {
        for(int i = 0; i < goldAvaialable.Length; i++) {
            if(goldAvaialable[i] == true) {
                SetGoldAvaialable(i, false);
                return goldList[i];
            }
        }
        return null;
    }
}
