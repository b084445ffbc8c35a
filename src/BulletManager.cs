/*
 * Pools two fixed sets of bullet objects, musket and shotgun, that are assigned in the inspector.
 * Awake marks every slot free and publishes the component through the static instance. Each getter
 * hands out the object under a rotating cursor, marks that slot taken and moves the cursor on with
 * wraparound. Callers free a slot again through the matching setter. A getter returns null when
 * the slot under the cursor is still taken, without checking any other slot.
 */
using UnityEngine;

public class BulletManager : MonoBehaviour
{
    /// <summary>
    /// Holds whichever manager ran Awake last; other scripts reach both pools through it.
    /// </summary>
    public static BulletManager instance;
    public GameObject[] musketBulletList, shotgunBulletList;
    /// <summary>
    /// Each array matches its object array by index, and true means that slot may be handed out.
    /// </summary>
    private bool[] musketBulletsAvaialable, shotgunBulletsAvaialable;
    private int nextMusketBulletIndex, nextShotgunBulletIndex;

    // Awake
    void Awake()
    {
        instance = this;
        musketBulletsAvaialable = new bool[musketBulletList.Length];
        for (int i = 0; i < musketBulletsAvaialable.Length; i++)
        {
            musketBulletsAvaialable[i] = true;
        }
        shotgunBulletsAvaialable = new bool[shotgunBulletList.Length];
        for (int i = 0; i < shotgunBulletsAvaialable.Length; i++)
        {
            shotgunBulletsAvaialable[i] = true;
        }
    }
    public void OnDestroy()
    {
        for (int i = 0; i < musketBulletList.Length; i++)
        {
            musketBulletList[i] = null;
        }
        for (int i = 0; i < shotgunBulletList.Length; i++)
        {
            shotgunBulletList[i] = null;
        }
    }
    public void SetMusketBulletsAvaialable(int index, bool setTo)
    {
        musketBulletsAvaialable[index] = setTo;
    }
    public void SetShotgunBulletsAvaialable(int index, bool setTo)
    {
        shotgunBulletsAvaialable[index] = setTo;
    }
    public GameObject GetNextAvaialableMusketBullet()
    {
        // The cursor stays put on a null return, so it keeps waiting for that same slot to be
        // freed.
        if (musketBulletsAvaialable[nextMusketBulletIndex])
        {
            SetMusketBulletsAvaialable(nextMusketBulletIndex, false);
            GameObject bullet = musketBulletList[nextMusketBulletIndex];
            nextMusketBulletIndex++;
            // Wraps the cursor to the start: with 4 bullets, index 3 is handed out and the cursor
            // returns to 0.
            if (nextMusketBulletIndex >= musketBulletList.Length)
            {
                nextMusketBulletIndex = 0;
            }
            return bullet;
        }
        else
            return null;
    }
    public GameObject GetNextAvaialableShotgunBullet()
    {
        if (shotgunBulletsAvaialable[nextShotgunBulletIndex])
        {
            SetShotgunBulletsAvaialable(nextShotgunBulletIndex, false);
            GameObject bullet = shotgunBulletList[nextShotgunBulletIndex];
            nextShotgunBulletIndex++;
            if (nextShotgunBulletIndex >= shotgunBulletList.Length)
            {
                nextShotgunBulletIndex = 0;
            }
            return bullet;
        }
        else
            return null;
    }

}
