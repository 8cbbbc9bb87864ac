/*
 * Builds the map select scene from the Maps table. Stage_Manger gets one information entry per
 * table row, and each list button sends toselect with its row index to SelectMap_Script on the
 * SelectMap object. SelectMap_Script is given the list panel, the inactive detail and double gold
 * panels and the detail widgets. LevelLockManager shares the same Stage_Manger and is given both
 * the go button and the lock sprite. The ads script holds a reference back to SelectMap_Script and
 * is given the double gold popup, the gold form and the free gold button.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The map select: a list of the nine maps (lock icon and clear stars each), the equipped weapons,
/// the gold counter and the free gold button; the detail panel of the chosen map (name, image, drop
/// items, mode label, difficulty arrows, go or lock button); the double gold popup. Buttons carry
/// UIButtonMessageInt, which sends its message to the script that handles it.
/// </summary>
public static class MapSelectScene
{
    /// <summary>The maps as the list sends them, 0..8: name and drop items (material numbers).</summary>
    static readonly (string name, int[] items)[] Maps =
    {
        ("Hospital", new[] { 0, 1, 2, 3, 4 }),
        ("Military", new[] { 3, 4, 5, 6, 7 }),
        ("Desert", new[] { 6, 7, 8, 9, 10 }),
        ("Warehouse", new[] { 9, 10, 11, 12, 13 }),
        ("Blockade City", new[] { 12, 13, 14, 15, 16 }),
        ("Infinity", new[] { 17, 18, 19, 0, 0 }),
        ("Defence", new[] { 0, 0, 0, 0, 0 }),
        ("Factory", new[] { 20, 21, 22, 23, 24 }),
        ("Laboratory", new[] { 25, 26, 27, 28, 29 }),
    };

    public static void Build()
    {
        GameObject ui = UIRoot();
        GameObject select = Obj("SelectMap", ui);
        SelectMap_Script script = Add<SelectMap_Script>(select);
        // S_Information gets one entry per Maps row, so an entry's index is the number its list
        // button sends. The five drop ids are copied in order into Item1..Item5: for example, row
        // 5 (Infinity) gives 17, 18, 19, 0, 0.
        Stage_Manger stages = Add<Stage_Manger>(select, s =>
        {
            s.S_Information = new Stage_Manger.SurvivalMap_Information[Maps.Length];
            for (int i = 0; i < Maps.Length; i++)
            {
                int[] it = Maps[i].items;
                s.S_Information[i] = new Stage_Manger.SurvivalMap_Information
                {
                    Map_Name = Maps[i].name, Item1 = it[0], Item2 = it[1], Item3 = it[2], Item4 = it[3], Item5 = it[4]
                };
            }
        });

        // The list, always shown.
        GameObject normal = Obj("UI_NORMAL", ui);
        // The gold form is kept so the ads script can be given its object at the end of Build.
        Gold_Form gold = GoldForm(normal);
        Button(normal, "Button_Lobby", select, "tolobby");
        GameObject list = Obj("Maps", normal);
        for (int i = 0; i < Maps.Length; i++)
        {
            // Each map button sends toselect with its own index to SelectMap_Script: for example,
            // Map_3 sends 3, which is Warehouse.
            GameObject map = Button(list, "Map_" + i, select, "toselect", i);
            GameObject stars = Obj("Stars", map);
            // Three star sprites per map, grouped under Stars, which becomes the MapLevelManager's
            // starObject.
            for (int s = 1; s <= 3; s++) Sprite(stars, "Star" + s, "star");
            GameObject lockIcon = Sprite(map, "Lock", "lock").gameObject;
            // A copy made per iteration, so each callback keeps its own map number and not the
            // shared loop variable, even if the callback runs after the loop.
            int n = i;
            // Only rows 5 and 6 (Infinity and Defence) are marked bonusStage.
            Add<MapLevelManager>(map, m => { m.stageNumber = n; m.bonusStage = n == 5 || n == 6; m.lockSprite = lockIcon; m.starObject = stars; });
        }

        GameObject guns = Obj("HaveGun", normal);
        Add<SelectMap_HaveGun>(guns, h =>
        {
            // The WeaponCraft is added to the same HaveGun object and kept as DataCraft.
            h.DataCraft = Add<WeaponCraft>(guns);
            h.Sprite_Gun = new UISprite[4];
            h.Label_GunLv = new UILabel[4];
            h.Label_DPS = new UILabel[4];
            h.Grade = new GameObject[4];
            // Four slots. The entry at index w of every array belongs to the object Gun(w+1), and
            // each Grade holder gets five star sprites.
            for (int w = 0; w < 4; w++)
            {
                GameObject slot = Obj("Gun" + (w + 1), guns);
                h.Sprite_Gun[w] = Sprite(slot, "Sprite_Gun");
                h.Label_GunLv[w] = Label(slot, "Label_Lv");
                h.Label_DPS[w] = Label(slot, "Label_DPS");
                h.Grade[w] = Obj("Grade", slot);
                for (int s = 1; s <= 5; s++) Sprite(h.Grade[w], "Star" + s, "star");
            }
        });

        // The chosen map's panel, opened by toselect.
        GameObject selected = Inactive(Obj("UI_SELECTED", ui));
        // These fields are set directly on the script returned by Add, after the list has been
        // built, and not inside a callback.
        script.UI_NORMAL = normal;
        script.UI_SELECTED = selected;
        script.StageManager = stages;
        script.LABEL_STAGENAME = Label(selected, "Label_StageName");
        script.SPRITE_MAPIMG = Sprite(selected, "MapImage");
        script.lootObject = Obj("Loot", selected);
        script.SPRITE_DROPITEM = new UISprite[5];
        // Five drop sprites under Loot, one for each of the Item1..Item5 values of a map.
        for (int i = 0; i < 5; i++) script.SPRITE_DROPITEM[i] = Sprite(script.lootObject, "Item" + (i + 1));
        script.infinityModeLabel = Label(selected, "Label_Infinity", "Infinity Mode");
        script.defenceLabel = Label(selected, "Label_Defence", "Defence Mode");
        script.diffObject = Obj("Difficulty", selected);
        script.LABEL_DIFFICULTY = Label(script.diffObject, "Label_Difficulty");
        // The minus and plus buttons send Leftbtn_Dif and Rightbtn_Dif to SelectMap_Script, and
        // both are stored so the script can reach them.
        script.minusButton = Button(script.diffObject, "Button_Minus", select, "Leftbtn_Dif");
        script.plusButton = Button(script.diffObject, "Button_Plus", select, "Rightbtn_Dif");
        Button(selected, "Button_X", select, "tox");
        GameObject go = Button(selected, "Button_Go", select, "tostart");
        GameObject locked = Sprite(selected, "Button_Lock", "button_lock").gameObject;
        // Label_NeedKill is made a child of the lock sprite, so it shows and hides together with
        // that sprite.
        Add<LevelLockManager>(selected, l =>
        {
            l.UI_GOBTN = go;
            l.UI_LOCKBTN = locked;
            l.stageManager = stages;
            l.Label_NeedKill = Label(locked, "Label_NeedKill");
        });

        // The double gold offer before a run.
        GameObject doubleGold = Inactive(Obj("UI_DOUBLEGOLD", ui));
        script.UI_DOUBLEGOLD = doubleGold;
        Label(doubleGold, "Label_DoubleGold", "Watch a video for double gold?");
        // Both answers go to SelectMap_Script: yes sends SetDoubleGold, and no thanks sends
        // checkSelectedMap.
        Button(doubleGold, "Button_DoubleGold", select, "SetDoubleGold");
        Button(doubleGold, "Button_NoThanks", select, "checkSelectedMap");

        GameObject ads = Obj("UnityAds", ui);
        // The button sits in the list panel but sends ViewViedeo to the ads object. It starts
        // inactive, and the ads script gets it as FREEGOLDOB.
        GameObject freeGold = Inactive(Button(normal, "FreeGold", ads, "ViewViedeo"));
        // Each free gold reward is set to 300. The ads script also gets its own GoldUp popup.
        script.UNITYAD = Add<UnityAds_CymelixMapSelect>(ads, a =>
        {
            a.AD_ID = "GAME_ID";
            a.GiveGold = 300;
            a.FREEGOLDOB = freeGold;
            a.UI_GOLDUP = GoldUp();
            a.Gold_Form = gold.gameObject;
            a.missionGoldUpPopup = doubleGold;
            a.smc = script;
        });
    }
}
