// Scene "Game": the pause, options, save, exit, message, repair and tutorial panels and the protips.
using UnityEngine;

namespace Host
{
	public static class GamePanels
	{

		/// <summary>
		/// Wires the in-game panels into the given manager and input manager. Every panel is built
		/// while active and is hidden only at the end.
		/// </summary>
		public static void Build(NewGameManager gm, Transform hud, GameObject fingers, TBPlayerInputManager input, UISlamText slam)
		{
			// Pause: the HUD button (and Escape) opens and closes the pause menu.
			GameObject pauseMenu = Common.Obj("Pause Menu", hud);
			// Common.Button adds only the collider the click needs; the label goes under the
			// button.
			PauseButtonClick pause = Common.Button("Pause Button", hud).AddComponent<PauseButtonClick>();
			pause.pauseMenu = pauseMenu;
			pause.FingerGestureControler = fingers;
			pause.pauseClip = Common.Clip("pause", 0.3f);
			Common.Label("Label", pause.transform, "Pause");
			gm.pauseButtonScript = pause;
			// The input manager and the pause button are given the same pause menu object.
			input.pauseMenu = pauseMenu;

			GameObject options = Common.Obj("Options Panel", hud);
			// The options button lives inside the pause menu and swaps it for the options panel;
			// the back button swaps the two back.
			OptionsButtonInGame openOptions = Common.Button("Options Button", pauseMenu.transform).AddComponent<OptionsButtonInGame>();
			openOptions.turnOffObjects = new[] { pauseMenu };
			openOptions.turnOnObjects = new[] { options };
			SwitchImageButtonClick musicBox = Common.Button("Music Box", options.transform).AddComponent<SwitchImageButtonClick>();
			// The music box needs a sprite to show CheckOn or CheckOff, and it keeps its setting
			// under the "MusicVolume" key.
			musicBox.gameObject.AddComponent<UISlicedSprite>();
			musicBox.key = "MusicVolume";
			musicBox.ActiveImage = "CheckOn";
			musicBox.InactiveImage = "CheckOff";
			OptionsButtonInGame back = Common.Button("Back Button", options.transform).AddComponent<OptionsButtonInGame>();
			back.turnOffObjects = new[] { options };
			back.turnOnObjects = new[] { pauseMenu };

			SaveGameButton save = Common.Button("Save Button", pauseMenu.transform).AddComponent<SaveGameButton>();
			save.clickClip = Common.Clip("click", 0.2f);
			save.text = new[] { Common.Label("Label", save.transform, "Save Game").gameObject };
			ExitGameButton exit = Common.Button("Exit Button", pauseMenu.transform).AddComponent<ExitGameButton>();
			exit.sceneName = "GameOver";
			// The exit button leads to "GameOver" and holds the music box from the options panel.
			exit.musicBox = musicBox;
			exit.clickClip = Common.Clip("click", 0.2f);

			// The message popup the save button opens: OK closes it (and then leaves for the menu), Yes saves over.
			GameObject popupObj = Common.Obj("Message Popup", hud);
			Common.Clips(popupObj, 0.3f, "popupAppear", "popupDisappear");
			MessagePopupInGame popup = popupObj.AddComponent<MessagePopupInGame>();
			popup.messageLabel = Common.Label("Message", popupObj.transform, "");
			popup.background = Common.Add<UISlicedSprite>("Background", popupObj.transform);
			GameObject ok = Common.Button("OK Button", popupObj.transform);
			ok.AddComponent<ClosePopup>();
			// Common.Button adds no UIButton, so Comp adds one here. The same holds for the No and
			// Yes buttons below.
			popup.cancelButton = Common.Comp<UIButton>(ok);
			GameObject no = Common.Button("No Button", popupObj.transform);
			no.AddComponent<ClosePopup>();
			popup.confirmNo = Common.Comp<UIButton>(no);
			GameObject yes = Common.Button("Yes Button", popupObj.transform);
			yes.AddComponent<ConfirmSaveGameButton>().button = save;
			// The Yes button is wired through the popup's bindingsButton slot, and its
			// ConfirmSaveGameButton points back at the save button.
			popup.bindingsButton = Common.Comp<UIButton>(yes);
			// Only OK starts active in the popup; No and Yes start hidden.
			no.SetActive(false);
			yes.SetActive(false);

			// The repair panel: pay orbs to repair the house and go on, or give up.
			GameObject repairPanel = Common.Obj("Repair Panel", hud);
			RepairPanelStatus repair = repairPanel.AddComponent<RepairPanelStatus>();
			repair.usesLabel = Common.Label("Orbs Remaining", repairPanel.transform, "");
			repair.costLabel = Common.Label("Cost", repairPanel.transform, "");
			repair.timeSlider = Common.Add<UISlider>("Time Slider", repairPanel.transform);
			GameObject repairButton = Common.Button("Repair Button", repairPanel.transform);
			RepairButtonClick yesRepair = repairButton.AddComponent<RepairButtonClick>();
			// Only the repair button sets performRepairs; the give-up button keeps the default.
			yesRepair.performRepairs = true;
			yesRepair.FingerGestureControler = fingers;
			repair.buttonScript = yesRepair;
			repair.buttonLabel = Common.Label("Label", repairButton.transform, "Repair");
			repair.yesButton = Common.Comp<UIButton>(repairButton);
			repair.yesButtonImage = Common.Add<UISlicedSprite>("Image", repairButton.transform);
			RepairButtonClick giveUp = Common.Button("Give Up Button", repairPanel.transform).AddComponent<RepairButtonClick>();
			giveUp.FingerGestureControler = fingers;
			Common.Label("Label", giveUp.transform, "Give Up");
			gm.repairPanel = repairPanel;

			// The tutorial: its panel and text, the close button, the highlights and the lane highlight.
			GameObject tutorialMenu = Common.Obj("Tutorial Menu", hud);
			gm.tutorialMenu = tutorialMenu;
			// The tutorial text and close button sit directly under the HUD rather than inside the
			// tutorial menu, so they are hidden separately at the end.
			gm.tutorialText = Common.Label("Tutorial Text", hud, "");
			GameObject close = Common.Button("Tutorial Close Button", hud);
			AdvanceTutorialButton advance = close.AddComponent<AdvanceTutorialButton>();
			advance.inputManager = input;
			// A two-way link: the close button holds the input manager, and the input manager
			// holds the close button.
			input.tutorialScript = advance;
			gm.tutorialCloseButton = close;
			string[] highlights = { "Score Highlight", "Orbs Highlight", "Repair Highlight" };
			gm.tutorialHighlights = new GameObject[highlights.Length];
			// The highlights go into tutorialHighlights in the order score, orbs, repair, as
			// indexes 0 to 2.
			for(int i = 0; i < highlights.Length; i++)
			{
				GameObject h = Common.Add<UISprite>(highlights[i], hud).gameObject;
				h.AddComponent<ToggleHighlight>();
				h.SetActive(false);
				gm.tutorialHighlights[i] = h;
			}
			// Made as a prefab, so the lane highlight sits under the inactive holder rather than
			// showing in the yard.
			GameObject laneHighlight = GameScene.Prefab("Lane Highlight");
			laneHighlight.AddComponent<MeshRenderer>();
			gm.tutorialLaneHighlight = laneHighlight;

			GameObject protips = Common.Obj("Protips Panel", hud);
			Protips tip = Common.Label("Protip", protips.transform, "").gameObject.AddComponent<Protips>();
			tip.numMessages = 4;
			tip.lastRealProtip = 3;
			gm.protipsPanel = protips;

			// Deactivated last, after every child and component exists. Hiding the pause menu also
			// hides its options, save and exit buttons.
			pauseMenu.SetActive(false);
			options.SetActive(false);
			repairPanel.SetActive(false);
			tutorialMenu.SetActive(false);
			gm.tutorialText.gameObject.SetActive(false);
			close.SetActive(false);
			protips.SetActive(false);
		}
	}
}
