using UnityEngine;

/// <summary>
/// Sits on each of a Behemoth's two reach objects (tag "Behemoth Reach"), the children whose
/// colliders reach into the lanes beside it while it blocks.
/// </summary>
public class BehemothReachCollider : MonoBehaviour
{
	public enum laneDirection { left, right };									// left is the lane below the Behemoth's, right the lane above
	
	/// <summary>
	/// Gets the Behemoth this reach object belongs to.
	/// </summary>
	public Behemoth GetParentScript()
	{
		return transform.parent.GetComponent<Behemoth>();
	}
}
