/*
 * Pause menu for a level. Escape or the mobile pause button freezes time with timeScale 0 and
 * swaps the game HUD for the pause panel. Escape or Resume restores both. The controls panel hides
 * the player's weapon and katana until BackControlsMenu turns them back on. Start saves the
 * current build index as progress, and the static pause flag tells other scripts when the game is
 * frozen.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Esc : MonoBehaviour 
{
	public GameObject GameMenu, PausaMenu, ControlsMenu;
	public GameObject MobileUpramMenu, MobileUpravText, UpravText;

	private bool PausaMobileBool;

	/// <summary>
	/// Public static flag for other scripts: true only while this menu holds the game paused.
	/// </summary>
	public static bool pause;

	public void PausaMobile(){
		PausaMobileBool = true;
	    MobileUpramMenu.SetActive(false);
	}
	private void Start() {
		// Saves progress when the player arrived normally, or when this scene lies past the
		// replayed level. The replayed level's build index is the number after the first five
		// characters of its button name, plus 1. For example, a suffix of 3 gives 4. Because of
		// the short-circuit, that name is only parsed when cheakStartLevels is false.
		if(Menu.cheakStartLevels || Convert.ToInt32(Menu.selectedlevel.Substring(5, Menu.selectedlevel.Length-5)) + 1 < SceneManager.GetActiveScene().buildIndex){
			PlayerPrefs.SetInt("Num_levelYA", SceneManager.GetActiveScene().buildIndex);
		}
		Time.timeScale = 1.0f;
	}
    private void Update() {
        if(Input.GetKeyUp(KeyCode.Escape) || PausaMobileBool){
			if (Time.timeScale == 1.0f){
				// The mobile request is used up here, so it pauses only once.
				PausaMobileBool = false;
				ChangeCursor.CheckChangeOnPricel = false;
				Time.timeScale = 0.0f;
				MobileUpramMenu.SetActive(false);
				GameMenu.SetActive(false);
				PausaMenu.SetActive(true);
				pause = true;
				// Without this return, the same Escape release would meet the unpause check below
				// in the same frame (timeScale is now 0) and resume at once.
				return;
        	}
		}
		// Escape resumes only when the controls panel is closed; otherwise the key does nothing
		// until BackControlsMenu returns to the pause panel.
		if(Input.GetKeyUp(KeyCode.Escape) && ControlsMenu.activeSelf == false && Time.timeScale == 0.0f){
			ChangeCursor.CheckChangeOnPricel = false;
			Time.timeScale = 1.0f;
        	GameMenu.SetActive(true);
			PausaMenu.SetActive(false);
			pause = false;
			ChangeCursor.CheckChangeOnPricel = true;
		}
       }

    public void Resume()
    {
		// The on-screen mobile controls come back only in mobile mode (1), since PausaMobile and
		// the pause step hid them.
		if (Menu.CheckMobileUprav == 1){
			MobileUpramMenu.SetActive(true);
		}
		ChangeCursor.CheckChangeOnPricel = true;
       	Time.timeScale = 1.0f;
       	GameMenu.SetActive(true);
		PausaMenu.SetActive(false);
		pause = false;
    }
	public void ActiveControlsMenu(){
		Cursor.visible = true;
		// The weapon and katana are hidden while the controls panel is open; BackControlsMenu must
		// turn them back on.
		PlayerController.Weapon.SetActive(false);
		PlayerController.Katana.SetActive(false);
		GameMenu.SetActive(false);
		PausaMenu.SetActive(false);
		ControlsMenu.SetActive(true);
		if (Menu.CheckMobileUprav == 1){
			MobileUpravText.SetActive(true);
			UpravText.SetActive(false);
		} else if (Menu.CheckMobileUprav == 2){
			MobileUpravText.SetActive(false);
			UpravText.SetActive(true);
		}
	}
	public void BackControlsMenu(){
		PlayerController.Weapon.SetActive(true);
		PlayerController.Katana.SetActive(true);
		ControlsMenu.SetActive(false);
		PausaMenu.SetActive(true);
		GameMenu.SetActive(false);
	}

    public void Exit()
    {
		ChangeCursor.CheckChangeOnPricel = false;
		PlayerController.cheakDialog = true;
        SceneManager.LoadScene(0);
        // Resets time because the pause left it at 0, and timeScale is global across scenes.
        Time.timeScale = 1.0f;
    }
}
