// Stand-in for NGUI's UIAtlas (NGUI is not on this machine): only the names of the sprites it
// holds (UISpriteAnimation takes its frames from them). No texture.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public string[] spriteNames;
}
