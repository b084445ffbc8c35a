// Stand-in for NGUI's UIFilledSprite (NGUI is not on this machine): a sprite drawn filled up to
// its fillAmount.
using UnityEngine;

public class UIFilledSprite : UISprite
{
	public override Type type
	{
		get { return Type.Filled; }
	}
}
