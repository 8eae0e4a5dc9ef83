/*
 * Plays the rooms of scene 2: enemy behaviour and difficulty, the door and the fight it closes in,
 * dialogs, the note and PC password, the story portal, pause, and a follower. Most tests place the
 * player or an enemy with Play.Teleport, let frames pass with wait, then read component fields,
 * active objects and printed sound lines. KillAll ends a fight by zeroing the lives of every
 * Enemy-tagged object and leaves the removal to the game's frames. Unlock opens the PC with E and
 * submits a password, allowing one second for the check.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : GameTest
{
    static void KillAll()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) enemy.GetComponent<ClassEnemy>().Lives = 0;
    }

    [Fact]
    public void J11_EnemiesInRangeTurnOnThePlayerAndBulletsKillThem()
    {
        Play.Scene(2);
        EnemyMiliesControl melee = Play.Get<EnemyMiliesControl>("EnemyMili");
        // At 5 units apart, the melee enemy turns hostile within 0.1 s. 1.7 s later it has cost a
        // life, and 0.5 s after that it stands more than 3 units off.
        Play.Teleport("EnemyMili", -8, 4);
        Play.Teleport("Player", -8, -1);
        Play.Run("wait 0.1");
        Assert.True(melee.agr);
        Play.Run("wait 1.7");
        Assert.Equal(2, PlayerController.Lives);
        Play.Run("wait 0.5");
        Assert.True(Vector2.Distance(Play.At("EnemyMili"), Play.At("Player")) > 3);
        melee.Lives = 1;
        // With one life left and a certain drop, the shot at mouse (960, 700) kills it, and its
        // drop brings the Heart and BoxBullet tags to 3 in all.
        melee.dropChance = 100;
        Play.Teleport("EnemyMili", -8, 3);
        Play.Run("mouse 960 700", "press 0", "wait 0.5");
        Assert.Null(Play.Find("EnemyMili"));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Heart").Length + GameObject.FindGameObjectsWithTag("BoxBullet").Length);
    }

    [Fact]
    public void J11_StalkerKeepsItsDistanceAndShoots()
    {
        Play.Scene(2);
        EnemyStalker stalker = Play.Get<EnemyStalker>("EnemyStalker");
        stalker.agr = true;
        Play.Teleport("EnemyStalker", 0, -20);
        // From 20 units away, the stalker closes to about 10 within 2.5 s and holds there, then
        // shoots within another 0.5 s.
        Play.Run("wait 2.5");
        Assert.InRange(Vector2.Distance(Play.At("EnemyStalker"), Play.At("Player")), 9.8f, 10.2f);
        Play.Run("wait 0.5");
        Assert.True(Play.Printed("sound enemyShoot"));
        Assert.Equal(2, PlayerController.Lives);
        // Put 3 units away, it backs off downward. Put 16 units straight above, it closes straight
        // down without drifting in x.
        Play.Teleport("EnemyStalker", 0, -3);
        Play.Run("wait 0.1");
        Assert.True(Play.At("EnemyStalker").y < -3);
        Play.Teleport("Player", -8.5f, -10);
        Play.Teleport("EnemyStalker", -8.5f, 6);
        Play.Run("wait 0.2");
        Assert.Equal(-8.5f, Play.At("EnemyStalker").x, 2);
        Assert.True(Play.At("EnemyStalker").y < 6);
    }

    [Fact]
    public void J11_SummonerCallsEnemies()
    {
        Play.Scene(2);
        Play.Get<EnemySummoner>("EnemySummoner").agr = true;
        // The summoner's call comes between 4.9 and 5.1 s: three enemies before it, four after.
        Play.Run("wait 4.9");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Play.Run("wait 0.2");
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.Equal("Room", Play.Find("EnemySummoner").transform.parent.name);
    }

    [Fact]
    public void J11_HardEnemiesAreSlowerAndCalmer()
    {
        // Difficulty 1 has to be in place when the scene starts, so it goes in the prefs callback.
        Play.Scene(2, prefs: () => PlayerPrefs.SetInt("DificalYA", 1));
        EnemyStalker stalker = Play.Get<EnemyStalker>("EnemyStalker");
        Assert.Equal(3, Play.Get<EnemyMiliesControl>("EnemyMili").speed);
        Assert.Equal(3, stalker.speed);
        Assert.Equal(8, stalker.projectailForce);
        Assert.Equal(1.5f, stalker.startTimeBtwShoots);
        Assert.Equal(10, Play.Get<EnemySummoner>("EnemySummoner").timeSpawn);
    }

    [Fact]
    public void J12_DoorOpensAndTheRoomHoldsTheFight()
    {
        Play.Scene(2);
        BoxCollider2D door = Play.Get<BoxCollider2D>("Door");
        Play.Teleport("Player", 0, 9);
        // Walking up from (0, 9) for 0.2 s plays the door sound while the collider still blocks;
        // 0.6 s later the collider is off.
        Play.Run("axis Vertical 1", "wait 0.2", "axis Vertical 0");
        Assert.True(Play.Printed("sound dorsOpens"));
        Assert.True(door.enabled);
        Play.Run("wait 0.6");
        Assert.False(door.enabled);
        // Another 0.7 s up puts the player inside. That shuts the door and starts a fight against
        // 3 enemies, with the stalker hostile.
        Play.Run("axis Vertical 1", "wait 0.7", "axis Vertical 0");
        Assert.True(door.enabled);
        Assert.True(Play.Get<PlayerController>("Player").checkFight);
        Assert.Equal(3, ClassTriger2.CheckEnemy);
        Assert.True(Play.Get<EnemyStalker>("EnemyStalker").agr);
        KillAll();
        // 1.1 s after all enemies die, the count is 0, the fight flag clears, and the door shows
        // state 3 with the green light.
        Play.Run("wait 1.1");
        Assert.Equal(0, ClassTriger2.CheckEnemy);
        Assert.False(Play.Get<PlayerController>("Player").checkFight);
        Assert.Equal(3, Play.Get<Animator>("DoorSprite").GetInteger("DoorCheakAnim"));
        Assert.True(Play.Active("LightGreen"));
        Assert.False(Play.Active("LightRed"));
    }

    [Fact]
    public void J12_TheDoorStaysShutDuringAFight()
    {
        Play.Scene(2);
        // A fight in progress with one enemy keeps the door closed, even with the player at (0,
        // 11) for a full second.
        Play.Get<PlayerController>("Player").checkFight = true;
        ClassTriger2.CheckEnemy = 1;
        Play.Teleport("Player", 0, 11);
        Play.Run("wait 1");
        Assert.False(Play.Printed("sound dorsOpens"));
        Assert.True(Play.Get<BoxCollider2D>("Door").enabled);
    }

    [Fact]
    public void J13_TalkLineByLine()
    {
        Play.Scene(2);
        Play.Teleport("Player", -6, 0);
        Play.Run("wait 0.1");
        Assert.True(Play.Active("CheakPanel"));
        Play.Run("key E", "wait 0.2");
        Text text = Play.Get<Text>("DialogText");
        // 0.2 s after E, the line is only partly typed. skipText first finishes a line and,
        // pressed again, moves to the next, so three presses show the second line whole.
        Assert.StartsWith("Hi", text.text);
        Assert.NotEqual("Hi! The PC over there is locked.", text.text);
        Play.Run("click DialogMenu DialogMenu.skipText");
        Assert.Equal("Hi! The PC over there is locked.", text.text);
        Play.Run("click DialogMenu DialogMenu.skipText", "click DialogMenu DialogMenu.skipText");
        Assert.Equal("Its password is on a note nearby.", text.text);
        // While the dialog is open the axis does not move the player; the last skipText closes it
        // and walking resumes.
        Play.Run("axis Horizontal 1", "wait 0.2");
        Assert.Equal(-6, Play.At("Player").x);
        Play.Run("click DialogMenu DialogMenu.skipText");
        Assert.False(Play.Active("DialogMenu"));
        Play.Run("wait 0.2");
        Assert.True(Play.At("Player").x > -6);
    }

    [Fact]
    public void J13_TheGuideTalksOnApproach()
    {
        Play.Scene(2);
        // Reaching (0, -11) starts the guide's dialog without a key and clears cheakDialog.
        Play.Teleport("Player", 0, -11);
        Play.Run("wait 0.3");
        Assert.True(Play.Active("DialogMenu"));
        Assert.StartsWith("Wel", Play.Get<Text>("DialogText").text);
        Assert.False(PlayerController.cheakDialog);
    }

    static void Unlock(string password)
    {
        Play.Teleport("Player", 10, -3.5f);
        Play.Run("wait 0.1", "key E");
        Assert.True(Play.Active("PcMenu"));
        Play.Run("type InputText " + password, "click PcMenu PlayerController.CheakValuePc", "wait 1");
    }

    [Fact]
    public void J14_NoteGivesThePasswordThatUnlocksThePc()
    {
        Play.Scene(2);
        // The password is four digits. The note at (10, -5.5) shows it, and closing the note sets
        // cheakDialog back to true.
        Assert.Matches("^[0-9]{4}$", PC.Password);
        Play.Teleport("Player", 10, -5.5f);
        Play.Run("wait 0.1", "key E");
        Assert.True(Play.Active("NoteMenu"));
        Assert.Equal(PC.Password, Play.Get<TextMeshProUGUI>("NoteText").text);
        Play.Run("click NoteMenu PlayerController.CheakSkipNote");
        Assert.False(Play.Active("NoteMenu"));
        Assert.True(PlayerController.cheakDialog);
        Unlock(PC.Password);
        Assert.True(PC.TruePassword);
        Assert.True(Play.Get<Animator>("PC").GetBool("PasswordTrue"));
        Assert.Equal("True", Play.Get<TMP_InputField>("InputText").text);
    }

    [Fact]
    public void J14_AWrongPasswordLeavesThePcLocked()
    {
        Play.Scene(2);
        // A four-digit guess that cannot match: 9999, or 0000 when the password is 9999.
        Unlock(PC.Password == "9999" ? "0000" : "9999");
        Assert.False(PC.TruePassword);
        Assert.False(Play.Active("PcMenu"));
    }

    [Fact]
    public void J15_StoryOpensThePortalToTheRoad()
    {
        Play.Scene(2);
        Play.Teleport("Player", -8, 0);
        Play.Run("wait 0.6");
        // The unlock opens PortalPoint and moves the Frends dialog range to 2 and 3. Talking
        // through that range then lets the portal at (-10, -10) load scene 3 with progress 3.
        Unlock(PC.Password);
        Assert.True(Play.Active("PortalPoint"));
        Assert.Equal(2, Frends.StartDialogStatic);
        Assert.Equal(3, Frends.EndDialogStatic);
        Play.Teleport("Player", -8, 0);
        Play.Run("wait 0.1", "key E", "click DialogMenu DialogMenu.skipText", "click DialogMenu DialogMenu.skipText", "wait 1.1", "click DialogMenu DialogMenu.skipText");
        Assert.False(Play.Active("DialogMenu"));
        Play.Teleport("Player", -10, -10);
        Play.Run("wait 0.1");
        Assert.Equal(3, Play.Scene());
        Assert.Equal(3, PlayerPrefs.GetInt("Num_levelYA"));
        Assert.Equal(new Vector2(0, 16), Play.At("Portal"));
    }

    [Fact]
    public void J15_PortalEffectAtThePlayer()
    {
        Play.Scene(2);
        Play.Teleport("Player", 3, 4);
        // PlayerController.Teleport leaves an effect at the player's position, which is removed
        // within 0.5 s.
        Play.Run("click Player PlayerController.Teleport");
        Assert.Equal(new Vector2(3, 4), Play.At("PortalEffect"));
        Play.Run("wait 0.5");
        Assert.Null(Play.Find("PortalEffect"));
    }

    [Fact]
    public void J16_BulletsBreakBoxes()
    {
        Play.Scene(2);
        Object box = Play.Get<Object>("Box");
        Play.Teleport("Player", -10, 0);
        Play.Run("mouse 960 700", "press 0", "wait 0.3");
        Assert.Equal(3, box.Lives);
        Assert.True(Play.Printed("sound breakBox"));
        box.Lives = 2;
        box.dropChance = 100;
        // The second shot comes 0.5 s after the first, past the fire delay. With dropChance at
        // 100, the broken box raises the Heart and BoxBullet count to 3.
        Play.Run("wait 0.2", "press 0", "wait 0.3");
        Assert.Null(Play.Find("Box"));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Heart").Length + GameObject.FindGameObjectsWithTag("BoxBullet").Length);
    }

    [Fact]
    public void J17_PauseControlsAndExit()
    {
        Play.Scene(2);
        Assert.Equal(2, PlayerPrefs.GetInt("Num_levelYA"));
        Play.Run("key Escape", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Active("PausaMenu"));
        Assert.False(Play.Active("GameMenu"));
        Play.Run("click PausaMenu Esc.ActiveControlsMenu");
        Assert.True(Play.Active("UpravText"));
        Assert.False(Play.Active("MobileUpravText"));
        Assert.False(Play.Active("spriteWeapon"));
        // Escape inside the controls menu keeps the game paused. Only Back returns to the pause
        // menu, where Escape resumes.
        Play.Run("key Escape", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Play.Run("click ControlsMenu Esc.BackControlsMenu");
        Assert.True(Play.Active("PausaMenu"));
        Assert.True(Play.Active("spriteWeapon"));
        Play.Run("key Escape", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Active("GameMenu"));
        Play.Run("key Escape", "wait 0.1", "click PausaMenu Esc.Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Active("PausaMenu"));
        Play.Run("click PausaMenu Esc.Exit");
        Assert.Equal(0, Play.Scene());
    }

    [Fact]
    public void J19_FollowerHeadsForItsTarget()
    {
        Play.Scene(2);
        Play.Run("wait 1");
        // After 1 s, the follower is 3 to 3.2 units from (15, -15), up and to the left of it.
        Assert.InRange(Vector2.Distance(Play.At("Follower"), new Vector2(15, -15)), 3, 3.2f);
        Assert.True(Play.At("Follower").x < 15 && Play.At("Follower").y > -15);
    }
}
