using UnityEngine;

/// <summary>
/// Updates the repair panel's widgets: the orbs-remaining and cost labels, a countdown slider and
/// the confirm button's label and clickability.
/// </summary>
public class RepairPanelStatus : MonoBehaviour 
{
	public UILabel usesLabel;
	public UISlider timeSlider;
	public RepairButtonClick buttonScript;
	public UILabel buttonLabel;
	public UIButton yesButton;
	public UISlicedSprite yesButtonImage;
	public UILabel costLabel;
	float startTime, endTime;

	void OnDestroy()
	{
		usesLabel = null;
		timeSlider = null;
		buttonScript = null;
		buttonLabel = null;
		yesButton = null;
		yesButtonImage = null;
	}
	public void UpdateLabel(int newValue)
	{
		usesLabel.text = newValue + " " + Localization.instance.Get ("Orbs") + " " + Localization.instance.Get ("Remaining");
		costLabel.text = "-" + NewGameManager.instance.GetRepairCost () + " " + Localization.instance.Get ("Orbs");
	}
	public void SetStartAndEndTimes(float end)
	{
		startTime = Time.time;
		endTime = end;
		timeSlider.sliderValue = 1f;
	}
	public void UpdateSlider()
	{
		// endTime is an absolute Time.time value; with a start of 10 and an end of 20, the value
		// at 15 is 1 - 5/10 = 0.5, and it drops below 0 once endTime has passed.
		float value = 1f - ((Time.time - startTime) / (endTime - startTime));
		timeSlider.sliderValue = value;
	}
	public void ChangeButtonLabel(string newText, int repairCost)
	{
		// Relabeling also switches RepairButtonClick to the path that checks and charges gold.
		buttonScript.SetRedirect(true);
		// A cost of 0 or less leaves out the bracketed amount; newText "Repair" with 30 gives
		// "Repair (30)".
		if(repairCost > 0)
		{
			buttonLabel.text = newText + " (" + repairCost + ")";
		}
		else
		{
			buttonLabel.text = newText;
		}
	}
	public void DisableButton()
	{
		yesButton.enabled = false;
		// Disabling the BoxCollider as well stops clicks from reaching the button.
		yesButton.gameObject.GetComponent<BoxCollider>().enabled = false;
	}
}
