/*
 * Counts damage, holds four parking-corner flags and a checked-spot count, and switches gameplay
 * UI: it hides every gameplay button and shows the level-complete or level-fail panel.
 */
using UnityEngine;

/// <summary>
/// Keeps the level's damage and parking corners, and its gameplay buttons and dialogs.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour
{
	public bool parkingCorner1Clear;
	public bool parkingCorner2Clear;
	public bool parkingCorner3Clear;
	public bool parkingCorner4Clear;
	public int checkedSpotCounter;

	public int demage;

	public GameObject[] game_play_buttons;
	public GameObject level_complete_panel;
	public GameObject level_fail_panel;

	public void UpdateDemage()
	{
		// Each call adds one, and nothing here resets or caps the count.
		demage++;
	}

	public void hide_all_game_play_buttons()
	{
		// Only deactivates the buttons; nothing here turns them back on.
		foreach (GameObject button in game_play_buttons)
			button.SetActive(false);
	}

	public void level_complete_dailoug()
	{
		level_complete_panel.SetActive(true);
	}

	public void level_fail_dailoug()
	{
		level_fail_panel.SetActive(true);
	}
}
