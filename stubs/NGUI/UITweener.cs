// Stand-in for NGUI's UITweener (NGUI is not on this machine): the base of the tweens.
// Written from the scripts' calls. A tween runs on unscaled time (Time.realtimeSinceStartup):
// after `delay` it goes from 0 to 1 over `duration`, then disables itself and sends
// `callWhenFinished` by name to `eventReceiver`.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public Method method = Method.Linear;
	public AnimationCurve animationCurve;
	public float delay = 0f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted = false;
	float mStartTime = 0f;

	/// <summary>
	/// Applies the tween at an eased factor (1 when it has arrived); isFinished on the last call.
	/// </summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	void OnEnable()
	{
		mStarted = false;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;

		if (!mStarted)
		{
			mStarted = true;
			mStartTime = now + delay;
		}
		if (now < mStartTime) return;

		float raw = (duration > 0f) ? (now - mStartTime) / duration : 1f;
		bool finished = raw >= 1f;
		OnUpdate(Ease(finished ? 1f : raw), finished);

		if (finished)
		{
			// Disabled before the callback, so a callback that begins a new tween keeps it running.
			enabled = false;

			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	float Ease(float f)
	{
		float val = f;

		if (f > 0f && f < 1f)
		{
			switch (method)
			{
				case Method.EaseIn: val = 1f - Mathf.Cos(f * Mathf.PI * 0.5f); break;
				case Method.EaseOut: val = Mathf.Sin(f * Mathf.PI * 0.5f); break;
				case Method.EaseInOut: val = 0.5f - 0.5f * Mathf.Cos(f * Mathf.PI); break;
				case Method.BounceIn: val = 1f - Bounce(1f - f); break;
				case Method.BounceOut: val = Bounce(f); break;
			}
		}

		if (animationCurve != null && animationCurve.length > 0)
		{
			val = animationCurve.Evaluate(val);
		}
		return val;
	}

	// Arrives at 1 after the first third, then makes two smaller hops back to 1.
	static float Bounce(float f)
	{
		if (f < 0.4f) return f * f / 0.16f;
		if (f < 0.8f)
		{
			float t = (f - 0.6f) / 0.2f;
			return 0.85f + 0.15f * t * t;
		}
		float u = (f - 0.9f) / 0.1f;
		return 0.96f + 0.04f * u * u;
	}

	/// <summary>
	/// Gets (or adds) the tween of type T on go and restarts it with the given duration. The
	/// receiver and callback are cleared; delay, method and curve keep their values.
	/// </summary>
	static public T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();

		comp.duration = duration;
		comp.eventReceiver = null;
		comp.callWhenFinished = "";
		comp.mStarted = false;
		comp.enabled = true;
		return comp;
	}
}
