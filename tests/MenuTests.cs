/*
 * Exercises the menu, settings, death and final screens by loading each scene through Play.Scene
 * and clicking buttons by the method they call. Play.Scene restores the game's statics and wipes
 * PlayerPrefs. For that reason, saved progress and settings are seeded in its prefs callback,
 * which runs before the scene's first frames, while statics changed to set up a case are assigned
 * after the load. The assertions read active objects, the loaded scene index, PlayerPrefs and the
 * static counters the game keeps across scenes.
 */
using Plugins.Audio.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void J1_NewGameWithoutProgress()
    {
        Play.Scene(0);
        Assert.True(Play.Active("ButtonNewGame"));
        Assert.False(Play.Active("ButtonCont"));
        Assert.False(Play.Active("LevelsButton"));
        Play.Run("click ButtonNewGame Menu.NewGame");
        Assert.Equal(2, Play.Scene());
    }

    [Fact]
    public void J1_ContinueResetsLivesAmmoAndRooms()
    {
        Play.Scene(0, prefs: () => PlayerPrefs.SetInt("Num_levelYA", 3));
        Assert.False(Play.Active("ButtonNewGame"));
        Assert.True(Play.Active("ButtonCont"));
        Assert.True(Play.Active("LevelsButton"));
        // Spent values are set after the load, so the click alone has to bring back 3 lives, a
        // clip of 7 and a reserve of 21.
        PlayerController.Lives = 1;
        Shooting.Ammo = 0;
        Shooting.AllAmmo = 0;
        ClassTriger2.CheckEnemy = 2;
        Play.Run("click ButtonCont Menu.Continue");
        Assert.Equal(3, Play.Scene());
        Assert.Equal(3, PlayerController.Lives);
        Assert.Equal(7, Shooting.Ammo);
        Assert.Equal(21, Shooting.AllAmmo);
        Assert.Equal(0, ClassTriger2.CheckEnemy);
    }

    [Fact]
    public void J1_LevelsShowsReachedLevelsAndStartsOne()
    {
        // With progress 2, only the first level button shows. Level1 then loads scene 2, and the
        // stored progress stays 2.
        Play.Scene(0, prefs: () => PlayerPrefs.SetInt("Num_levelYA", 2));
        Play.Run("click LevelsButton Menu.Levels");
        Assert.True(Play.Active("Level1"));
        Assert.False(Play.Active("Level2"));
        Play.Run("click LevelsMenu Menu.BackToMenuFromLevels");
        Assert.True(Play.Active("menu"));
        Play.Run("click LevelsButton Menu.Levels", "click Level1 Menu.StartLevel");
        Assert.Equal(2, Play.Scene());
        Assert.Equal(2, PlayerPrefs.GetInt("Num_levelYA"));
    }

    [Fact]
    public void J1_AnEarlierLevelDoesNotLowerTheProgress()
    {
        // Starting a level below the saved progress of 3 must keep it at 3 and leave
        // cheakStartLevels false. Starting Level2, which loads scene 3, sets the flag. The second
        // Play.Scene clears both flag and prefs, so both runs begin alike.
        Play.Scene(0, prefs: () => PlayerPrefs.SetInt("Num_levelYA", 3));
        Play.Run("click LevelsButton Menu.Levels", "click Level1 Menu.StartLevel");
        Assert.Equal(2, Play.Scene());
        Assert.False(Menu.cheakStartLevels);
        Assert.Equal(3, PlayerPrefs.GetInt("Num_levelYA"));
        Play.Scene(0, prefs: () => PlayerPrefs.SetInt("Num_levelYA", 3));
        Play.Run("click LevelsButton Menu.Levels", "click Level2 Menu.StartLevel");
        Assert.Equal(3, Play.Scene());
        Assert.True(Menu.cheakStartLevels);
    }

    [Fact]
    public void J2_SettingsStoreTheirValues()
    {
        Play.Scene(0, prefs: () =>
        {
            PlayerPrefs.SetFloat("VolumeSound", 0.3f);
            PlayerPrefs.SetFloat("VolumeMusice", 0.6f);
            PlayerPrefs.SetInt("DificalYA", 1);
        });
        Play.Run("click menu Menu.SettingGame");
        Assert.True(Play.Active("settingsmenu"));
        Assert.False(Play.Active("menu"));
        Assert.Equal(0.3f, Play.Get<Slider>("SoundsSlider").value);
        Assert.Equal(0.6f, Play.Get<Slider>("MusiceSlider").value);
        Assert.True(Play.Get<Toggle>("toggleDiffical").isOn);
        Assert.False(Play.Get<Toggle>("toggleGrafic").isOn);
        // The stored difficulty of 1 showed as a toggle that is on, and this click flips the pref
        // to 0.
        Play.Run("click toggleDiffical Menu.CheckDifficultyl");
        Assert.Equal(0, PlayerPrefs.GetInt("DificalYA"));
        // Each click of the graphics toggle flips GraficYA between 1 and 0 and sets the quality
        // level to 1 or 2 with it.
        Play.Run("click toggleGrafic Menu.ChoiceGrafic");
        Assert.Equal(1, PlayerPrefs.GetInt("GraficYA"));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Play.Run("click toggleGrafic Menu.ChoiceGrafic");
        Assert.Equal(0, PlayerPrefs.GetInt("GraficYA"));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // The number after the method name is handed to the slider handler, and the pref must hold
        // it exactly.
        Play.Run("click SoundsSlider Menu.ChangeVolumeSounds 0.8", "click MusiceSlider Menu.ChangeVolumeMusic 0.2");
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("VolumeSound"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("VolumeMusice"));
        Play.Run("click settingsmenu Menu.BackToMenuFromSettings");
        Assert.True(Play.Active("menu"));
        Assert.True(Play.Active("ButtonNewGame"));
    }

    [Fact]
    public void J2_ResetProgressAsksFirst()
    {
        Play.Scene(0, prefs: () => PlayerPrefs.SetInt("Num_levelYA", 3));
        // Asking to reset shows CheakReset. Declining leaves progress at 3; only the confirming
        // click clears it to 0, back on the settings screen.
        Play.Run("click menu Menu.SettingGame", "click settingsmenu Menu.ResetProgres");
        Assert.True(Play.Active("CheakReset"));
        Play.Run("click CheakReset Menu.ResetProgresNo");
        Assert.False(Play.Active("CheakReset"));
        Assert.Equal(3, PlayerPrefs.GetInt("Num_levelYA"));
        Play.Run("click settingsmenu Menu.ResetProgres", "click CheakReset Menu.ResetProgresYes");
        Assert.True(Play.Active("settingsmenu"));
        Assert.Equal(0, PlayerPrefs.GetInt("Num_levelYA"));
    }

    [Fact]
    public void J2_ControlSchemeAndHelp()
    {
        Play.Scene(0);
        Play.Run("click menu Menu.OpensControlsMenu");
        Assert.True(Play.Active("UpravText"));
        Assert.False(Play.Active("MobileUpravText"));
        // Picking a scheme closes the controls menu, and the quality level then matches the scheme
        // value: 1 for mobile, 2 for PC.
        Play.Run("click ControlsMenu Menu.ClosesControlsMenu", "click ChoiceUpravMenu Menu.ChoiceUpravlMobile");
        Assert.False(Play.Active("ControlsMenu"));
        Assert.Equal(1, Menu.CheckMobileUprav);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Play.Run("click menu Menu.OpensControlsMenu");
        Assert.True(Play.Active("MobileUpravText"));
        Assert.False(Play.Active("UpravText"));
        Play.Run("click ChoiceUpravMenu Menu.ChoiceUpravlPC");
        Assert.Equal(2, Menu.CheckMobileUprav);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Play.Run("click menu Menu.ExitGame");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void J3_MusicFollowsItsSetting()
    {
        Play.Scene(0, prefs: () => PlayerPrefs.SetFloat("VolumeMusice", 0.4f));
        // The menu must already be playing music at the saved volume of 0.4 on load, and the
        // slider then changes that same source.
        Assert.True(Play.Printed("sound music"));
        SourceAudio music = Play.Get<SourceAudio>("Music");
        Assert.Equal(0.4f, music.Volume);
        Play.Run("click MusiceSlider Menu.ChangeVolumeMusic 0.9");
        Assert.Equal(0.9f, music.Volume);
    }

    [Fact]
    public void J6_DeadScreenContinuesTheLevel()
    {
        Play.Scene(1);
        Assert.True(Cursor.visible);
        // Num_scene names the level to continue. With it at 3, lives and the reserve must come
        // back to 3 and 21.
        PlayerController.Num_scene = 3;
        PlayerController.Lives = 0;
        Shooting.AllAmmo = 0;
        Play.Run("click DeadMenu DeadMenu.Continue");
        Assert.Equal(3, Play.Scene());
        Assert.Equal(3, PlayerController.Lives);
        Assert.Equal(21, Shooting.AllAmmo);
    }

    [Fact]
    public void J6_DeadScreenExitsToTheMenu()
    {
        Play.Scene(1);
        // Time is stopped after the load, since Play.Scene sets the scale to 1, so the exit itself
        // must restore it.
        Time.timeScale = 0;
        Play.Run("click DeadMenu DeadMenu.Exit");
        Assert.Equal(0, Play.Scene());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J20_FinalScreenGoesBackToTheMenu()
    {
        Play.Scene(4);
        // Play.Scene restores only the static fields of the game's types outside any namespace.
        // The hidden cursor therefore survives into the second load, and only the final scene can
        // make it visible again.
        Cursor.visible = false;
        Play.Scene(4);
        Assert.True(Cursor.visible);
        Play.Run("click Final Final.ExitToMenu");
        Assert.Equal(0, Play.Scene());
    }
}
