/*
 * Plays each clip on a new temporary GameObject with its own AudioSource, destroyed after the
 * clip's length. The object is placed at a given object or point. Volume comes from the
 * SoundEffectVolume pref, or 1 when the pref is absent. The AudioSource is returned so callers can
 * adjust it, and a null clip returns null without creating anything.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	public AudioClip spawningClip;
	public AudioClip attackingClip;
	public AudioClip takingDamageClip;
	public AudioClip deathClip;
	public AudioClip Fire;
	public AudioClip Reload;
	
	public void PlayClip(AudioClip clip, bool loop)
	{
		// With no origin, the sound object stays where new objects start, at world origin.
		PlayClip(clip, loop, null);
	}
	
	public AudioSource PlayClipAtLocation(AudioClip clip, bool loop,Vector3 originPoint){
		if(clip == null){
			return null;	
		}
		GameObject audioObject = new GameObject("Audio: " + clip.name);
		// New objects start at world origin, so a zero point and no point give the same placement.
		if (originPoint != Vector3.zero)
		{
			audioObject.transform.position = originPoint;
		}
		AudioSource audioSource = (AudioSource)audioObject.AddComponent("AudioSource");
		audioSource.clip = clip;
		audioSource.loop = loop;
		if(PlayerPrefs.HasKey("SoundEffectVolume")){
			// The pref is read as an integer, and AudioSource volume spans 0 to 1, so a stored 0
			// mutes and 1 or more plays at full volume.
			audioSource.volume = PlayerPrefs.GetInt("SoundEffectVolume");
		}else{
			audioSource.volume = 1.0f;
		}
		audioSource.rolloffMode = AudioRolloffMode.Linear;
		audioSource.Play();
		// The object is destroyed after one clip length, even when loop is true.
		Destroy(audioObject,clip.length);
		return audioSource;
	}

    public AudioSource PlayClip(AudioClip clip, bool loop, GameObject origin)
    {
		if(clip == null){
			return null;	
		}
        GameObject audioObject = new GameObject("Audio: " + clip.name);
        if (origin != null)
        {
            audioObject.transform.position = origin.transform.position;
        }
        AudioSource audioSource = (AudioSource)audioObject.AddComponent("AudioSource");
        audioSource.clip = clip;
        audioSource.loop = loop;
		if(PlayerPrefs.HasKey("SoundEffectVolume")){
			audioSource.volume = PlayerPrefs.GetInt("SoundEffectVolume");
		}else{
			audioSource.volume = 1.0f;
		}
		audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.Play();
        Destroy(audioObject, clip.length);
		return audioSource;
    }
}
