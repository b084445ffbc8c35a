// Stand-in for NGUI's TweenAlpha (NGUI is not on this machine): fades the alpha of the widget
// (label or sprite) on the same object from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from * (1f - factor) + to * factor;
	}

	static public TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		comp.from = (widget != null) ? widget.alpha : 1f;
		comp.to = alpha;
		return comp;
	}
}
