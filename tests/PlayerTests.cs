/*
 * Plays the level in scene 2 as a player would, using axis, key, mouse and wait commands and
 * teleporting the player onto fixed points. The tests check movement, dashing, pickups, damage,
 * weapons, aiming, the cursor and the mobile scheme. As the asserts show, (6, -12) costs a life,
 * (-5, -6) holds a heart and (-8, -6) an ammo box. Sounds are checked through the lines the game
 * prints, counted with Play.Count where a number matters.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    static Rigidbody2D Body => Play.Get<Rigidbody2D>("Player");

    [Fact]
    public void J4_AxesWalkWithFootsteps()
    {
        Play.Scene(2);
        Play.Run("axis Horizontal 1", "wait 1", "axis Horizontal 0");
        // One second at full axis should cover about 10 units, allowing for frame steps, with
        // three footstep sounds in that second.
        Assert.InRange(Play.At("Player").x, 9.8f, 10.6f);
        Assert.Equal(3, Play.Count("sound walk"));
    }

    [Fact]
    public void J4_DashAtMostOnceASecond()
    {
        Play.Scene(2);
        Play.Run("axis Horizontal 1", "key LeftShift");
        float fast = Body.velocity.x;
        Assert.True(fast > 20);
        // Press 1 is the dash input here. Only 0.3 s after the first dash it must not fire again,
        // so the speed has fallen below half. After a full second it works again.
        Play.Run("wait 0.3", "press 1");
        Assert.True(Body.velocity.x < fast / 2);
        Play.Run("axis Horizontal 0", "wait 1", "axis Horizontal 1", "press 1");
        Assert.True(Body.velocity.x > 20);
    }

    [Fact]
    public void J4_NoWalkingWhileADialogIsOpen()
    {
        Play.Scene(2);
        // Dialogs set cheakDialog to false, as J13_TheGuideTalksOnApproach checks, so with it
        // false the axis must not move the player at all.
        PlayerController.cheakDialog = false;
        Play.Run("axis Horizontal 1", "wait 0.5");
        Assert.Equal(0, Play.At("Player").x);
    }

    [Fact]
    public void J5_PickupsTrapsAndDeath()
    {
        Play.Scene(2);
        Play.Teleport("Player", 6, -12);
        Play.Run("wait 0.1");
        Assert.Equal(2, PlayerController.Lives);
        Assert.False(Play.Active("Heat3"));
        Assert.True(Play.Printed("sound takeDamage"));
        Play.Teleport("Player", -5, -6);
        Play.Run("wait 0.1");
        Assert.Equal(3, PlayerController.Lives);
        Assert.Null(Play.Find("Heart"));
        // The reserve is emptied so the box's 14 rounds are seen alone, on the counter and on
        // screen.
        Shooting.AllAmmo = 0;
        Play.Teleport("Player", -8, -6);
        Play.Run("wait 0.1");
        Assert.Equal(14, Shooting.AllAmmo);
        Assert.Equal("14", Play.Get<TextMeshProUGUI>("AllAmmoText").text);
        Assert.Null(Play.Find("BoxBullet"));
        // Waiting 1.1 s away from the trap outlasts the protection after a hit, so the next touch
        // counts again.
        Play.Teleport("Player", 0, 0);
        Play.Run("wait 1.1");
        // At 2 lives one more hit leaves the player alive with the first heart icon shown. A
        // further hit after another pause loads scene 1, the death screen, with Num_scene holding
        // 2 for the way back.
        PlayerController.Lives = 2;
        Play.Teleport("Player", 6, -12);
        Play.Run("wait 0.1");
        Assert.Equal(2, Play.Scene());
        Assert.True(Play.Active("Heat1"));
        Play.Teleport("Player", 0, 0);
        Play.Run("wait 1.1");
        Play.Teleport("Player", 6, -12);
        Play.Run("wait 0.1");
        Assert.Equal(1, Play.Scene());
        Assert.Equal(2, PlayerController.Num_scene);
    }

    [Fact]
    public void J5_ASecondWithoutDamageAfterAHit()
    {
        Play.Scene(2);
        Play.Teleport("Player", 6, -12);
        Play.Run("wait 0.1");
        Play.Teleport("Player", 0, 0);
        // The second touch comes 0.6 s after the first, inside the protection, so lives stay at 2.
        Play.Run("wait 0.5");
        Play.Teleport("Player", 6, -12);
        Play.Run("wait 0.1");
        Assert.Equal(2, PlayerController.Lives);
    }

    [Fact]
    public void J5_FullLivesAndAmmoLeaveThePickups()
    {
        Play.Scene(2);
        // At full lives and a full reserve of 21, both pickups must stay where they are.
        Play.Teleport("Player", -5, -6);
        Play.Run("wait 0.1");
        Play.Teleport("Player", -8, -6);
        Play.Run("wait 0.1");
        Assert.NotNull(Play.Find("Heart"));
        Assert.NotNull(Play.Find("BoxBullet"));
        Assert.Equal(3, PlayerController.Lives);
        Assert.Equal(21, Shooting.AllAmmo);
    }

    [Fact]
    public void J5_ADashingPlayerTakesNoHarmFromEnemies()
    {
        Play.Scene(2);
        Play.Run("axis Horizontal 1", "key LeftShift");
        // The stalker is put 3 units ahead, in the path of the dash that was just started.
        Play.Teleport("EnemyStalker", 3, 0);
        Play.Run("wait 0.1");
        Assert.Equal(3, PlayerController.Lives);
        Assert.Equal(1, Play.Get<EnemyStalker>("EnemyStalker").Lives);
    }

    [Fact]
    public void J7_GunAimsShootsAndReloads()
    {
        Play.Scene(2);
        // With the mouse 500 pixels right of the start (960, 540), the aim points right, which
        // flips the weapon sprite and lights LightR.
        Play.Run("mouse 1460 540");
        Assert.True(Play.Get<SpriteRenderer>("spriteWeapon").flipY);
        Assert.True(Play.Active("LightR"));
        Play.Run("press 0");
        Assert.True(Play.Printed("sound shoot"));
        Assert.Equal("6", Play.Get<TextMeshProUGUI>("AmmoText").text);
        Assert.True(Play.Get<Rigidbody2D>("Bullet").velocity.x > 40);
        // An immediate second press falls inside the fire delay, so the clip stays at 6.
        Play.Run("press 0");
        Assert.Equal(6, Shooting.Ammo);
        // The reload refills the one spent round from the reserve: clip 7, reserve 21 - 1 = 20.
        Play.Run("wait 0.4", "key R", "wait 1.1");
        Assert.Equal(7, Shooting.Ammo);
        Assert.Equal(20, Shooting.AllAmmo);
        Assert.Equal("20", Play.Get<TextMeshProUGUI>("AllAmmoText").text);
    }

    [Fact]
    public void J7_AnEmptyClipReloadsOnAClickAndAnEmptyReserveReadsZero()
    {
        Play.Scene(2);
        Shooting.Ammo = 0;
        Shooting.AllAmmo = 3;
        // A click on an empty clip reloads instead of firing. A reserve of 3 holds less than the
        // clip of 7, so all 3 move over and the reserve reads 0.
        Play.Run("press 0", "wait 1.1");
        Assert.Equal(3, Shooting.Ammo);
        Assert.Equal(0, Shooting.AllAmmo);
        Shooting.Ammo = 0;
        Play.Run("wait 0.1");
        Assert.Equal("0", Play.Get<TextMeshProUGUI>("AmmoText").text);
        Assert.Equal("0", Play.Get<TextMeshProUGUI>("AllAmmoText").text);
    }

    [Fact]
    public void J7_BulletsHurtEnemiesAndRicochetOffWalls()
    {
        Play.Scene(2);
        Play.Teleport("EnemyStalker", 8, 0);
        // A bullet to the right meets the stalker at (8, 0); the stalker loses one life and the
        // bullet is gone.
        Play.Run("mouse 1460 540", "press 0", "wait 0.3");
        Assert.Equal(2, Play.Get<EnemyStalker>("EnemyStalker").Lives);
        Assert.True(Play.Printed("sound enemyTakeDamage"));
        Assert.Null(Play.Find("Bullet"));
        Play.Teleport("Player", 0, -3);
        // Aimed left from (0, -3), the bullet reaches a wall while the player is moved to (0, 3).
        // After the ricochet sound, the bullet travels right at over 100 and is gone within 0.5 s.
        Play.Run("mouse 460 540", "wait 0.4", "press 0", "wait 0.1");
        Play.Teleport("Player", 0, 3);
        Play.Run("wait 0.4");
        Assert.True(Play.Printed("sound recoshet"));
        Assert.True(Play.Get<Rigidbody2D>("Bullet").velocity.x > 100);
        Play.Run("wait 0.5");
        Assert.Null(Play.Find("Bullet"));
    }

    [Fact]
    public void J7_MobileAimJoystickTurnsTheGunAndFires()
    {
        Play.Scene(2, 1);
        // An upward drag on the aim stick both turns the weapon to a z angle of 270 and fires,
        // sending the bullet up.
        Play.Run("drag ShootJoystick 0 100", "wait 0.1");
        Assert.Equal(270, Play.Find("Weapon").transform.eulerAngles.z, 1);
        Assert.True(Play.Printed("sound shoot"));
        Assert.True(Play.Get<Rigidbody2D>("Bullet").velocity.y > 40);
    }

    [Fact]
    public void J8_KatanaHitsEnemiesAndBoxesWithASplash()
    {
        Play.Scene(2);
        Play.Run("key Q");
        Play.Teleport("EnemyStalker", 0, 2.5f);
        Play.Teleport("Box", 0, -2.5f);
        // The swing lands between 0.1 and 0.3 s after the press and hits the enemy above and the
        // box below at once. Its splash is gone 0.3 s later.
        Play.Run("press 0", "wait 0.1");
        Assert.Null(Play.Find("Splesh"));
        Play.Run("wait 0.2");
        Assert.True(Play.Printed("sound Katana"));
        Assert.True(Play.Printed("sound breakBox"));
        Assert.NotNull(Play.Find("Splesh"));
        Assert.Equal(1, Play.Get<EnemyStalker>("EnemyStalker").Lives);
        Assert.Equal(2, Play.Get<Object>("Box").Lives);
        Play.Run("wait 0.3");
        Assert.Null(Play.Find("Splesh"));
        // Counting from the first press, a press at 0.6 s is ignored and one at 1.1 s swings
        // again, so the katana's delay lies between those times.
        Play.Run("press 0", "wait 0.3");
        Assert.Equal(1, Play.Count("sound Katana"));
        Play.Run("wait 0.2", "press 0", "wait 0.3");
        Assert.Equal(2, Play.Count("sound Katana"));
    }

    [Fact]
    public void J9_WeaponSwitchEveryHalfSecond()
    {
        Play.Scene(2);
        Play.Run("key Q");
        Assert.False(Play.Active("Weapon"));
        Assert.True(Play.Active("Katana"));
        Assert.False(Play.Active("AmmoText"));
        Assert.False(Play.Active("LogoGun"));
        Assert.True(Play.Get<Transform>("ButtonKatana").gameObject.activeSelf);
        // A second switch right away is refused. After 0.5 s, the scroll wheel and then the mobile
        // button each switch again.
        Play.Run("key Q");
        Assert.True(Play.Active("Katana"));
        Play.Run("wait 0.5", "axis Mouse ScrollWheel 1", "axis Mouse ScrollWheel 0");
        Assert.True(Play.Active("Weapon"));
        Assert.True(Play.Active("AllAmmoText"));
        Play.Run("wait 0.5", "click ButtonWeapon WeaponSwith.WeaponSwithMobile");
        Assert.True(Play.Active("Katana"));
    }

    [Fact]
    public void J10_CrosshairInPlayCursorInPause()
    {
        Play.Scene(2);
        Assert.Equal("pricel", Cursor.texture.name);
        Assert.False(Cursor.visible);
        Play.Run("mouse 1460 540");
        // 18.52 equals 500 × 20 / 540: the 500-pixel offset from the start, scaled by the PC
        // camera size of 20 checked in J21_FpsAndCameraSize, over 540 pixels.
        Assert.Equal(18.52f, Play.At("MainCursor").x, 2);
        Play.Run("key Escape", "wait 0.1");
        Assert.Equal("cursor", Cursor.texture.name);
        Assert.True(Cursor.visible);
        Assert.False(Play.Active("MainCursor"));
    }

    [Fact]
    public void J10_MobileAutoAimTakesTheNearestEnemy()
    {
        Play.Scene(2, 1);
        // From (-8, 14) the nearest enemy is straight above at (-8, 28), so the cursor sits on it
        // and the weapon points at 270. From (3, 10) another enemy is nearer, so the cursor leaves
        // x = -8.
        Play.Teleport("Player", -8, 14);
        Play.Run("wait 0.1");
        Assert.Equal(new Vector2(-8, 28), Play.At("MainCursor"));
        Assert.True(Play.Active("MainCursor"));
        Assert.Equal(270, Play.Find("Weapon").transform.eulerAngles.z, 1);
        Play.Scene(2, 1);
        Play.Teleport("Player", 3, 10);
        Play.Run("wait 0.1");
        Assert.NotEqual(-8, Play.At("MainCursor").x);
    }

    [Fact]
    public void J21_FpsAndCameraSize()
    {
        Play.Scene(2);
        TextMeshProUGUI fps = Play.Get<TextMeshProUGUI>("FpsText");
        Assert.Equal("FPS: 50", fps.text);
        // While paused, the counter is not rewritten, which the cleared text shows after another
        // 0.1 s. The mobile scheme then uses a camera size of 15 against 20 on PC.
        Play.Run("key Escape", "wait 0.1");
        fps.text = "";
        Play.Run("wait 0.1");
        Assert.Equal("", fps.text);
        Assert.Equal(20, Camera.main.orthographicSize);
        Play.Scene(2, 1);
        Assert.Equal(15, Camera.main.orthographicSize);
    }

    [Fact]
    public void J23_MobileScheme()
    {
        Play.Scene(2, 1);
        Assert.True(Play.Active("MobileMenu"));
        Assert.Null(Play.Find("Light 2D") is GameObject light && light.activeSelf ? light : null);
        Play.Teleport("Player", -6, 0);
        Play.Run("wait 0.1");
        Assert.True(Play.Active("VzaimodButton"));
        Assert.False(Play.Active("CheakPanel"));
        // Near the talker at (-6, 0), the mobile scheme shows VzaimodButton instead of the
        // CheakPanel prompt. Pressing it opens the dialog and hides the mobile controls.
        Play.Run("click VzaimodButton PlayerController.CheckActivePressObjectsMobile");
        Assert.True(Play.Active("DialogMenu"));
        Assert.False(Play.Active("MobileMenu"));
    }

    [Fact]
    public void J23_MobileDashAndPause()
    {
        Play.Scene(2, 1);
        Play.Run("drag WalkJoystick 100 0", "click MobileMenu PlayerController.DeshMobile");
        Assert.True(Body.velocity.x > 20);
        // Pausing from the mobile menu stops time and swaps to PausaMenu, and Resume undoes both.
        Play.Run("click MobileMenu Esc.PausaMobile");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Active("PausaMenu"));
        Play.Run("click PausaMenu Esc.Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Active("MobileMenu"));
    }
}
