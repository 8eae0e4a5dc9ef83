/*
 * The game's scenes, built as Unity would load them: blank objects carrying the game's components, wired
 * as the scenes wire them (public fields, tags, layers, children named as the scripts look them up).
 * There is no art: the cursor textures are blank placeholders.
 */
using Plugins.Audio.Core;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code when Host runs the builder stored under that scene's build index.
/// Small helpers make objects with a name, a local position, a tag, a layer and an active state,
/// and add colliders. Each builder then sets the scripts' public fields directly, the way a scene
/// file would. Objects that are spawned later are made once and handed to Host.Prefab. Hit effects,
/// drops and masks are shared between the scripts that need them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The masks are built as 1 &lt;&lt; layer: PlayerLayer 6 gives 64, and EnemyLayer 7 gives 128.
    /// </summary>
    public const int PlayerLayer = 6, EnemyLayer = 7, ObjectLayer = 8, FrendLayer = 9, PcLayer = 10, NoteLayer = 11;

    // Build indexes as the scripts use them.
    public static void Register()
    {
        // Program loads index 0 at start, so the main menu comes first.
        Host.Scenes[0] = MainMenu;
        Host.Scenes[1] = () => Obj("DeadMenu").AddComponent<DeadMenu>();
        Host.Scenes[2] = Rooms;
        Host.Scenes[3] = Road;
        Host.Scenes[4] = () => Obj("Final").AddComponent<Final>();
    }

    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged", int layer = 0, bool active = true)
    {
        // Tag and layer are set before parenting. SetParent with false keeps the local values, so
        // the position set next is relative to the parent. SetActive comes last, so an object made
        // inactive starts inactive.
        GameObject go = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        // Sizes are in world units. A trigger reports overlaps and does not block.
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Prefab(GameObject go)
    {
        // Returns the same object, so a call can be wrapped around a builder, as in
        // Prefab(Obj(...)).
        Host.Prefab(go);
        return go;
    }

    static GameObject Pickup(string tag, float x, float y)
    {
        // The name matches the tag. The same helper makes the pickups placed in a room and, at
        // (0,0), the drop prefabs.
        GameObject go = Obj(tag, x, y, tag: tag);
        Box(go, 1, 1, true);
        return go;
    }

    static TextMeshProUGUI Label(string name, GameObject parent)
    {
        return Obj(name, parent: parent).AddComponent<TextMeshProUGUI>();
    }

    static T Stick<T>(string name, float x, float y, GameObject parent) where T : Joystick
    {
        GameObject go = Obj(name, parent: parent);
        go.AddComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        T stick = go.AddComponent<T>();
        // A 200 by 200 background gives Joystick.OnDrag a radius of 100. When no landing point is
        // given, Program's drag lands on this background's position.
        stick.background = Obj("Background", parent: go).AddComponent<RectTransform>();
        stick.background.sizeDelta = new Vector2(200, 200);
        return stick;
    }

    static T Enemy<T>(string name, float x, float y, GameObject parent, GameObject[] drops) where T : ClassEnemy
    {
        // Every enemy gets the tag "Enemy", EnemyLayer, a rigidbody, a solid 2 by 2 box, 3 lives,
        // speed 5, an aggro range of 6 around its own transform, and the player's layer mask.
        // Callers change fields afterwards, as the road's car does with Lives.
        GameObject go = Obj(name, x, y, parent, "Enemy", EnemyLayer);
        go.AddComponent<Rigidbody2D>();
        Box(go, 2, 2);
        T enemy = go.AddComponent<T>();
        enemy.anim = go.AddComponent<Animator>();
        enemy.Lives = 3;
        enemy.speed = 5;
        enemy.AgrPoint = go.transform;
        enemy.AgrRange = 6;
        enemy.PlayerMask = 1 << PlayerLayer;
        enemy.Bufs = drops;
        return enemy;
    }

    static GameObject Bullet(GameObject hitEffect, GameObject hitEnemyEffect)
    {
        GameObject go = Obj("Bullet", tag: "bullet");
        go.AddComponent<Rigidbody2D>();
        // Unlike the enemy projectile, the bullet's box is solid, not a trigger.
        Box(go, 0.5f, 0.5f);
        Bullet bullet = go.AddComponent<Bullet>();
        bullet.hitEffect = hitEffect;
        bullet.hitEnemyEffect = hitEnemyEffect;
        return Prefab(go);
    }

    static GameObject Portal()
    {
        GameObject go = Obj("Portal");
        // A 4 by 2 trigger. Rooms hangs it under a hidden point, and Road makes it a prefab.
        Box(go, 4, 2, true);
        go.AddComponent<Teleport>();
        return go;
    }

    static Camera MainCamera(GameObject parent)
    {
        // The "MainCamera" tag is how Camera.main finds this camera.
        GameObject go = Obj("Main Camera", parent: parent, tag: "MainCamera");
        Camera cam = go.AddComponent<Camera>();
        go.AddComponent<SizeCamera>().cam = cam;
        return cam;
    }

    // The HUD with its hearts, the pause and controls menus under Esc, and the mobile menu.
    static Esc Hud(out GameObject[] hearts)
    {
        // Rooms finds this canvas again as GameMenu's parent. The Esc object itself sits outside
        // the canvas.
        GameObject canvas = Obj("Canvas");
        Esc esc = Obj("Esc").AddComponent<Esc>();
        esc.GameMenu = Obj("GameMenu", parent: canvas);
        // The three hearts are children of GameMenu, so they show and hide with it.
        hearts = new[] { Obj("Heat1", parent: esc.GameMenu), Obj("Heat2", parent: esc.GameMenu), Obj("Heat3", parent: esc.GameMenu) };
        // Only GameMenu starts active; the pause, controls and mobile menus start hidden.
        esc.PausaMenu = Obj("PausaMenu", parent: canvas, active: false);
        esc.ControlsMenu = Obj("ControlsMenu", parent: canvas, active: false);
        esc.MobileUpravText = Obj("MobileUpravText", parent: esc.ControlsMenu);
        esc.UpravText = Obj("UpravText", parent: esc.ControlsMenu);
        esc.MobileUpramMenu = Obj("MobileMenu", parent: canvas, active: false);
        return esc;
    }

    static void MainMenu()
    {
        GameObject canvas = Obj("Canvas");
        Menu m = Obj("Menu").AddComponent<Menu>();
        m.menu = Obj("menu", parent: canvas);
        m.ButtonNewGame = Obj("ButtonNewGame", parent: m.menu);
        m.ButtonCont = Obj("ButtonCont", parent: m.menu);
        m.LevelsButton = Obj("LevelsButton", parent: m.menu);
        m.settingsmenu = Obj("settingsmenu", parent: canvas);
        m.toggleDiffical = Obj("toggleDiffical", parent: m.settingsmenu);
        // Toggles and sliders are added so that a click command can flip them or set their value.
        m.toggleDiffical.AddComponent<Toggle>();
        m.toggleGrafic = Obj("toggleGrafic", parent: m.settingsmenu);
        m.toggleGrafic.AddComponent<Toggle>();
        m.MusiceSlider = Obj("MusiceSlider", parent: m.settingsmenu).AddComponent<Slider>();
        m.SoundsSlider = Obj("SoundsSlider", parent: m.settingsmenu).AddComponent<Slider>();
        // The reset check, levels and controls panels start hidden; menu, settings and control
        // choice start shown.
        m.CheakReset = Obj("CheakReset", parent: canvas, active: false);
        m.LevelsMenu = Obj("LevelsMenu", parent: canvas, active: false);
        m.LevelsButtonsNum = new[] { Obj("Level1", parent: m.LevelsMenu), Obj("Level2", parent: m.LevelsMenu) };
        m.ControlsMenu = Obj("ControlsMenu", parent: canvas, active: false);
        m.MobileUpravText = Obj("MobileUpravText", parent: m.ControlsMenu);
        m.UpravText = Obj("UpravText", parent: m.ControlsMenu);
        m.ChoiceUpravMenu = Obj("ChoiceUpravMenu", parent: canvas);
        // A root object that carries the menu's SourceAudio next to TestAudio.
        GameObject music = Obj("Music");
        music.AddComponent<SourceAudio>();
        music.AddComponent<TestAudio>();
    }

    static void Rooms()
    {
        int player = 1 << PlayerLayer, enemies = 1 << EnemyLayer;
        Esc esc = Hud(out GameObject[] hearts);
        GameObject canvas = esc.GameMenu.transform.parent.gameObject, mobile = esc.MobileUpramMenu;
        // These two effects are shared by the bullet, the katana, the splash and the enemy
        // projectile.
        GameObject hitEffect = Prefab(Obj("HitEffect")), hitEnemyEffect = Prefab(Obj("HitEnemyEffect"));
        // Hearts and ammo boxes that enemies and the box can drop.
        GameObject heartDrop = Prefab(Pickup("Heart", 0, 0)), ammoDrop = Prefab(Pickup("BoxBullet", 0, 0));
        GameObject[] drops = { heartDrop, ammoDrop };

        // The HUD, the dialog, PC and note menus, and the mobile menu's joysticks and buttons.
        TextMeshProUGUI ammoText = Label("AmmoText", esc.GameMenu), allAmmoText = Label("AllAmmoText", esc.GameMenu);
        GameObject logo = Obj("LogoGun", parent: esc.GameMenu);
        Obj("FPS").AddComponent<FPS>().FpsMenu = Label("FpsText", esc.GameMenu);
        GameObject dialog = Obj("DialogMenu", parent: canvas, active: false);
        DialogMenu talk = dialog.AddComponent<DialogMenu>();
        talk.speedText = 0.05f;
        talk.MobileUpramMenu = mobile;
        talk.Dialog = dialog;
        talk.dialogText = Obj("DialogText", parent: dialog).AddComponent<Text>();
        GameObject pcMenu = Obj("PcMenu", parent: canvas, active: false);
        GameObject noteMenu = Obj("NoteMenu", parent: canvas, active: false);
        // Positions are screen pixels on Screen's 1920 by 1080. The floating joystick is placed
        // but not given to any script here.
        FixedJoystick walk = Stick<FixedJoystick>("WalkJoystick", 250, 250, mobile);
        DynamicJoystick shoot = Stick<DynamicJoystick>("ShootJoystick", 1670, 250, mobile);
        VariableJoystick variable = Stick<VariableJoystick>("VariableJoystick", 960, 250, mobile);
        Stick<FloatingJoystick>("FloatingJoystick", 960, 700, mobile);

        // The player with the gun, the katana, the camera and the cursor.
        GameObject p = Obj("Player", tag: "Player", layer: PlayerLayer);
        Rigidbody2D body = p.AddComponent<Rigidbody2D>();
        // Mass 200 and drag 5 are set on the player's body.
        body.mass = 200;
        body.drag = 5;
        Box(p, 2, 2);
        // The player's one SourceAudio is also the gun's _source.
        SourceAudio audio = p.AddComponent<SourceAudio>();
        PlayerController pc = p.AddComponent<PlayerController>();
        pc.anim = p.AddComponent<Animator>();
        pc.checkFight = false;
        pc.DeshDamageTrue = true;
        pc.joystickWalk = walk;
        pc.MobileMenu = mobile;
        pc.VzaimodButton = Obj("VzaimodButton", parent: mobile);
        // These masks match the layers given to the friend, the PC and the note further down.
        pc.FrendsMask = 1 << FrendLayer;
        pc.PCMask = 1 << PcLayer;
        pc.NoteMask = 1 << NoteLayer;
        pc.InputText = Obj("InputText", parent: pcMenu).AddComponent<TMP_InputField>();
        pc.DialogMenu = dialog;
        pc.PcMenu = pcMenu;
        pc.CheakPanel = Obj("CheakPanel", parent: canvas, active: false);
        pc.NoteMenu = noteMenu;
        pc.Heat1 = hearts[0];
        pc.Heat2 = hearts[1];
        pc.Heat3 = hearts[2];
        pc.alltext = allAmmoText;
        pc.portal = Prefab(Obj("PortalEffect"));
        // A child of the player, so it moves with the player.
        pc.portalPoint = Obj("portalPoint", parent: p).transform;
        // The camera is a child of the player and follows it.
        Camera cam = MainCamera(p);

        GameObject weapon = Obj("Weapon", parent: p);
        Shooting gun = weapon.AddComponent<Shooting>();
        GameObject gunSprite = Obj("spriteWeapon", parent: weapon);
        gunSprite.AddComponent<SpriteRenderer>();
        gunSprite.AddComponent<Animator>();
        // Local x of -2 puts the fire point 2 units to the left of the weapon.
        gun.firePoint = Obj("firePoint", -2, 0, weapon).transform;
        gun.LightR = Obj("LightR", parent: weapon);
        gun.LightL = Obj("LightL", parent: weapon);
        gun.BulletPrefab = Bullet(hitEffect, hitEnemyEffect);
        gun.cam = cam;
        gun._source = audio;
        gun.text = ammoText;
        gun.alltext = allAmmoText;
        gun.joysticShoot = shoot;
        // Aiming uses the same camera and shoot joystick as the gun.
        WeaponController aim = weapon.AddComponent<WeaponController>();
        aim.cam = cam;
        aim.joysticShoot = shoot;

        // The gun starts active and the katana hidden. WeaponSwith, below, is given both.
        GameObject katana = Obj("Katana", parent: p, active: false);
        KatanaAttack k = katana.AddComponent<KatanaAttack>();
        GameObject blade = Obj("spriteKatana", parent: katana);
        blade.AddComponent<SpriteRenderer>();
        blade.AddComponent<Animator>();
        k.SpleshPoint = Obj("SpleshPoint", parent: katana).transform;
        k.LightL = Obj("LightL", parent: katana);
        k.LightR = Obj("LightR", parent: katana);
        k.attacRange = 3;
        k.enemyMask = enemies;
        // The object mask matches the box's ObjectLayer, so the katana can reach the box as well
        // as enemies.
        k.objectMask = 1 << ObjectLayer;
        k.hitEffect = hitEffect;
        k.hitEnemyEffect = hitEnemyEffect;
        k.cam = cam;
        k.joysticShoot = shoot;
        GameObject splesh = Obj("Splesh", tag: "Splash");
        splesh.AddComponent<Rigidbody2D>();
        Box(splesh, 6, 6, true);
        Splesh s = splesh.AddComponent<Splesh>();
        s.hitEffect = hitEffect;
        s.hitEnemyEffect = hitEnemyEffect;
        // Components and effects are set before the splash becomes a prefab.
        k.SpleshPrefab = Prefab(splesh);

        GameObject cursor = Obj("Cursor", parent: p);
        ChangeCursor look = cursor.AddComponent<ChangeCursor>();
        // Each texture is named so that show can print which one the cursor uses.
        look.pricelTexture = new Texture2D(32, 32) { name = "pricel" };
        look.cursorTexture = new Texture2D(32, 32) { name = "cursor" };
        MoveCursor marker = cursor.AddComponent<MoveCursor>();
        marker.cam = cam;
        // MainCursor is a root object, not a child of the player.
        marker.MainCursor = Obj("MainCursor");
        marker.EnemyLayer = enemies;

        WeaponSwith swith = Obj("WeaponSwith").AddComponent<WeaponSwith>();
        swith.Gun = weapon;
        swith.miliWeapon = katana;
        swith.LogoGun = logo;
        swith.text1 = ammoText.gameObject;
        swith.text2 = allAmmoText.gameObject;
        swith.butnWeapon = Obj("ButtonWeapon", parent: mobile);
        swith.butnKatana = Obj("ButtonKatana", parent: mobile);

        // The first room: walls, lights, the friend, the guide, the PC and its note, pickups, a trap and a box.
        foreach (int x in new[] { -20, 20 }) Box(Obj("Wall", x, 0, tag: "wals"), 4, 40);
        Obj("Light 2D", -10, 2);
        Obj("Light 2D", 10, 2);
        Obj("Light 2D", 0, 25);
        GameObject frend = Obj("Frend", -10, 0, layer: FrendLayer);
        Box(frend, 2, 2);
        Frends f = frend.AddComponent<Frends>();
        // The friend has four lines. The story object below points at indexes 2 and 3, the last
        // two.
        f.FrendLines = new[] { "Hi! The PC over there is locked.", "Its password is on a note nearby.", "You did it! The portal is open.", "Walk into it." };
        f.EndDialog = 1;
        f.CheakPoint = frend.transform;
        f.PlayerMask = player;
        GameObject guide = Obj("Guide", 0, -14);
        DialogButnotWichFreends g = guide.AddComponent<DialogButnotWichFreends>();
        g.FrendLines = new[] { "Welcome. Beyond the door up north enemies wait.", "Open the PC to go on." };
        g.EndDialog = 1;
        g.CheakPoint = guide.transform;
        g.PlayerMask = player;
        GameObject computer = Obj("PC", 10, 0, layer: PcLayer);
        Box(computer, 2, 2);
        computer.AddComponent<Animator>();
        // The PC's note text is a label inside the hidden note menu.
        computer.AddComponent<PC>().NoteText = Label("NoteText", noteMenu);
        Box(Obj("Note", 10, -8, layer: NoteLayer), 1, 1, true);
        Pickup("Heart", -5, -6);
        Pickup("BoxBullet", -8, -6);
        Pickup("Trap", 6, -12);
        // The box carries the "object" tag and ObjectLayer, and takes the same drops as the
        // enemies.
        GameObject box = Obj("Box", -10, 6, tag: "object", layer: ObjectLayer);
        Box(box, 2, 2);
        box.AddComponent<Object>().Bufs = drops;

        // The door, and the room behind it with its enemies.
        GameObject doors = Obj("DoorGroup", 0, 12);
        GameObject door = Obj("Door", parent: doors, tag: "Door");
        Box(door, 6, 1);
        Obj("DoorSprite", parent: door).AddComponent<Animator>();
        Obj("LightGreen", parent: doors);
        // The green light starts shown and the red one hidden.
        Obj("LightRed", parent: doors, active: false);
        GameObject exit = Obj("triger2", 0, -3, doors);
        Box(exit, 6, 1, true);
        exit.AddComponent<Triger2>();
        Obj("ExitPoint", 0, 8, exit);
        Box(Obj("TrigerArea", 0, -2, doors, "Triger"), 6, 3, true);

        GameObject room = Obj("Room", 0, 25);
        GameObject area = Obj("Triger1", parent: room, tag: "Triger1");
        // A 24 by 14 trigger around (0,25). Triger1 checks a larger 30 by 20 area for enemies and
        // is given the door.
        Box(area, 24, 14, true);
        Triger1 t1 = area.AddComponent<Triger1>();
        t1.Door = door;
        t1.CheckPoint = area.transform;
        t1.CheckWidth = 30;
        t1.CheckHeight = 20;
        t1.EnemyMask = enemies;
        // Relative to the room this lands at (12,19).
        GameObject t2 = Obj("Triger2", 12, -6, room);
        Box(t2, 2, 2, true);
        t2.AddComponent<Triger2>();
        // The enemies stand at (-8,28), (8,30) and (0,32). Only the melee one is set active here.
        Enemy<EnemyMiliesControl>("EnemyMili", -8, 3, room, drops).ActiveEnemy = true;
        EnemyStalker stalker = Enemy<EnemyStalker>("EnemyStalker", 8, 5, room, drops);
        stalker.stoppongDistance = 10;
        stalker.retreatDistance = 5;
        stalker.projectailForce = 15;
        stalker.startTimeBtwShoots = 2;
        GameObject shootPoint = Obj("ShootPoint", parent: stalker.gameObject);
        shootPoint.AddComponent<EnemyShootPoint>();
        stalker.ShootPos = Obj("ShootPos", parent: shootPoint).transform;
        // Turned 90 degrees about z against the shoot point.
        stalker.ShootPos.localRotation = Quaternion.Euler(0, 0, 90);
        GameObject shot = Obj("Projectile", tag: "EnemyBullet");
        shot.AddComponent<Rigidbody2D>();
        // The enemy projectile is a 0.5 trigger tagged "EnemyBullet".
        Box(shot, 0.5f, 0.5f, true);
        Projectile pr = shot.AddComponent<Projectile>();
        pr.hitEffect = hitEffect;
        pr.hitPlayerEffect = Prefab(Obj("HitPlayerEffect"));
        stalker.projectile = Prefab(shot);
        EnemySummoner summoner = Enemy<EnemySummoner>("EnemySummoner", 0, 7, room, drops);
        // The summoner spawns a separate melee enemy. It is built with no parent at (0,0) and made
        // a prefab, so it starts with the same defaults as the ones placed in the room.
        summoner.Enemy = new[] { Prefab(Enemy<EnemyMiliesControl>("EnemyMili", 0, 0, null, drops).gameObject) };
        // Two units below the summoner, which puts it at (0,30).
        summoner.SpawnPoint = Obj("SpawnPoint", 0, -2, summoner.gameObject).transform;
        summoner.timeSpawn = 5;
        summoner.stoppongDistance = 8;

        // The story: once the player has been by the friend and the PC is open, the portal shows.
        UpdateDialog story = Obj("UpdateDialog").AddComponent<UpdateDialog>();
        story.CheakPoint = frend.transform;
        // A 6 by 6 area around the friend, checked against the player's mask.
        story.CheckWidth = 6;
        story.CheckHeight = 6;
        story.PlayerMask = player;
        story.Players = true;
        story.Pc = true;
        story.StartIndex = 2;
        story.EndIndex = 3;
        // A hidden point at (-10,-10). The portal sits at its origin and appears once the point is
        // activated.
        story.PortalPoint = Obj("PortalPoint", -10, -10, active: false);
        Portal().transform.SetParent(story.PortalPoint.transform, false);

        GameObject follower = Obj("Follower", 15, -15);
        // The follower is a NavMeshAgent at speed 3 with the player as its target.
        follower.AddComponent<NavMeshAgent>().speed = 3;
        follower.AddComponent<CheckNav>().target = p.transform;
        GameObject ball = Obj("JoystickExample", -15, -15);
        JoystickPlayerExample example = ball.AddComponent<JoystickPlayerExample>();
        example.speed = 10;
        // The example ball uses a 3D Rigidbody, not a Rigidbody2D.
        example.rb = ball.AddComponent<Rigidbody>();
        example.variableJoystick = variable;
    }

    static void Road()
    {
        Esc esc = Hud(out GameObject[] hearts);
        // The road's camera has no parent and stays at the origin.
        Camera cam = MainCamera(null);
        GameObject car = Obj("Car", 0, -12, tag: "Player", layer: PlayerLayer);
        // The car is turned 270 degrees about z. Its fire point, a child at local (-2,0), turns
        // with it.
        car.transform.rotation = Quaternion.Euler(0, 0, 270);
        car.AddComponent<Rigidbody2D>();
        Box(car, 2, 3);
        car.AddComponent<SourceAudio>();
        CarsController drive = car.AddComponent<CarsController>();
        drive.Heat1 = hearts[0];
        drive.Heat2 = hearts[1];
        drive.Heat3 = hearts[2];
        CarsWeapon gun = car.AddComponent<CarsWeapon>();
        gun.firePoint = Obj("firePoint", -2, 0, car).transform;
        gun.BulletPrefab = Bullet(Prefab(Obj("HitEffect")), Prefab(Obj("HitEnemyEffect")));
        // A TextMeshPro on the car itself, not a label on the HUD canvas.
        gun.text = Obj("AmmoText", parent: car).AddComponent<TextMeshPro>();

        for (int i = 0; i < 2; i++)
        {
            // The two pieces start at y 0 and 20, each a 20 by 20 trigger, for 40 units of road in
            // all, the same as NumPixUp.
            GameObject piece = Obj("Road", 0, 20 * i, tag: "Road");
            piece.AddComponent<Rigidbody2D>();
            Box(piece, 20, 20, true);
            RoadMove move = piece.AddComponent<RoadMove>();
            move.speed = 10;
            move.NumPixUp = 40;
        }
        // The finish line is a 20 by 2 trigger at y -30.
        Box(Obj("FinisRoad", 0, -30, tag: "FinisRoad"), 20, 2, true);

        // Built in the scene with no parent and no drops, given 2 lives, then made the spawner's
        // prefab.
        EnemyCarMili enemyCar = Enemy<EnemyCarMili>("EnemyCar", 0, 0, null, null);
        enemyCar.Lives = 2;
        RandomSpawnEnemy spawner = Obj("RandomSpawnEnemy").AddComponent<RandomSpawnEnemy>();
        spawner.MaxLevelVolni = 3;
        spawner.EnemyPrefab = new[] { Prefab(enemyCar.gameObject) };
        // Three spawn places across the top of the road, at y 18 to 20.
        spawner.PlaceSpawnEnemy = new[] { Obj("SpawnPlace", -6, 18).transform, Obj("SpawnPlace", 0, 20).transform, Obj("SpawnPlace", 6, 18).transform };
        // The patrol comes after the spawner, which fills the road before the patrol looks for enemies.
        GameObject patrol = Obj("EnemyPatrol", 0, 5, tag: "Trap");
        Box(patrol, 2, 2, true);
        EnemyPatrol watch = patrol.AddComponent<EnemyPatrol>();
        watch.speed = 4;
        watch.startWaitTime = 1;
        // Three spots, to the left, the right and higher up.
        watch.moveSpots = new[] { Obj("Spot", -8, 5).transform, Obj("Spot", 8, 5).transform, Obj("Spot", 0, 10).transform };
        Pickup("Heart", 6, 0);

        SpawnPortal portal = Obj("SpawnPortal").AddComponent<SpawnPortal>();
        portal.PortlPrefab = Prefab(Portal());
        // The portal prefab goes to (0,16).
        portal.PlacePortal = Obj("PlacePortal", 0, 16).transform;
    }
}
