// Stand-in for NGUI's TweenRotation (NGUI is not on this machine): turns the local rotation
// from `from` to `to`. A zero quaternion target counts as no rotation (identity).
using UnityEngine;

public class TweenRotation : UITweener
{
	public Quaternion from = Quaternion.identity;
	public Quaternion to = Quaternion.identity;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Slerp(Usable(from), Usable(to), factor);
	}

	static Quaternion Usable(Quaternion q)
	{
		if (q.x == 0f && q.y == 0f && q.z == 0f && q.w == 0f) return Quaternion.identity;
		return q;
	}

	static public TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = comp.transform.localRotation;
		comp.to = rot;
		return comp;
	}
}
