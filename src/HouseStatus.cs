using UnityEngine;

public class HouseStatus : MonoBehaviour
{
    public GameObject hitEffect;
	public AudioClip takeDamageClip;
	

    public void TakeDamage(int damageAmount)
    {
        // Every hit also resets the combo levels.
        NewGameManager.instance.HouseTakeDamage(damageAmount);
        ScoreManager.instance.ResetComboLevels();
        
		if (takeDamageClip)
		{
            //make use of the sound effect volume
            float volume = 1.0f;
            // The sound switch stores 1 (on) or 0 (off), and with no saved key the clip plays at full volume.
            if (PlayerPrefs.HasKey("SoundEffectVolume"))
            {
                volume = PlayerPrefs.GetInt("SoundEffectVolume");
            }
            AudioSource.PlayClipAtPoint(takeDamageClip, transform.position, volume);
		}
    }
}
