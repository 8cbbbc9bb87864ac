/*
 * Builds the lobby and its three sub-screens in code, each on its own UI root. Each builder
 * creates the labels, sprites and buttons first and then hands them to the screen's script in one
 * Add call, so the script's fields point at objects that already exist. Counts shared with the
 * game scene (five characters, and 12, 8, 6 and 4 weapons per slot) drive the loops that name
 * objects Char_n and Wtype_n.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The lobby and the screens it opens: Character, Weapon and Mine. Models and effects are blank
/// sprites that carry their names, so that `show` lists what is on screen.
/// </summary>
public static class LobbyScenes
{
    /// <summary>Characters (Char_Have, Skin), and weapons of each slot (W1_Have..W4_Have).</summary>
    const int Characters = 5;
    /// <summary>
    /// Same order and counts as the weapon slots GameParts gives the player; slot names W1 to W4
    /// are this index plus one.
    /// </summary>
    static readonly int[] WeaponCounts = { 12, 8, 6, 4 };

    /// <summary>Character prices, as the inspector holds them.</summary>
    static readonly int[] CharacterPrices = { 0, 3000, 5000, 8000, 12000 };

    /// <summary>
    /// Profile, options, exit and review panels (Lobby_Script, Lobby_Script2, PlayerLevel), the
    /// Shop buttons, the Play Games ranking button and the player holding the primary weapon.
    /// </summary>
    public static void Lobby()
    {
        GameObject ui = UIRoot();
        GameObject lobby = Obj("Lobby", ui);
        GameObject normal = Obj("UI_NORMAL", ui);
        // The option panel starts hidden, and so does the review panel below.
        GameObject option = Inactive(Obj("UI_OPTION", ui));
        // Active at load: its UIScaleAnimation hides it, then scales it up each time it is shown.
        GameObject exit = Obj("UI_EXIT", ui);
        Add<UIScaleAnimation>(exit);
        GameObject review = Inactive(Obj("UI_REVIEW", ui));
        Label(exit, "Label_Exit", "Quit the game?");
        Label(review, "Label_Review", "Rate the game?");

        // The gold form sits under UI_NORMAL, and its GameObject also goes to Lobby_Script.
        Gold_Form gold = GoldForm(normal);
        GameObject profile = Obj("Profile", normal);
        // The profile labels go to Lobby_Script, while the separate Level labels below go to
        // PlayerLevel, so each script fills its own set.
        UILabel kills = Label(profile, "Label_KilledMonster");
        UILabel playTime = Label(profile, "Label_PlayTime");
        UISprite rank = Sprite(profile, "Sprite_Rank");
        GameObject level = Obj("Level", normal);
        Add<PlayerLevel>(level, p =>
        {
            p.Label_KilledMonster = Label(level, "Label_Level");
            p.Label_PlayTime = Label(level, "Label_LevelPlayTime");
            p.Sprite_Rank = Sprite(level, "Sprite_LevelRank");
        });

        // Each shop button is a sprite with Button_toshop, which ThisType tells which shop to
        // open. The starter pack button is also passed to Lobby_Script.
        Add<Button_toshop>(Sprite(normal, "Button_Shop_Gold", "btn_gold").gameObject, b => b.ThisType = Button_toshop.TYPE_SHOP.GOLD);
        Add<Button_toshop>(Sprite(normal, "Button_Shop_Gem", "btn_gem").gameObject, b => b.ThisType = Button_toshop.TYPE_SHOP.GEM);
        Add<Button_toshop>(Sprite(normal, "Button_Shop_Material", "btn_material").gameObject, b => b.ThisType = Button_toshop.TYPE_SHOP.MATERIAL);
        GameObject starter = Sprite(normal, "Button_StarterPack", "btn_starterpack").gameObject;
        Add<Button_toshop>(starter, b => b.ThisType = Button_toshop.TYPE_SHOP.STARTERPACK);
        Add<GPC_RANK>(Sprite(normal, "Button_Rank", "btn_rank").gameObject);

        GameObject getGem = Obj("UI_GETGEM", normal);
        Sprite(getGem, "Icon_Gem", "gem");
        UILabel getGemLabel = Label(getGem, "Label_MineGem");

        UISprite bgmOn = Sprite(option, "Sprite_BgmOn", "bgm_on");
        UISprite bgmOff = Sprite(option, "Sprite_BgmOff", "bgm_off");
        UISprite effectOn = Sprite(option, "Sprite_EffectOn", "effect_on");
        UISprite effectOff = Sprite(option, "Sprite_EffectOff", "effect_off");
        UISlider slider = Slider(option, "Slider_Sensitivity");
        UILabel sensitivity = Label(option, "Label_Sensitivity", "3");
        // The order fixes the index: the button for languages[i] sends SetLanguage(i) to the lobby
        // object, and marks[i] feeds EN_Selected to TL_Selected in the same order.
        string[] languages = { "EN", "KR", "JP", "CN", "TL" };
        UISprite[] marks = new UISprite[languages.Length];
        for (int i = 0; i < languages.Length; i++)
        {
            int n = i;
            GameObject button = Sprite(option, "Button_" + languages[i], "btn_" + languages[i]).gameObject;
            // The message goes to the lobby object, which carries Lobby_Script and Lobby_Script2.
            Add<UIButtonMessageInt>(button, b => { b.target = lobby; b.functionName = "SetLanguage"; b.num = n; });
            marks[i] = Sprite(button, languages[i] + "_Selected", "check");
        }

        // The player model lives at the scene root, outside the UI root; each of the five skins
        // gets a Finger child.
        GameObject player = Obj("Player");
        GameObject[] skins = new GameObject[Characters];
        for (int i = 0; i < Characters; i++)
        {
            skins[i] = Sprite(player, "Char_" + i, "char_" + i).gameObject;
            Obj("Finger", skins[i]);
        }
        // A prefab holding one sprite per primary weapon, W1_0 to W1_11.
        GameObject gun = Prefab("Gun", go =>
        {
            for (int i = 0; i < WeaponCounts[0]; i++) Sprite(go, "W1_" + i, "W1_" + i);
        });

        Add<Lobby_Script>(lobby, l =>
        {
            l.UI_NORMAL = normal;
            l.UI_OPTION = option;
            l.UI_EXIT = exit;
            l.UI_REVIEW = review;
            l.PLAYEROB = player;
            l.Sprite_BGMON = bgmOn;
            l.Sprite_BGMOFF = bgmOff;
            l.Sprite_EFFECTON = effectOn;
            l.Sprite_EFFECTOFF = effectOff;
            l.MoreGameURL = "market://search?q=pub:Studio";
            l.CommuURL = "https://community.example.com/zombie";
            l.ReviewURL = "market://details?id=com.studio.zombie";
            l.Label_KilledMonster = kills;
            l.Label_PlayTime = playTime;
            l.Sprite_Rank = rank;
            l.EN_Selected = marks[0];
            l.KR_Selected = marks[1];
            l.JP_Selected = marks[2];
            l.CN_Selected = marks[3];
            l.TL_Selected = marks[4];
            l.playerOb = skins;
            l.selectedGun = gun;
            // Each lobby build gets its own +amount popup prefab.
            l.UI_GOLDUP = GoldUp();
            l.Gold_Form = gold.gameObject;
            l.sensitivityLabel = sensitivity;
            l.sensitivitySlider = slider;
            l.starterPackButton = starter;
        });
        // Lobby_Script2 shares the lobby object and gets the gem pickup panel and its label.
        Add<Lobby_Script2>(lobby, l => { l.LABEL_GETGEM = getGemLabel; l.UI_GETGEM = getGem; });
    }

    /// <summary>
    /// Preview, price, Buy and Select (Character_Script), one slot per character with its lock and
    /// select marks (CharacterInven); the preview opens on the character in use (Char_Select).
    /// </summary>
    public static void Character()
    {
        // Builds a preview of every model with its description, a row of slots that send
        // SelectCharacter(n), and the Buy and Select buttons.
        GameObject ui = UIRoot();
        GameObject character = Obj("Character", ui);
        Gold_Form gold = GoldForm(ui);
        BackButton(ui);

        GameObject preview = Obj("Preview", ui);
        GameObject slots = Obj("Slots", ui);
        GameObject[] models = new GameObject[Characters];
        GameObject[] descriptions = new GameObject[Characters];
        for (int i = 0; i < Characters; i++)
        {
            int n = i;
            models[i] = Sprite(preview, "Char_" + i, "char_" + i).gameObject;
            descriptions[i] = Label(preview, "Desc_" + i, "desc_char_" + i).gameObject;
            // A slot is clickable and also carries CharacterInven, with its index n and its own
            // lock and select marks.
            GameObject slot = Sprite(slots, "Slot_" + i, "slot_char_" + i).gameObject;
            Add<UIButtonMessageInt>(slot, b => { b.target = character; b.functionName = "SelectCharacter"; b.num = n; });
            Add<CharacterInven>(slot, c =>
            {
                c.CharacterNumber = n;
                c.lockObject = Sprite(slot, "Lock", "lock").gameObject;
                c.selectObject = Sprite(slot, "Select", "select").gameObject;
            });
        }
        // Char_Select and Character_Script receive the same models array.
        Add<Char_Select>(preview, c => c.PlayerOb = models);

        Add<AudioSource>(character);
        Add<Character_Script>(character, c =>
        {
            c.PlayerOb = models;
            c.CharDesc = descriptions;
            c.BTN_BUY = Sprite(ui, "BTN_BUY", "btn_buy").gameObject;
            c.BTN_SELECT = Sprite(ui, "BTN_SELECT", "btn_select").gameObject;
            // Clone gives the script its own array, so any change there leaves CharacterPrices
            // intact for the next build.
            c.Price_Char = (int[])CharacterPrices.Clone();
            c.Label_Price = Label(ui, "Label_Price");
            c.SFX_CLICK = Clip("sfx_click");
            c.SFX_ERROR = Clip("sfx_error");
            c.SFX_BUY = Clip("sfx_buy");
            // The script gets the gold form so it can refresh the counters.
            c.GoldUI = gold;
        });
    }

    /// <summary>Every weapon of the four slots with its lock and select marks (Weapon_Inven).</summary>
    public static void Weapon()
    {
        GameObject ui = UIRoot();
        GoldForm(ui);
        BackButton(ui);
        // type runs from 1 to 4 while WeaponCounts is 0-based, hence type - 1. For type 2 this
        // makes W2_0 to W2_7.
        for (int type = 1; type <= WeaponCounts.Length; type++)
        {
            GameObject list = Obj("Weapon" + type, ui);
            for (int n = 0; n < WeaponCounts[type - 1]; n++)
            {
                GameObject item = Sprite(list, "W" + type + "_" + n, "W" + type + "_" + n).gameObject;
                int t = type, num = n;
                Add<Weapon_Inven>(item, w =>
                {
                    w.WeaponType = t;
                    w.WeaponNum = num;
                    w.UI_LOCK = Sprite(item, "Lock", "lock").gameObject;
                    w.UI_SELECT = Sprite(item, "Select", "select").gameObject;
                });
            }
        }
    }

    /// <summary>
    /// The gem mine (Mine_Script on MineManager's count) and the miner, whose axe (Mine_Axe) hits
    /// the rock: without animations here, the swing is its collider reaching the rock
    /// (`set Axe SphereCollider.radius 0.6`).
    /// </summary>
    public static void Mine()
    {
        GameObject ui = UIRoot();
        Gold_Form gold = GoldForm(ui);
        BackButton(ui);
        Add<Button_toshop>(Sprite(ui, "Button_Shop_Mine", "btn_mine_upgrade").gameObject, b => b.ThisType = Button_toshop.TYPE_SHOP.MINE);

        // The miner's Animator is handed to Mine_Script as MinerAni.
        GameObject miner = Sprite(ui, "Miner", "miner").gameObject;
        Animator animator = Add<Animator>(miner);
        GameObject axe = Obj("Axe", miner);
        // A small trigger sphere with a kinematic, gravity-free rigidbody reports overlaps without
        // being pushed.
        Add<SphereCollider>(axe, c => { c.radius = 0.1f; c.isTrigger = true; });
        Add<Rigidbody>(axe, r => { r.isKinematic = true; r.useGravity = false; });
        Audio(axe);
        Add<Mine_Axe>(axe, a =>
        {
            a.SFX_HIT = Clip("sfx_pickaxe");
            a.FX_HIT = Prefab("FX_HIT", go => { Add<ParticleSystem>(go); Sprite(go, "Spark", "fx_hit"); });
        });
        // The rock sits one unit to the right, 100 by 100, with a BoxCollider for the axe to
        // touch.
        GameObject rock = Sprite(ui, "Rock", "rock", new Vector3(1f, 0f, 0f), 100, 100).gameObject;
        Add<BoxCollider>(rock);

        GameObject mine = Obj("Mine", ui);
        Add<Mine_Script>(mine, m =>
        {
            // The start and collect buttons and three gem labels are built inline and handed over
            // with the miner's Animator and the gold counters.
            m.BTN_START = Sprite(ui, "BTN_START", "btn_start").gameObject;
            m.BTN_GETGEM = Sprite(ui, "BTN_GETGEM", "btn_getgem").gameObject;
            m.LABEL_GETGEM = Label(ui, "Label_GetGem", "0");
            m.LABEL_REGENGEM = Label(ui, "Label_RegenGem");
            m.LABEL_MAXGEM = Label(ui, "Label_MaxGem");
            m.MinerAni = animator;
            m.Gold_Form = gold;
        });
    }

    /// <summary>Back to the lobby: the button (Button_to) and the back key (ToBackBtn).</summary>
    static void BackButton(GameObject ui)
    {
        // Both scripts lead to Lobby, so the on-screen button and the back key open the same
        // scene.
        GameObject back = Sprite(ui, "Button_Back", "btn_back").gameObject;
        Add<Button_to>(back, b => b.NextScene = "Lobby");
        Add<ToBackBtn>(back, b => b.BackScene = "Lobby");
    }
}
