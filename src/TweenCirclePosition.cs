using UnityEngine;

/// <summary>
/// Tween of the project's own in NGUI's style: moves the object's local position along an arc of
/// the circle of the given radius about center, from startAngle through totalAngle degrees.
/// </summary>
public class TweenCirclePosition : UITweener
{
	public float radius;
	public Vector3 center;
	public float totalAngle;
	public float startAngle;

	override protected void OnUpdate (float factor, bool isFinished)
	{
		float angle = (startAngle + totalAngle * factor) * Mathf.Deg2Rad;
		transform.localPosition = center + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * radius;
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>
	static public TweenCirclePosition Begin (GameObject go, float duration, float radius, Vector3 center, float totalAngle, float startAngle)
	{
		TweenCirclePosition comp = UITweener.Begin<TweenCirclePosition>(go, duration);
		comp.radius = radius;
		comp.center = center;
		comp.totalAngle = totalAngle;
		comp.startAngle = startAngle;
		return comp;
	}
}
