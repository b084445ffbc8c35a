using UnityEngine;

/// <summary>
/// Arrow button that steps an OptionsScrollbar by increment within the range 0 to 1. Up lowers the
/// value and Down raises it.
/// </summary>
public class ScrollBarButton : MonoBehaviour
{
	public enum arrowDirection { Up, Down };
	public arrowDirection moveDirection;
	public OptionsScrollbar scroll;
	public float increment = 0.5f;
	public GameObject viewCamera;
	void OnClick()
	{
		// Any SpringPosition on the view camera is switched off before the scrollbar moves the
		// view.
		if(viewCamera)
		{
			SpringPosition spring = viewCamera.GetComponent<SpringPosition>();
			if(spring != null)
			{
				spring.enabled = false;
			}
		}
		float newScroll = scroll.GetScrollValuePosition();
		if(moveDirection == arrowDirection.Up)
		{
			// From 0.3 with an increment of 0.5, Up gives -0.2, which clamps to 0; from 0.8, Down
			// gives 1.3, which clamps to 1.
			newScroll -= increment;
			if(newScroll < 0f)
			{
				newScroll = 0f;
			}
			scroll.AdjustPositionFromScrollbar(newScroll);
			scroll.SetScrollValuePosition(newScroll);
		}
		else
		{
			newScroll += increment;
			if(newScroll > 1f)
			{
				newScroll = 1f;
			}
			scroll.AdjustPositionFromScrollbar(newScroll);
			scroll.SetScrollValuePosition(newScroll);
		}
	}
}
