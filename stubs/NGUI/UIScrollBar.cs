// Stand-in for NGUI's UIScrollBar (NGUI is not on this machine): scrollValue (0..1); a change
// sends `functionName` with the new value to `eventReceiver`, or to its own object when none is
// set (nothing in the scripts answers the default name; a scene may name e.g.
// OptionsScrollbar.AdjustPositionFromScrollbar).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnScrollBarChange";
	[SerializeField] float mValue = 0f;

	public float scrollValue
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
