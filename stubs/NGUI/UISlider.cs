// Stand-in for NGUI's UISlider (NGUI is not on this machine): sliderValue (0..1); a change
// sends `functionName` (OnSliderChange) with the new value to `eventReceiver`, or to its own
// object when none is set. The host's "slide" command sets sliderValue.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	[SerializeField] float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			mValue = val;

			GameObject target = (eventReceiver != null) ? eventReceiver : gameObject;
			if (!string.IsNullOrEmpty(functionName))
			{
				target.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
