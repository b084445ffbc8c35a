// Stand-in for NGUI's UISprite (NGUI is not on this machine): keeps the atlas, the sprite name
// and the fill amount (0..1) it would be drawn with. Nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
	}

	public UIAtlas atlas;
	public string spriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public virtual Type type
	{
		get { return Type.Simple; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
