/*
 * Deactivates its game object once the attached particle system stops playing.
 */
using UnityEngine;

public class DisableParticleEffect : MonoBehaviour
{
	private ParticleSystem particles;
	
	void Awake()
	{
		particles = GetComponent<ParticleSystem>();
	}

	void Update()
	{
		if(!particles.isPlaying)
		{
			this.gameObject.SetActive(false);
		}
	}
}
