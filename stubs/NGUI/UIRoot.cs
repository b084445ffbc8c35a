// Stand-in for NGUI's UIRoot (NGUI is not on this machine): keeps the manual height the UI is
// laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}
