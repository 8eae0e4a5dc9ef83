/*
 * Main menu. It switches between the main, settings, levels, reset-confirm and controls panels,
 * and reads and writes PlayerPrefs for progress ("Num_levelYA", a build index, 0 meaning no
 * progress), difficulty, graphics and volumes. It loads levels by build index and resets lives,
 * ammo and trigger counters before each start. Its static fields carry the chosen control mode and
 * the replayed level into later scenes, where Esc and MoveCursor read them.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour

{
    public GameObject menu;
	public GameObject settingsmenu;
	public GameObject CheakReset;
	public GameObject ButtonCont;
	public GameObject ButtonNewGame;
	public GameObject LevelsMenu;
	public GameObject LevelsButton;
	public GameObject [] LevelsButtonsNum;

	public GameObject toggleDiffical;
	public GameObject toggleGrafic;
	/// <summary>
	/// Name of the level button last pressed. StartLevel sets it, and Esc.Start reads it in the
	/// loaded scene.
	/// </summary>
	public static string selectedlevel;

	public GameObject ControlsMenu, ChoiceUpravMenu,MobileUpravText, UpravText;

    public Slider MusiceSlider, SoundsSlider;

	/// <summary>
	/// True when the level being played is the furthest reached, so Esc.Start saves progress
	/// without checking the selected level.
	/// </summary>
	public static bool cheakStartLevels = true;
	/// <summary>
	/// Control mode: ChoiceUpravlMobile sets 1 and ChoiceUpravlPC sets 2. It also picks the quality
	/// level and the MoveCursor behaviour.
	/// </summary>
	public static int CheckMobileUprav = 2;
	public static bool CheakFirstPlay = false;
	public static bool checkWait = true;
	private void Start(){
		Debug.Log(Screen.currentResolution);
		Cursor.visible = true;
		settingsmenu.SetActive(false);
		ChoiceUpravMenu.SetActive(false);
		CheckMobileUprav = 2; 
	}
	public void FixedUpdate() {
		// Runs every physics step, so the buttons follow saved progress right after a reset: with
		// progress, Continue and Levels show; without it, New Game shows.
		if(PlayerPrefs.GetInt("Num_levelYA") != 0){
			ButtonNewGame.SetActive(false);
			ButtonCont.SetActive(true);
			LevelsButton.SetActive(true);
		} else if(PlayerPrefs.GetInt("Num_levelYA") == 0){
			ButtonNewGame.SetActive(true);
			ButtonCont.SetActive(false);
			LevelsButton.SetActive(false);
		}
	}
	System.Collections.IEnumerator wait()
   	{
	   if(PlayerPrefs.GetInt("Num_levelYA") == 0){
			ButtonNewGame.SetActive(true);
			ButtonCont.SetActive(false);
			LevelsButton.SetActive(false);
		} else if(PlayerPrefs.GetInt("Num_levelYA") != 0){
			ButtonNewGame.SetActive(false);
			ButtonCont.SetActive(true);
			LevelsButton.SetActive(true);
		}
   	    yield return new WaitForSeconds(0.01f);
   	}

	public void AfterChoiceUprav(){
		menu.SetActive(true);
		cheakStartLevels = true;
		ButtonNewGame.SetActive(false);
		ButtonCont.SetActive(false);
		LevelsMenu.SetActive(false);
		if(PlayerPrefs.GetInt("Num_levelYA") == 0){
			ButtonNewGame.SetActive(true);
			ButtonCont.SetActive(false);
			LevelsButton.SetActive(false);
		} else if(PlayerPrefs.GetInt("Num_levelYA") != 0){
			ButtonNewGame.SetActive(false);
			ButtonCont.SetActive(true);
			LevelsButton.SetActive(true);
		}
	}
	public void NewGame(){
         SceneManager.LoadScene(2);
    }
	public void Continue(){
         SceneManager.LoadScene(PlayerPrefs.GetInt("Num_levelYA"));
		PlayerController.Lives = 3;
		Shooting.Ammo = Shooting.startAmmo;
        Shooting.AllAmmo = Shooting.StartAllAmmo;
		ClassTriger2.CheckEnemy = 0;
        ClassTriger2.check = false;
    }
	public void SettingGame(){
		SoundsSlider.value = PlayerPrefs.GetFloat("VolumeSound");
		MusiceSlider.value = PlayerPrefs.GetFloat("VolumeMusice");
		// Only the values 0 and 1 move the toggles; any other stored value leaves them as they
		// are.
		if(PlayerPrefs.GetInt("DificalYA") == 1){
			toggleDiffical.GetComponent<Toggle>().isOn = true;
		} else if(PlayerPrefs.GetInt("DificalYA") == 0){
			toggleDiffical.GetComponent<Toggle>().isOn = false;
		}
		if(PlayerPrefs.GetInt("GraficYA") == 1){
			// With reduced graphics on, quality is one below the mode value: 0 on mobile and 1 on
			// PC.
			QualitySettings.SetQualityLevel(CheckMobileUprav - 1);
			toggleGrafic.GetComponent<Toggle>().isOn = true;
		} else if(PlayerPrefs.GetInt("GraficYA") == 0){
			toggleGrafic.GetComponent<Toggle>().isOn = false;
		}
        menu.SetActive(false);
		settingsmenu.SetActive(true);
		if(PlayerPrefs.GetInt("GraficYA") == 1){
			QualitySettings.SetQualityLevel(CheckMobileUprav - 1);
		}
	}
	public void BackToMenuFromSettings(){
		menu.SetActive(true);
		settingsmenu.SetActive(false);
		if(PlayerPrefs.GetInt("Num_levelYA") != 0){
			ButtonNewGame.SetActive(false);
			ButtonCont.SetActive(true);
			LevelsButton.SetActive(true);
		} else {
			ButtonNewGame.SetActive(true);
			ButtonCont.SetActive(false);
			LevelsButton.SetActive(false);
		}
	}
	public void BackToMenuFromLevels(){
		menu.SetActive(true);
		LevelsMenu.SetActive(false);
	}
	public void Levels(){
		menu.SetActive(false);
		LevelsMenu.SetActive(true);
		for (int i = 0; i < LevelsButtonsNum.Length; i++) {
			LevelsButtonsNum[i].SetActive(false);
		}
		// Unlocks one button fewer than the saved build index. For example, a saved 4 shows
		// buttons 0 to 2, and any with a negative count shows none. LevelsButtonsNum must hold at
		// least that many entries.
		for (int i = 0; i < PlayerPrefs.GetInt("Num_levelYA")-1; i++) {
			LevelsButtonsNum[i].SetActive(true);
		}
	}
	public void StartLevel(){
		selectedlevel = EventSystem.current.currentSelectedGameObject.name;
		// The button name's suffix after five characters, plus 1, is the build index. For example,
		// a suffix of 2 loads scene 3.
		SceneManager.LoadScene(Convert.ToInt32(selectedlevel.Substring(5, selectedlevel.Length-5)) + 1);
		PlayerController.Lives = 3;
		Shooting.Ammo = Shooting.startAmmo;
        Shooting.AllAmmo = Shooting.StartAllAmmo;
		ClassTriger2.CheckEnemy = 0;
        ClassTriger2.check = false;
		// Replaying the furthest saved level counts as a normal run. For an earlier level, for
		// example scene 3 while 5 is saved, the flag goes false and Esc.Start saves only scenes
		// beyond 3.
		if(Convert.ToInt32(selectedlevel.Substring(5, selectedlevel.Length-5)) + 1 == PlayerPrefs.GetInt("Num_levelYA")){
			cheakStartLevels = true;
		} else {
			cheakStartLevels = false;
		}
	}
	public void ResetProgres(){
		CheakReset.SetActive(true);
		settingsmenu.SetActive(false);
	}
	public void ResetProgresYes(){
		// Clearing progress to 0 makes FixedUpdate switch back to the New Game button.
		PlayerPrefs.SetInt("Num_levelYA", 0);
		settingsmenu.SetActive(true);
		CheakReset.SetActive(false);
	}
	public void ResetProgresNo(){
		CheakReset.SetActive(false);
		settingsmenu.SetActive(true);
	}
	public void ExitGame(){
		Application.Quit();
	}
	public void OpensControlsMenu(){
		ControlsMenu.SetActive(true);
		if (CheckMobileUprav == 1){
			MobileUpravText.SetActive(true);
			UpravText.SetActive(false);
		} else if (CheckMobileUprav == 2){
			MobileUpravText.SetActive(false);
			UpravText.SetActive(true);
		}
	}
	public void ClosesControlsMenu(){
		ControlsMenu.SetActive(false);
	}
	public void ChoiceUpravlMobile(){
		CheakFirstPlay = true;
		AfterChoiceUprav();
		// The mode is set after AfterChoiceUprav, which does not read it. Quality level 1 is used
		// here, and 2 in the PC branch.
		CheckMobileUprav = 1;
		QualitySettings.SetQualityLevel(1);
		ChoiceUpravMenu.SetActive(false);
	}
	public void ChoiceUpravlPC(){
		CheakFirstPlay = true;
		AfterChoiceUprav(); 
		CheckMobileUprav = 2;
		QualitySettings.SetQualityLevel(2);
		ChoiceUpravMenu.SetActive(false);
	}
	public void CheckDifficultyl(){
		if(toggleDiffical.GetComponent<Toggle>().isOn == false){
			PlayerPrefs.SetInt("DificalYA", 0);
		} else {
			PlayerPrefs.SetInt("DificalYA", 1);
		}
	}
	public void ChoiceGrafic(){
		// Toggle off stores 0 and uses quality equal to the mode (1 or 2). Toggle on uses one
		// lower (0 or 1) and stores 1, which SettingGame applies again on later visits.
		if(toggleGrafic.GetComponent<Toggle>().isOn == false){
			PlayerPrefs.SetInt("GraficYA", 0);
			if(CheckMobileUprav == 2){
				QualitySettings.SetQualityLevel(CheckMobileUprav);
			} else if (CheckMobileUprav == 1){
				QualitySettings.SetQualityLevel(CheckMobileUprav);
			}
		} else {
			if(CheckMobileUprav == 2){
				QualitySettings.SetQualityLevel(CheckMobileUprav- 1);
			} else if (CheckMobileUprav == 1){
				QualitySettings.SetQualityLevel(CheckMobileUprav - 1);
			}
			PlayerPrefs.SetInt("GraficYA", 1);
		}
	}
	public void ChangeVolumeSounds(float vol){
		PlayerPrefs.SetFloat("VolumeSound", vol);
	}
	public void ChangeVolumeMusic(float vol){
		PlayerPrefs.SetFloat("VolumeMusice", vol);
	}
}
