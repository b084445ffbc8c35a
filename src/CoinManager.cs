/*
 * Hides a pooled coin one second after it is enabled and parks it at an x of half its index. It
 * then tells OffscreenCoinManager that this slot is free again.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
	public int coinValue = 1;
	public int index;
	
	private float killTime;

	void OnEnable()
	{
		killTime = Time.time+1.0f;
	}

	void FixedUpdate () 
	{
		if(Time.time >= killTime)
		{
			Reset();
		}
	}
	
	void Reset()
	{
		gameObject.SetActive(false);
		transform.position = new Vector3(0 + (index*0.5f),0,0);
		killTime = 0;
		// A value of 1 frees a bronze slot, 10 frees a silver slot, and any other value frees a
		// gold slot.
		if(coinValue == 1)
		{
			OffscreenCoinManager.instance.SetBronzeAvaialable(index, true);
		}	
		else if(coinValue == 10)
		{
			OffscreenCoinManager.instance.SetSilverAvaialable(index, true);
		}
		else
		{
			OffscreenCoinManager.instance.SetGoldAvaialable(index, true);
		}
	}
}
