// Stand-in for NGUI's TweenPosition (NGUI is not on this machine): moves the local position
// from `from` to `to`. `playSound` is this project's extension: it turns true when the object
// arrives at `to` (MainMenuPanelAnimate plays its bounce clip then).
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool playSound;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
		if (isFinished || factor >= 1f) playSound = true;
	}

	static public TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.transform.localPosition;
		comp.to = pos;
		comp.playSound = false;
		return comp;
	}
}
