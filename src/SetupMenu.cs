/*
 * Shows the pre-level loadout screen with IMGUI. Awake turns the names in ProgressTracker's
 * weapon, rage and trap lists into prefabs loaded from the Guns/, Rage/ and Traps/ Resources
 * folders, and adds them to the matching pane lists. OnGUI draws each pane as a box with three
 * empty slot images, then overlays the owned items' icons from left to right. Start Game asks
 * LevelManager to load the next level and hides the menu. Main Menu loads that scene and destroys
 * this object, which otherwise survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class pane
{
	public int x;
	public int y;
	public string PaneLabel;
	public List<GameObject> List;
}
public class SetupMenu : MonoBehaviour 
{
	public static SetupMenu instance;
	public Texture2D EmptySlot;

	[NonSerialized]
	public int SelectedActive;
	[NonSerialized]
	public int SelectedPassive;
	[NonSerialized]
	public int SelectedTrap;

	bool showMenu;
	/// <summary>
	/// Horizontal spacing in pixels between slot boxes. Pane width is three offsets plus 30, and
	/// height is one offset plus 30, so 80 gives a 270 by 110 box.
	/// </summary>
	int offset = 80;

	public pane Weapons;
	public pane Actives;
	public pane Passive;
	public pane Traps;
	
	void Awake () 
	{
		instance = this;
		showMenu = true;
		DontDestroyOnLoad(instance);


		for (int i = 0; i <= ProgressTracker.instance.weapons.Count - 1; i++)
		{
			Weapons.List.Add(Resources.Load("Guns/" + ProgressTracker.instance.weapons[i]) as GameObject);
		}

		if (ProgressTracker.instance.rageAbilities.Count > 0)
		{
			for (int i = 0; i <= ProgressTracker.instance.rageAbilities.Count - 1; i++)
			{
				Actives.List.Add(Resources.Load("Rage/" + ProgressTracker.instance.rageAbilities[i]) as GameObject);
			}
		}

		if (ProgressTracker.instance.trapAbilities.Count > 0)
		{
			for (int i = 0; i <= ProgressTracker.instance.trapAbilities.Count - 1; i++)
			{
				Traps.List.Add(Resources.Load("Traps/" + ProgressTracker.instance.trapAbilities[i]) as GameObject);
			}
		}
	}

	void OnGUI()
	{
		if(showMenu)
		{
			GUI.Box(new Rect(Weapons.x, Weapons.y, (offset)*3 + 30, offset+30), Weapons.PaneLabel);

			//Draws background slots for empty gun 'active' slots
			for (int i = 0; i <= 2; i++)
			{
				// Slot i sits at x+20+i*80, so the three 64-pixel slots start 20, 100 and 180
				// pixels into the pane. Item icons later reuse these same positions.
				GUI.Box(new Rect(Weapons.x + 20 + (i*offset), Weapons.y + 30, 64, 64), EmptySlot);
			}
			
			for (int i = 0; i < Weapons.List.Count; i++)
			{
				GUI.Box(new Rect(Weapons.x + 20 + (i*offset), Weapons.y + 30, 64, 64), Weapons.List[i].GetComponent<Gun>().icon);
			}

			GUI.Box(new Rect(Actives.x, Actives.y, (offset)*3 + 30, offset+30), Actives.PaneLabel);

			for (int i = 0; i <= 2; i++)
			{
				GUI.Box(new Rect(Actives.x + 20 + (i*offset), Actives.y + 30, 64, 64), EmptySlot);
			}

			if (ProgressTracker.instance.rageAbilities.Count > 0)
			{
				Texture[] widgets = new Texture[Actives.List.Count];
				for (int i = 0; i < widgets.Length; i++)
				{
					widgets[i] = Actives.List[i].GetComponent<Ability>().icon;
				}

				for (int i = 0; i < Actives.List.Count; i++)
				{
					GUI.Box(new Rect(Actives.x + 20 + (i*offset), Actives.y + 30, 64, 64), widgets[i]);
				}
			}

			GUI.Box(new Rect(Traps.x, Traps.y, (offset)*3 + 30, offset+30), Traps.PaneLabel);

			for (int i = 0; i <= 2; i++)
			{
				GUI.Box(new Rect(Traps.x + 20 + (i*offset), Traps.y + 30, 64, 64), EmptySlot);
			}

			if (ProgressTracker.instance.trapAbilities.Count > 0)
			{
				Texture[] widgets = new Texture[Traps.List.Count];
				for (int i = 0; i < widgets.Length; i++)
				{
					widgets[i] = Traps.List[i].GetComponent<Ability>().icon;
				}

				for (int i = 0; i < Traps.List.Count; i++)
				{
					GUI.Box(new Rect(Traps.x + 20 + (i*offset), Traps.y + 30, 64, 64), widgets[i]);
				}
			}

			if (GUI.Button(new Rect(Screen.width - 200, Screen.height - 100, 100, 50), "Start Game!"))
			{
				LevelManager.instance.LoadNextLevel();
				// Hiding the menu stops this persistent object from drawing its panes over the
				// next level.
				showMenu = false;
			}
			if(GUI.Button(new Rect(40, Screen.height - 100, 100, 50), "Main Menu"))
			{
				Application.LoadLevel("MainMenu");
				Destroy(gameObject);
			}
		}
	}
}
