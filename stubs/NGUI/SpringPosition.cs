// Stand-in for NGUI's SpringPosition (NGUI is not on this machine): pulls the local position
// towards `target` on unscaled time, faster with a higher `strength`. On arrival it snaps to the
// target, disables itself and sends `callWhenFinished` by name to `eventReceiver`.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mLastTime = -1f;

	void OnEnable()
	{
		mLastTime = -1f;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = (mLastTime < 0f) ? 0f : now - mLastTime;
		mLastTime = now;

		Vector3 pos = transform.localPosition;
		float keep = (float)System.Math.Exp(-strength * delta);
		pos = target + (pos - target) * keep;

		if ((pos - target).sqrMagnitude < 0.0001f)
		{
			transform.localPosition = target;
			enabled = false;

			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			transform.localPosition = pos;
		}
	}
}
