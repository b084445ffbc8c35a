// Stand-ins for NGUI's UIButton, UIButtonScale and UIButtonOffset (NGUI is not on this
// machine): in NGUI they only change a button's look on hover and press; here they are plain
// components the scripts enable and disable. Clicks reach the scripts through UICamera.Click.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}

public class UIButtonScale : MonoBehaviour
{
}

public class UIButtonOffset : MonoBehaviour
{
}
