// Stand-in for NGUI's UICheckbox (NGUI is not on this machine): a click toggles it; a change
// of isChecked sends `functionName` (OnActivate) with the new state to `eventReceiver`, or to
// its own object when none is set.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	[SerializeField] bool mChecked = false;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;

			GameObject target = (eventReceiver != null) ? eventReceiver : gameObject;
			if (!string.IsNullOrEmpty(functionName))
			{
				target.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}
