// Stand-in for NGUI's UIDraggableCamera (NGUI is not on this machine): a camera moved by
// scrolling. Scroll adds to currentMomentum; each frame (unscaled time) the camera moves along
// the momentum while it dies away, travelling the momentum's full length in total.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = new Vector2(0f, 1f);
	public float scrollWheelFactor = 100f;
	public Vector2 currentMomentum = Vector2.zero;

	float mLastTime = -1f;

	public void Scroll(float delta)
	{
		if (enabled && gameObject.activeInHierarchy)
		{
			currentMomentum += scale * (delta * scrollWheelFactor);
		}
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = (mLastTime < 0f) ? 0f : now - mLastTime;
		mLastTime = now;

		if (currentMomentum.sqrMagnitude < 0.0001f)
		{
			currentMomentum = Vector2.zero;
			return;
		}
		Vector2 step = currentMomentum * (1f - (float)System.Math.Exp(-10f * delta));
		currentMomentum -= step;
		transform.localPosition += new Vector3(step.x, step.y, 0f);
	}
}
