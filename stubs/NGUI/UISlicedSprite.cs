// Stand-in for NGUI's UISlicedSprite (NGUI is not on this machine): a sprite drawn sliced.
// `type` stays overridable (the project's UITiledSprite reports Tiled).
using UnityEngine;

public class UISlicedSprite : UISprite
{
	public override Type type
	{
		get { return Type.Sliced; }
	}
}
