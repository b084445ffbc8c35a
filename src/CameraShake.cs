using UnityEngine;

/// <summary>
/// Sits on "Main Camera". Shake() jolts the camera about where it stands for a moment, then puts it
/// back where it was.
/// </summary>
public class CameraShake : MonoBehaviour
{
	private float shakeDuration = 0.5f;											// how long a shake lasts, in real seconds
	private float shakeAmount = 0.05f;											// the furthest the camera strays on each axis
	
	private Vector3 originalPosition;											// where the camera is put back
	private float endShakeTime;													// the real time at which the shake ends
	private bool shaking;														// true while a shake is in progress
	
	/// <summary>
	/// Starts a shake, or lengthens the current one.
	/// </summary>
	public void Shake()
	{
		// A shake that starts during another keeps the place the first one started from
		if(!shaking)
		{
			originalPosition = transform.localPosition;
			shaking = true;
		}
		endShakeTime = Time.realtimeSinceStartup + shakeDuration;
	}
	
	void Update()
	{
		if(shaking)
		{
			if(Time.realtimeSinceStartup < endShakeTime)
			{
				transform.localPosition = originalPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), 
					Random.Range(-shakeAmount, shakeAmount), 0);
			}
			else
			{
				transform.localPosition = originalPosition;
				shaking = false;
			}
		}
	}
}
