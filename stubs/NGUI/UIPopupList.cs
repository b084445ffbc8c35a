// Stand-in for NGUI's UIPopupList (NGUI is not on this machine): the items it offers and the
// current selection; a change of selection sends `functionName` (OnSelectionChange) with the
// new item to `eventReceiver`, or to its own object when none is set. The host's "select"
// command sets selection.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	[SerializeField] string mSelection = "";

	public string selection
	{
		get { return mSelection; }
		set
		{
			if (mSelection == value) return;
			mSelection = value;

			GameObject target = (eventReceiver != null) ? eventReceiver : gameObject;
			if (!string.IsNullOrEmpty(functionName))
			{
				target.SendMessage(functionName, mSelection, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// As NGUI's Start: with nothing selected yet, the first item is chosen (and announced).
	/// </summary>
	void Start()
	{
		if (string.IsNullOrEmpty(mSelection) && items.Count > 0) selection = items[0];
	}
}
