/*
 * Places a weapon button on a circular arc and shows the owned level of its gun, greying the pane
 * and icon at level 0. A click while the game is neither paused nor lost switches the player to
 * the shotgun or ray gun when GunManager has that gun. If a tutorial is running, the tutorial
 * stage is advanced first.
 */
using UnityEngine;

public class WeaponButtonAwakeScript : MonoBehaviour
{
	public int startingPosition;
	public Vector3 startingScale;
	
	private UILabel levelLabel;
	public string key;
	public UISprite background;
	public UISprite icon;
	public string disabledIconName;
	
	public PlayerStatus playerScript;
	
	private float currentAngle;
	private float[] anglePositions = {240f, 195f, 155f};//tween the sum to 180
	private float radius = 120.0f;
	private float duration = 0.75f;
	
	private EncryptionManager encryptionManager;
	
	void Start()
	{
		// currentAngle accumulates each tween's angle. For startingPosition 0 it is 240 after this
		// zero-duration call and 420 after the next call.
		CircularTween(anglePositions[startingPosition], 0f);
		CircularTween(180f, 0.5f);//distance from starting position to center, bottom of screen
		
		// Slot 0 keeps its scale; the other slots tween to startingScale over duration.
		if(startingPosition != 0)
			TweenScale.Begin(this.gameObject, duration, startingScale);
			
		encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
			
		int curItemCount=0;
		// The level stays 0 when no key is saved for the gun.
		if(PlayerPrefs.HasKey(key))
			curItemCount = encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(key));
	
		levelLabel = this.GetComponentInChildren<UILabel>();
		if(levelLabel)
		{
			levelLabel.text = curItemCount.ToString();
		}
	
	
		if(curItemCount==0)
		{
			if(background)
				background.spriteName = "GunPane_Disable";
				
			if(icon)
				icon.spriteName = disabledIconName;
		}
	}
	

	void OnClick()
	{
		if(!NewGameManager.instance.GetGamePaused() && !NewGameManager.instance.GetLost())
		{
			// Only the shotgun and ray gun keys are handled, so other keys do nothing on click.
			if(key == "shotgun" && GunManager.instance.GetGun("shotgun"))
			{
				if(NewGameManager.instance.InTutorial())
					NewGameManager.instance.AdvanceTutorialStage(NewGameManager.tutorialStage.Shotgun);
				playerScript.SwitchGun("shotgun");
				// GetCurrentGun is read after SwitchGun has run.
				playerScript.ChangeWeaponIcons(playerScript.GetCurrentGun(), PlayerStatus.gunTypes.Shotgun);
			}
			else if(key == "alien gun" && GunManager.instance.GetGun("alien gun"))
			{
				if(NewGameManager.instance.InTutorial())
					NewGameManager.instance.AdvanceTutorialStage(NewGameManager.tutorialStage.Raygun);
				playerScript.SwitchGun("alien gun");
				playerScript.ChangeWeaponIcons(playerScript.GetCurrentGun(), PlayerStatus.gunTypes.Raygun);
			}
		}
	}
	
	public void CircularTween(float angleToTween)
	{
		TweenCirclePosition.Begin(this.gameObject, duration, radius, new Vector3(20,0,0), angleToTween, currentAngle);
		// Each call adds its angle to currentAngle, so the next call passes the summed angle as
		// its start value.
		currentAngle += angleToTween;
	}
	
	public void CircularTween(float angleToTween, float newDuration)
	{
		TweenCirclePosition.Begin(this.gameObject, newDuration, radius, new Vector3(20,0,0), angleToTween, currentAngle);
		currentAngle += angleToTween;
	}
	
	

}
