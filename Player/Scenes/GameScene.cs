/*
 * Builds a playable stage in code. GameScene.Build makes a GameParts, which wires the GameManager,
 * player, HUD, panels, controls and boss spawner to one another. It then places 21 zombies in
 * three rows and, when the saved S_STAGE is 6, adds the defence NPCs and beacon. GameParts fills
 * its public fields as it goes, and later steps read fields (Health, Guns, Controller, UI) that
 * earlier ones set, so its steps run in a fixed order. Zombies and bosses share one body builder;
 * bosses, weapons and shots are made as prefabs rather than placed in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Build;

/// <summary>
/// A stage: GameManager with its HUD and panels, the player with camera and weapons, the control
/// buttons and touch sticks, a floor, zombies of each kind ahead, the boss spawner and the prefabs
/// the game loads. The stage itself (mission, mode, difficulty) is what S_STAGE and Difficulty
/// say; the defence stage (6) adds the two NPCs and the beacon.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // The player is named Player and its buttons are linked to its controller; everything but
        // the zombies exists once this returns.
        GameParts parts = new GameParts("Player");
        // The seven kinds three times over (21, enough for the missions and the 20-kill events),
        // each later row farther back so that they come in turn.
        for (int row = 0; row < 3; row++)
        {
            // Each row sits 20 units farther along z: row 0 at offset 0, row 1 at 20, row 2 at 40.
            Vector3 back = new Vector3(0, 0, 20 * row);
            // Numbering keeps names unique across rows. Melee takes 3*row+1 to 3*row+3, so row 1
            // gives Zombie_Melee4 at (0,0,12)+(0,0,20) = (0,0,32); range and bomb take 2*row+1 and
            // 2*row+2.
            parts.Zombie("Zombie_Melee" + (3 * row + 1), MonsterTYPE.MELLE, new Vector3(0, 0, 12) + back);
            parts.Zombie("Zombie_Melee" + (3 * row + 2), MonsterTYPE.MELLE, new Vector3(-3, 0, 16) + back);
            parts.Zombie("Zombie_Melee" + (3 * row + 3), MonsterTYPE.MELLE, new Vector3(3, 0, 20) + back);
            parts.Zombie("Zombie_Range" + (2 * row + 1), MonsterTYPE.RANGE, new Vector3(-8, 0, 18) + back);
            parts.Zombie("Zombie_Range" + (2 * row + 2), MonsterTYPE.RANGE, new Vector3(8, 0, 22) + back);
            parts.Zombie("Zombie_Bomb" + (2 * row + 1), MonsterTYPE.MELLE_BOMB, new Vector3(-5, 0, 26) + back);
            parts.Zombie("Zombie_Bomb" + (2 * row + 2), MonsterTYPE.MELLE_BOMB, new Vector3(5, 0, 30) + back);
        }
        // The setting is read once, while building. Stage 6 is index 6 of the mission list,
        // Defence, so only that stage gets NPCs and a beacon.
        if (PlayerPrefs.GetInt("S_STAGE") == 6)
        {
            parts.Defence();
        }
        // Built last; it does not depend on GameParts.
        Flame();
    }

    /// <summary>
    /// A burning barrel's flame ahead: a quad that keeps facing the view (Billboard), drawn after
    /// the opaque world (SetRenderQueue, queue 3000).
    /// </summary>
    static void Flame()
    {
        // With no parent, the local position is the world position.
        GameObject flame = Obj("BarrelFlame", null, new Vector3(-4, 1, 8));
        // A fresh material whose only content is its name, fx_fire.
        Add<MeshRenderer>(flame, r => r.sharedMaterials = new[] { new Material { name = "fx_fire" } });
        Add<Billboard>(flame);
        Add<SetRenderQueue>(flame);
    }
}

/// <summary>The parts of a stage, shared by the Game and Tutorial scenes.</summary>
public class GameParts
{
    /// <summary>
    /// Set first in the constructor and read by nearly every later step, which hangs UI pieces and
    /// objects on it.
    /// </summary>
    public GameManager Manager;
    public GameObject UI;
    public GameObject Hud;
    public GameObject PlayerObject;
    /// <summary>
    /// Controller, Health and Guns are filled by BuildPlayer; BuildHud and ControlButton read them,
    /// so BuildPlayer must run first.
    /// </summary>
    public FPTController Controller;
    public PlayerHealth Health;
    public GunHandler Guns;

    /// <summary>
    /// Decides whether ControlButton hands each ButtonController this player's FPTController or
    /// null.
    /// </summary>
    readonly bool linkButtons;

    /// <summary>
    /// Builds everything but the zombies, with the player named playerName. Unless linkButtons,
    /// the control buttons are left to find the player themselves.
    /// </summary>
    public GameParts(string playerName, bool linkButtons = true)
    {
        // Stored before any build step because ControlButton, run from BuildControls, reads it.
        this.linkButtons = linkButtons;
        // Registers the bullet prefab under a resource path so game code can load it by that path.
        // Its trigger sphere and gravity-free rigidbody let it travel without falling and report
        // overlaps instead of bouncing off.
        Resources.Add("Prefabs/Monster/Object/ZombieBullet", Prefab("ZombieBullet", b =>
        {
            b.tag = "EnemyBullet";
            Add<SphereCollider>(b, c => { c.isTrigger = true; c.radius = 0.2f; });
            Add<Rigidbody>(b, r => r.useGravity = false);
            Add<MonsterBullet>(b);
        }));
        // An empty prefab; only its path and name matter.
        Resources.Add("Prefabs/FX/HeadShot", Prefab("HeadShot", null));

        GameObject gm = Obj("GameManager");
        // The kill count of 20 matches the 20-kill events that the zombie rows are sized for.
        Manager = Add<GameManager>(gm, m => { m.extremeModeKillCount = 20; m.grenadeTime = 1f; });
        Audio(gm);
        // The mission table from Missions() is handed over before the manager keeps its reference.
        Add<MissionManager>(gm, m => m.missionManager = Missions());
        // Fetches the MissionManager added on the line above; gm carries only that one.
        Manager.missionMgr = gm.GetComponent<MissionManager>();
        // The ads component gets a back reference to the manager, and the manager keeps the
        // component.
        Manager.UNITYAD = Add<UnityAds_CymelixInGame>(gm, u => u.mgr = Manager);

        // A 200 by 200 box one unit thick, centred half a unit down, so its top face is at y = 0,
        // where the player and zombies stand.
        Obj("Floor", null, new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        GameObject light = Obj("ShadowLight");
        Add<Light>(light);
        // The manager holds the light's GameObject, not the Light component.
        Manager.shadowLight = light;
        Manager.mainBgm = Audio(Obj("MainBgm"));
        Manager.changeWeaponClip = Clip("change_weapon");
        Manager.gameOverClip = Clip("game_over");
        Manager.bossAlertSound = Clip("boss_alert");

        // Order matters. BuildPlayer sets Health, Guns and Controller; BuildHud creates UI and
        // writes into Health and Guns; BuildPanels hangs panels on UI; BuildControls reads Hud and
        // Controller. Moving a call earlier would meet null fields.
        BuildPlayer(playerName);
        BuildHud();
        BuildPanels();
        BuildControls();

        GameObject weaponData = Obj("WeaponData");
        Add<Data_Get_Ingame>(weaponData);

        GameObject spawner = Obj("BossSpawner");
        Add<BossSpawner>(spawner, b =>
        {
            // Each boss is an asset made through Engine.Asset, not a scene object. The first list
            // has three variants and the others one each; only boss4 uses BOSS_RANGE.
            b.boss1 = new[] { Boss("Boss1_0", MonsterTYPE.BOSS), Boss("Boss1_1", MonsterTYPE.BOSS), Boss("Boss1_2", MonsterTYPE.BOSS) };
            b.boss2 = new[] { Boss("Boss2_0", MonsterTYPE.BOSS) };
            b.boss3 = new[] { Boss("Boss3_0", MonsterTYPE.BOSS) };
            b.boss4 = new[] { Boss("Boss4_0", MonsterTYPE.BOSS_RANGE) };
            b.boss5 = new[] { Boss("Boss5_0", MonsterTYPE.BOSS) };
            // Two spawn points, 3 units up at z 25 and z 35, are children of the spawner, so they
            // move with it.
            b.spawnPositions = new[] { Obj("BossPoint1", spawner, new Vector3(0, 3, 25)).transform, Obj("BossPoint2", spawner, new Vector3(0, 3, 35)).transform };
        });
        // An empty marker at the world origin.
        Obj("RangerPosition");
    }

    /// <summary>
    /// One entry per stage, so the index equals the stage number. Mission values stay 5, 10 and 15
    /// on every stage, while rewards grow with the stage. For Defence, i = 6: easy pays 500+600 =
    /// 1100, noraml 1000+900 = 1900 and hard 1500+1200 = 2700.
    /// </summary>
    static MissionManager.Stage_Mission[] Missions()
    {
        // The map select's names, by stage number.
        string[] names = { "Hospital", "Military", "Desert", "Warehouse", "Blockade City", "Infinity", "Defence", "Factory", "Laboratory" };
        // The array length follows names, so adding a stage name adds its missions.
        MissionManager.Stage_Mission[] list = new MissionManager.Stage_Mission[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            list[i] = new MissionManager.Stage_Mission
            {
                stageName = names[i],
                easy = new MissionManager.Mission { mission = 5, reward = 500 + 100 * i },
                noraml = new MissionManager.Mission { mission = 10, reward = 1000 + 150 * i },
                hard = new MissionManager.Mission { mission = 15, reward = 1500 + 200 * i },
            };
        }
        return list;
    }

    /// <summary>
    /// Builds the player hierarchy: a root with two trigger volumes, the camera rig, weapons,
    /// controller and health. It reports each piece to Manager.
    /// </summary>
    void BuildPlayer(string playerName)
    {
        PlayerObject = Obj(playerName);
        PlayerObject.tag = "Player";
        // A kinematic rigidbody without gravity lets this trigger receive trigger events while the
        // controller, not physics, moves the body.
        Add<Rigidbody>(PlayerObject, r => { r.isKinematic = true; r.useGravity = false; });
        Add<BoxCollider>(PlayerObject, c => { c.isTrigger = true; c.center = new Vector3(0, 1, 0); c.size = new Vector3(0.5f, 1.8f, 0.5f); });
        Audio(PlayerObject);

        // Eye height is 1.6 above the root. The gun camera, hand and gun position are its
        // children, so they follow the view.
        GameObject cam = Obj("FPSCamera", PlayerObject, new Vector3(0, 1.6f, 0));
        cam.tag = "MainCamera";
        Camera camera = Add<Camera>(cam);
        Animator cameraAnimator = Add<Animator>(cam);
        GameObject gunCam = Obj("GunCamera", cam);
        Camera gunCamera = Add<Camera>(gunCam);
        GameObject hand = Obj("Hand", cam);
        // This one Animator serves as both Manager.playerAnim and PlayerHealth.handAnimator.
        Manager.playerAnim = Add<Animator>(hand);

        // Slightly right of, below and ahead of the eye.
        GameObject gunPosition = Obj("GunPosition", cam, new Vector3(0.2f, -0.3f, 0.5f));
        Weapon weapon = Add<Weapon>(gunPosition, w =>
        {
            // The counts 12, 8, 6 and 4 equal LobbyScenes.WeaponCounts, and the lobby's W1_ to W4_
            // names are these same prefab names.
            w.Weapon1 = Weapons("W1_", 12, WeaponSlot.Gun);
            w.Weapon2 = Weapons("W2_", 8, WeaponSlot.Gun);
            w.Weapon3 = Weapons("W3_", 6, WeaponSlot.Melee);
            w.Weapon4 = Weapons("W4_", 4, WeaponSlot.Bomb);
        });
        // GunHandler sits beside Weapon on the same object and gets the player camera and the
        // Weapon just made.
        Guns = Add<GunHandler>(gunPosition, g => { g.playerCam = camera; g.weapon = weapon; });
        Manager.gunHandler = Guns;

        // A second, larger hit box (1.5 x 2.5 x 1.5, against the root's 0.5 x 1.8 x 0.5), tagged
        // PlayerHitted. GetDamaged on it forwards to Health.
        GameObject hitted = Obj("PlayerHitted", PlayerObject);
        hitted.tag = "PlayerHitted";
        Add<Rigidbody>(hitted, r => { r.isKinematic = true; r.useGravity = false; });
        Add<BoxCollider>(hitted, c => { c.isTrigger = true; c.center = new Vector3(0, 1.25f, 0); c.size = new Vector3(1.5f, 2.5f, 1.5f); });

        Controller = Add<FPTController>(PlayerObject, f =>
        {
            f.playerCamera = camera;
            f.rocket = Shot("Rocket", typeof(Bullet));
            f.laser = Shot("LaserBolt", typeof(LaserBullet));
            f.grenadeExplosion = Prefab("GrenadeExplosion", e => Add<Explosion>(e));
            // The controller starts disabled and stays off until something enables it.
            f.enabled = false;
        });
        Health = Add<PlayerHealth>(PlayerObject, h =>
        {
            h.startingHealth = 100;
            h.gunCamera = gunCamera;
            h.cameraAnimator = cameraAnimator;
            h.handAnimator = Manager.playerAnim;
            h.damagedSound = new[] { Clip("hurt_0"), Clip("hurt_1"), Clip("hurt_2"), Clip("hurt_3"), Clip("hurt_4") };
        });
        // Added after Health exists, since Add runs the lambda at once and the lambda reads
        // Health.
        Add<GetDamaged>(hitted, g => g.playerHealth = Health);
        Manager.fptController = Controller;
        Manager.playerHealth = Health;
    }

    /// <summary>
    /// Decides where a weapon prefab puts its Gun script: guns on a child named Gun, melee and bomb
    /// weapons on the root.
    /// </summary>
    enum WeaponSlot { Gun, Melee, Bomb }

    /// <summary>The prefabs W1_0, W1_1... of one slot, each with its light, flash and sound.</summary>
    static GameObject[] Weapons(string prefix, int count, WeaponSlot slot)
    {
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // name is declared inside the loop, so each prefab's build lambda keeps its own name
            // (W1_0, W1_1 and so on) even if the lambda runs later.
            string name = prefix + i;
            list[i] = Prefab(name, w =>
            {
                GameObject body = slot == WeaponSlot.Gun ? Obj("Gun", w) : w;
                // Every weapon starts with 3 clips; only W1_10 gets zoom.
                Add<Gun>(body, g => { g.clips = 3; g.zoom = name == "W1_10"; });
                Add<AudioSource>(body, a => a.clip = Clip(name + "_shot"));
                // The flash light starts off.
                Add<Light>(Obj("Flash", body), l => l.enabled = false);
                Add<ParticleSystem>(Obj("Muzzle", body));
            });
        }
        return list;
    }

    /// <summary>A rocket or laser bolt: a moving body that hits what it touches and shows its explosion.</summary>
    static GameObject Shot(string name, System.Type script)
    {
        return Prefab(name, s =>
        {
            // The body flies without gravity; its collider is not a trigger.
            Add<Rigidbody>(s, r => r.useGravity = false);
            Add<SphereCollider>(s, c => c.radius = 0.2f);
            // The Explosion child starts inactive and stays hidden until something activates it.
            GameObject explosion = Inactive(Obj("Explosion", s));
            // The script is added by type, then matched against Bullet and LaserBullet to hand it
            // the explosion; any other type gets none.
            Component c2 = s.AddComponent(script);
            if (c2 is Bullet b) b.explosion = explosion;
            if (c2 is LaserBullet l) l.explosion = explosion;
        });
    }

    /// <summary>
    /// Needs Health and Guns from BuildPlayer. It creates UI, the NGUI root, and the HUD under it,
    /// storing each HUD group on Manager.
    /// </summary>
    void BuildHud()
    {
        UI = UIRoot();
        Hud = Obj("HUD", UI);
        UIPanel hudPanel = Add<UIPanel>(Hud);
        Health.gameUI = hudPanel;

        Manager.topUI = Obj("TopUI", Hud);
        Manager.scoreUI = Obj("Score", Manager.topUI);
        Manager.scoreLabel = Label(Manager.scoreUI, "ScoreLabel");
        Manager.healthUI = Obj("HealthUI", Hud);
        // The health slider starts full, at 1.
        Health.healthSlider = Slider(Manager.healthUI, "HealthSlider", 1f);
        Manager.goldUI = Obj("GoldUI", Hud);
        Manager.coinLabel = Label(Manager.goldUI, "CoinLabel", "0");
        Manager.coinSprite = Sprite(Manager.goldUI, "CoinSprite", "coin");
        Manager.bulletUI = Obj("BulletUI", Hud);
        Manager.bulletLabel = Label(Manager.bulletUI, "BulletLabel");
        Manager.bulletSprite = Sprite(Manager.bulletUI, "BulletSprite", "bullet");
        Manager.pauseUI = Obj("PauseButton", Hud);
        Manager.autoTargetUI = Obj("AutoTarget", Hud);
        Sprite(Manager.autoTargetUI, "Auto_Background", "Auto_Off1");

        Manager.itemSelectUI = Obj("ItemSelect", Hud);
        Health.itemSelectUI = Add<UIPanel>(Manager.itemSelectUI);
        List<UISprite> images = new List<UISprite>();
        List<UIButton> buttons = new List<UIButton>();
        // Four slots. The images and buttons arrays follow this order, so index 3 is the grenade
        // slot in both.
        string[] slots = { "FirstWeapon", "SecondWeapon", "ThirdWeapon", "GrenadeWeapon" };
        foreach (string slot in slots)
        {
            UISprite image = Sprite(Manager.itemSelectUI, slot);
            images.Add(image);
            // The UIButton sits on the same object as its image.
            buttons.Add(Add<UIButton>(image.gameObject));
        }
        Guns.weaponImages = images.ToArray();
        Guns.weaponButtons = buttons.ToArray();

        Health.damageImage = Sprite(UI, "DamageImage", "blood");
        // Color.clear keeps the blood overlay invisible until its colour changes.
        Health.damageImage.color = Color.clear;
        GameObject hitRoot = Obj("HitRoot", UI);
        Health.hitRoot = hitRoot.transform;
        Health.hitScreenFlash = Sprite(hitRoot, "HitFlash", "hit");
        // Fades from 1 to 0 over half a second. It is disabled so it does not play at load.
        Add<TweenAlpha>(Health.hitScreenFlash.gameObject, t => { t.from = 1; t.to = 0; t.duration = 0.5f; t.enabled = false; });

        Manager.missionPopUp = Obj("MissionPopUp", UI);
        Manager.missionLabel = Label(Manager.missionPopUp, "MissionLabel");
        // EventDelegate names the manager method as a string, so renaming FinishPopUp breaks the
        // call at runtime, not at compile time.
        Add<TweenAlpha>(Manager.missionPopUp, t => { t.duration = 3f; t.onFinished.Add(new EventDelegate(Manager, "FinishPopUp")); });
        // Inactive returns the GameObject, so GetComponent fetches the sprite back for the typed
        // field.
        Manager.missionClearSprite = Inactive(Sprite(UI, "MissionClear", "mission_clear").gameObject).GetComponent<UISprite>();
        Manager.gameOverSprite = Inactive(Sprite(UI, "GameOver", "game_over").gameObject).GetComponent<UISprite>();
        Manager.bossAlertLabel = Inactive(Label(UI, "BossAlert", "Boss is coming!").gameObject);
        // TweenLabel makes hidden labels that fade out over one second and then call the named
        // GameManager method.
        Manager.kill20Zombies = TweenLabel("Kill20Zombies", "Kill 20 Zombies!", "FinishiKillLabel");
        Manager.killBoss = TweenLabel("KillBoss", "Boss Killed!", "FinishiBossKillLabel");
        Manager.adBulletButton = Inactive(Sprite(UI, "AdBulletButton", "ad_bullet").gameObject);
        Manager.beaconHealth = Label(UI, "BeaconHealth");
    }

    /// <summary>
    /// The tween is added while the object is active; the object is hidden just before it is
    /// returned.
    /// </summary>
    GameObject TweenLabel(string name, string text, string finished)
    {
        GameObject go = Label(UI, name, text).gameObject;
        Add<TweenAlpha>(go, t => { t.from = 1; t.to = 0; t.duration = 1f; t.onFinished.Add(new EventDelegate(Manager, finished)); });
        return Inactive(go);
    }

    /// <summary>
    /// The pause and result panels start hidden and are built under UI, so BuildHud must run first.
    /// </summary>
    void BuildPanels()
    {
        GameObject pause = Inactive(Obj("PausePanel", UI));
        Manager.pausePanel = Add<UIPanel>(pause);
        Manager.sensitivitySlider = Slider(pause, "SensitivitySlider");
        Manager.sensitivityLabel = Label(pause, "SensitivityLabel");
        Manager.shadowLabel = Label(pause, "ShadowLabel", "Shadow");
        Manager.shadowOnButton = Sprite(pause, "ShadowOn", "on");
        Manager.shadowOffButton = Sprite(pause, "ShadowOff", "off");
        Manager.bgmOnButton = Sprite(pause, "BgmOn", "on");
        Manager.bgmOffButton = Sprite(pause, "BgmOff", "off");
        Manager.effectOnButton = Sprite(pause, "EffectOn", "on");
        Manager.effectOffButton = Sprite(pause, "EffectOff", "off");

        GameObject result = Inactive(Obj("ResultPanel", UI));
        Manager.resultPanel = Add<UIPanel>(result);
        Manager.monsterCountLabel = Label(result, "MonsterCount");
        Manager.goldCountLabel = Label(result, "GoldCount");
        Manager.rewardLabel = Label(result, "RewardLabel", "Reward");
        Manager.rewardGoldLabel = Label(result, "RewardGold");
        Manager.playTimeLabel = Label(result, "PlayTime");
        // Block sprites exist only for 2, 4 and 6, while the labels run from M1 to M6, each
        // starting at 0.
        Manager.m2Blcok = Sprite(result, "M2Block");
        Manager.m4Blcok = Sprite(result, "M4Block");
        Manager.m6Blcok = Sprite(result, "M6Block");
        Manager.m1Label = Label(result, "M1Label", "0");
        Manager.m2Label = Label(result, "M2Label", "0");
        Manager.m3Label = Label(result, "M3Label", "0");
        Manager.m4Label = Label(result, "M4Label", "0");
        Manager.m5Label = Label(result, "M5Label", "0");
        Manager.m6Label = Label(result, "M6Label", "0");
        Manager.ADButton = Inactive(Sprite(result, "ADButton", "double_gold").gameObject);
        Manager.doubleGoldSprite = Inactive(Sprite(result, "DoubleGold", "x2").gameObject);

        // The object is made inactive before UIPanel is added, so the panel lives on a hidden
        // object from the start.
        Manager.miniGunUI = Add<UIPanel>(Inactive(Obj("MiniGunPanel", UI)));
        Label(Manager.miniGunUI.gameObject, "MiniGunLabel", "Minigun unlocked!");
        Manager.tutorialPanel = Add<UIPanel>(Inactive(Obj("TutorialPanel", UI)));
    }

    /// <summary>
    /// Each control group is a holder object kept on Manager, with one ControlButton under it.
    /// </summary>
    void BuildControls()
    {
        Manager.fireUI = Obj("FireUI", Hud);
        Manager.jumbUI = Obj("JumpUI", Hud);
        Manager.reloadUI = Obj("ReloadUI", Hud);
        Manager.zoomUI = Obj("ZoomUI", Hud);
        Manager.grenadeUI = Obj("GrenadeUI", Hud);
        GameObject shoot = ControlButton(Manager.fireUI, "Button_Shoot");
        // The shoot button also carries a UnityEngine.UI Image, kept as Manager.fireButton.
        Manager.fireButton = Add<Image>(shoot);
        ControlButton(Manager.jumbUI, "Button_Jump");
        ControlButton(Manager.reloadUI, "Button_Reload");
        ControlButton(Manager.zoomUI, "Button_Zoom");
        ControlButton(Manager.grenadeUI, "Button_Grenade");

        GameObject touch = Obj("FPTouchController", UI);
        // Dynamic joystick and classic rotation are the chosen modes, but the static and
        // joystick-rotation settings are still filled, so no field is left null.
        Add<FPTouchControllerNGUI>(touch, t =>
        {
            t.JoystickType = FPTouchControllerNGUI.JoystickEnum.Dynamic;
            t.RotationType = FPTouchControllerNGUI.RotationEnum.Classic;
            // Positions are in UI root units: the height spans -1..1 and the width about
            // -1.78..1.78. So x = -1.2 is on the left, y = -0.5 is in the lower half, and the
            // rotation pair mirrors it at x = 1.2. Each stick is half the size of its 160
            // background.
            t.JoystickBackground = Sprite(touch, "JoystickBackground", "joystick_bg", new Vector3(-1.2f, -0.5f, 0), 160, 160);
            t.Stick = Sprite(touch, "Stick", "joystick", new Vector3(-1.2f, -0.5f, 0), 80, 80);
            t.DynamicJoystick = new FPTouchControllerNGUI.DynamicJoystickClass();
            t.StaticJoystick = new FPTouchControllerNGUI.StaticJoystickClass();
            t.ClassicRotation = new FPTouchControllerNGUI.ClassicRotationClass();
            t.JoystickRotation = new FPTouchControllerNGUI.JoystickRotationClass
            {
                JoystickBackground = Sprite(touch, "RotationBackground", "joystick_bg", new Vector3(1.2f, -0.5f, 0), 160, 160),
                Stick = Sprite(touch, "RotationStick", "joystick", new Vector3(1.2f, -0.5f, 0), 80, 80),
            };
        });
    }

    GameObject ControlButton(GameObject parent, string key)
    {
        // key serves as object name, sprite name and buttonkey, so Button_Shoot is all three.
        GameObject go = Sprite(parent, key, key).gameObject;
        Add<ButtonController>(go, b => { b.buttonkey = key; b.isTouching = true; b.fptController = linkButtons ? Controller : null; });
        return go;
    }

    /// <summary>
    /// A monster: the script on the root with its agent, sound and body; Enemy and EnemyHead
    /// colliders with HitMark; the health bar under EnemyCanvas; an Animator on the model; the
    /// drop list. Each carries a RangerPosition marker, which its Start switches.
    /// </summary>
    static GameObject MonsterBody(string name, MonsterTYPE type, int health, int gold, int damage, string[] drops)
    {
        // Made with new GameObject and no parent; the caller either places it or wraps it as an
        // asset.
        GameObject root = new GameObject(name);
        Monster m = Add<Monster>(root, x =>
        {
            x.monsterType = type;
            x.startingHealth = health;
            // Current health starts equal to starting health.
            x.currentHealth = health;
            x.gold = gold;
            x.attackDamage = damage;
            // Speed, attack timings and clips are the same for zombies and bosses; only health,
            // gold, damage and drops differ between callers.
            x.speed = 2.5f;
            x.firstAttackDelay = 0.5f;
            x.timeBetweenAttacks = 1f;
            x.hittedClip = Clip("zombie_hit");
            x.headshotClip = Clip("headshot");
            x.deathClip = Clip("zombie_death");
            x.attackClip = Clip("zombie_attack");
        });
        Audio(root);
        Add<NavMeshAgent>(root);
        GameObject model = Obj("Model", root);
        Add<Animator>(model);
        // The model's SkinnedMeshRenderer becomes monsterTexture.
        m.monsterTexture = Add<SkinnedMeshRenderer>(model);
        m.rayPosition = Obj("RayPosition", root, new Vector3(0, 1.5f, 0));
        m.bulletPosition = Obj("BulletPosition", root, new Vector3(0, 1.5f, 0.3f)).transform;

        // The body's hit box sits at the waist, as on a rig: NPCs aim at the collider's object.
        GameObject body = Obj("Body", root, new Vector3(0, 1, 0));
        body.tag = "Enemy";
        Add<BoxCollider>(body, c => { c.center = Vector3.zero; c.size = new Vector3(1, 2, 1); });
        // A kinematic rigidbody without gravity lets the hit box move with the monster without
        // reacting to physics.
        Add<Rigidbody>(body, r => { r.isKinematic = true; r.useGravity = false; });
        Add<HitMark>(body, h => h.monster = m);
        // The Head object stays at the root origin, with its sphere offset 2.3 up. The body box
        // spans y 0..2, so the head covers 2.0..2.6, just above it.
        GameObject head = Obj("Head", root);
        head.tag = "EnemyHead";
        Add<SphereCollider>(head, c => { c.center = new Vector3(0, 2.3f, 0); c.radius = 0.3f; });
        Add<HitMark>(head, h => h.monster = m);

        // The health bar floats 2.8 up, above the head, and CameraFacingBillboard turns it to the
        // camera.
        GameObject canvas = Obj("EnemyCanvas", root, new Vector3(0, 2.8f, 0));
        Add<Canvas>(canvas);
        Add<CameraFacingBillboard>(canvas);
        GameObject bg = Obj("HealthBG", canvas);
        Add<Image>(bg);
        Add<Image>(Obj("Health", bg));
        Obj("RangerPosition", root);

        foreach (string drop in drops)
        {
            // Each drop name gets its own new prefab with a 30 chance, so the same name in two
            // monsters yields two separate prefabs.
            m.itemList.Add(new DropBlockInfo { chance = 30, itemObject = Prefab(drop, null) });
        }

        // Only MELLE_BOMB monsters get MonsterExplode, which receives the body, the model, the
        // health canvas and a hidden explosion effect.
        if (type == MonsterTYPE.MELLE_BOMB)
        {
            Add<MonsterExplode>(root, e =>
            {
                e.monsterBody = body;
                e.monsterMesh = model;
                e.explodeEffect = Inactive(Obj("ExplodeEffect", root));
                e.energyBar = canvas.GetComponent<Canvas>();
                e.explosionSound = Clip("explosion");
            });
        }
        return root;
    }

    /// <summary>A label or mark of the HUD, shown or hidden from the start.</summary>
    public GameObject Mark(GameObject parent, string name, string text, bool active)
    {
        // A null parent falls back to UI, so call this after BuildHud.
        GameObject go = Label(parent ?? UI, name, text).gameObject;
        go.SetActive(active);
        return go;
    }

    /// <summary>A zombie placed in the scene.</summary>
    public GameObject Zombie(string name, MonsterTYPE type, Vector3 position)
    {
        // Zombie stats: 100 health, 10 gold, 5 damage, dropping m1, m2 and m5.
        GameObject z = MonsterBody(name, type, 100, 10, 5, new[] { "m1", "m2", "m5" });
        z.transform.position = position;
        // The zombies face -z. They stand at positive z, so they face back toward the origin,
        // where the player object is created.
        z.transform.rotation = Quaternion.LookRotation(-Vector3.forward);
        return z;
    }

    static GameObject Boss(string name, MonsterTYPE type)
    {
        // Engine.Asset keeps the boss out of the scene. Stats: 500 health, 100 gold, 20 damage,
        // dropping m1, m15 and m5.
        return Engine.Asset(() => MonsterBody(name, type, 500, 100, 20, new[] { "m1", "m15", "m5" }));
    }

    /// <summary>The defence stage: two NPCs who shoot the zombies, and the beacon they protect.</summary>
    public void Defence()
    {
        // The NPCs flank the origin at x = -3 and x = 3, z = 2; the beacon stands behind the
        // origin at z = -8.
        NPC("NPC1", new Vector3(-3, 0, 2));
        NPC("NPC2", new Vector3(3, 0, 2));
        GameObject beacon = Obj("Beacon");
        beacon.transform.position = new Vector3(0, 0, -8);
        beacon.tag = "NPCHitted";
        // Unlike the NPCs' trigger boxes, the beacon's box is solid.
        Add<BoxCollider>(beacon, c => { c.center = new Vector3(0, 1.5f, 0); c.size = new Vector3(2, 3, 2); });
        // The beacon holds 300 health, three times an NPC's 100.
        Add<BeaconManager>(beacon, b => b.startingHealth = 300);
    }

    static void NPC(string name, Vector3 position)
    {
        GameObject npc = Obj(name);
        npc.transform.position = position;
        npc.tag = "NPCHitted";
        Add<BoxCollider>(npc, c => { c.isTrigger = true; c.center = new Vector3(0, 1.25f, 0); c.size = new Vector3(1, 2.5f, 1); });
        Add<Animator>(npc);
        Add<NavMeshAgent>(npc);
        GameObject gun = Obj("NPCGun", npc, new Vector3(0, 1.5f, 0.5f));
        // The NPC gun starts with a full clip, 30 of 30, dealing 20 damage every 0.5 seconds.
        NPCGun g = Add<NPCGun>(gun, x => { x.damagePerShot = 20; x.timeBetweenBullets = 0.5f; x.clipCount = 30; x.bulletCount = 30; });
        Add<AudioSource>(gun);
        Add<Light>(gun);
        Add<ParticleSystem>(Obj("Muzzle", gun));
        // NPC is added last so its lambda can hand over the gun and the ray position made above.
        Add<NPC>(npc, n =>
        {
            n.NPCHealth = 100;
            n.gun = g;
            n.rayPosition = Obj("RayPosition", npc, new Vector3(0, 2f, 0));
            n.mgPosition = gun;
        });
    }
}
