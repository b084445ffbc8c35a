/*
 * Drives a UFO's legacy Animation component. Named methods play its fly-in, fly-out and hover
 * clips, and the first two also play an optional sound through the music manager. IsPlaying checks
 * only fly-in and fly-out, so callers can wait for an arrival or departure to end.
 */
using UnityEngine;

public class UFOStatus : MonoBehaviour
{
    public AudioClip flyInClip, flyOutClip;
    public float flyInClipVolume = 1.0f, flyOutClipVolume = 1.0f;
    void OnDestroy()
    {
        flyInClip = null;
        flyOutClip = null;
    }
	void Start () {
    }
    public void PlayLandAnim()
    {
        PlayAnim("flyIn");
        if (flyInClip)
            MusicManager.instance.PlaySoundClip(flyInClip, flyInClipVolume);
    }
    public void PlayRunAnim()
    {               
        PlayAnim("flyOut");
        if (flyOutClip)
            MusicManager.instance.PlaySoundClip(flyOutClip, flyOutClipVolume);
    }
    public void PlaySpinAnim()
    {
        PlayAnim("Hover1");
    }
    public void PlayAnim(string anim)
    {
        animation.Play(anim);
    }
    public bool IsPlaying()
    {
        if (animation.IsPlaying("flyIn") || animation.IsPlaying("flyOut"))
            return true;
        else
            return false;
    }
    public void StopAnims()
    {
        animation.Stop();
    }
}
