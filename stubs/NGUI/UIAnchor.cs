// Stand-in for NGUI's UIAnchor (NGUI is not on this machine): the scripts only look it up.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
