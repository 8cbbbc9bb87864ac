/*
 * Builds the shop scene. The holder objects for the shop logic, the in-app store, the two
 * offerwalls and the rewarded video are created first, so tab and panel buttons can name them as
 * message targets. Each tab sends its message to Shop_Script, which is given the panels and the
 * Selected sprite and label of each tab. Every panel except the starter kit starts inactive. The
 * two reward popups and the gold form are each created once and shared by Shop_Script, the store
 * script, the offerwall scripts and the material drawing.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The shop: tabs for gold (bought with gems), gems (in-app purchases), materials (drawn for gold or
/// gems), the mine and the free offers with the starter kit; the store, the offerwalls and the
/// rewarded video behind them.
/// </summary>
public static class ShopScene
{
    public static void Build()
    {
        // The gold popup is shared by Shop_Script, the store, both offerwall scripts and its ad
        // script. The gem popup goes only to the store script.
        GameObject goldUp = GoldUp("UI_GOLDUP");
        GameObject gemUp = GoldUp("UI_GEMUP");

        GameObject ui = UIRoot();
        Gold_Form goldForm = GoldForm(ui);

        GameObject shop = Obj("Shop");
        GameObject inApp = Obj("InApp");
        GameObject tapjoy = Obj("Tapjoy");
        GameObject adpopcon = Obj("Adpopcon");
        GameObject unityAd = Obj("UnityAD");

        // The tab buttons, each lit by its "Selected" sprite: gold, gem, material, mine, free.
        string[] tabs = { "Gold", "Gem", "Material", "Mine", "Free" };
        // This array is index-aligned with tabs: for example, index 2, Material, sends tomaterial.
        string[] tabMessages = { "togold", "togem", "tomaterial", "tomine", "tofree" };
        GameObject[] selected = new GameObject[tabs.Length];
        UILabel[] tabLabels = new UILabel[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            GameObject tab = Button(ui, "Button_Tab" + tabs[i], shop, tabMessages[i]);
            // The Selected sprite of each tab starts hidden, and the whole array is handed to
            // Shop_Script as selectedButton, in the same order as the tabs.
            selected[i] = Inactive(Sprite(tab, "Selected", "tab_on").gameObject);
            tabLabels[i] = Label(tab, "Label", tabs[i]);
        }
        Button(ui, "Button_ToLobby", shop, "tolobby");

        GameObject gold = Inactive(Obj("UI_GOLD", ui));
        GameObject[] events = new GameObject[4];
        // Four buttons, each sending GetGold with its index 0..3. The Event sprite of each one is
        // collected for Shop_Script.eventSprite.
        for (int i = 0; i < 4; i++)
            events[i] = Sprite(Button(gold, "Button_GetGold" + i, shop, "GetGold", i), "Event", "event").gameObject;

        // The packs are reached as the store's buttons send them, "send InApp purchase_inapp N": a
        // button wired to InApp could be renamed by "set" into the store's BuySuccess callback.
        GameObject gem = Inactive(Obj("UI_GEM", ui));
        for (int i = 0; i < 4; i++) Sprite(gem, "GemPack" + i, "gempack" + i);

        GameObject material = Inactive(Obj("UI_MATERIAL", ui));
        GameObject drawing = Obj("MaterialShop", material);
        GameObject[] matPopups = new GameObject[3];
        // Index g holds the popup for grade g+1, so GETMATUI[0] is grade 1.
        for (int g = 0; g < 3; g++) matPopups[g] = MaterialPopup(g + 1);
        // The draw prices are 1000 gold and 100 gems. The two price labels are created under the
        // MaterialShop object.
        Add<Material_Drawing>(drawing, m =>
        {
            m.GoldUIForm = goldForm.gameObject;
            m.GETMATUI = matPopups;
            m.GOLD_PS_2 = 20;
            m.GOLD_PS_3 = 5;
            m.GEM_PS_2 = 30;
            m.GEM_PS_3 = 10;
            m.Price_Gold = 1000;
            m.Price_Gem = 100;
            m.Label_Price_Gold = Label(drawing, "Label_Price_Gold");
            m.Label_Price_Gem = Label(drawing, "Label_Price_Gem");
            m.SFX_CLICK = Clip("click");
            m.SFX_BUY = Clip("buy");
            m.SFX_ERROR = Clip("error");
        });
        // An audio component is added to the same object as the drawing script, next to its three
        // clips.
        Audio(drawing);
        Button(material, "Button_MatPack1", drawing, "Drawing_MatPack1");
        Button(material, "Button_MatPack2", drawing, "Drawing_MatPack2");
        GameObject inventory = Obj("Inventory", material);
        // Five slots per grade, ids g*10 through g*10+4: g = 0 gives 0–4, and g = 2 gives 20–24.
        for (int g = 0; g < 3; g++)
            for (int n = g * 10; n < g * 10 + 5; n++)
            {
                GameObject slot = Obj("Mat_" + n, inventory);
                Add<Inventory_Material>(slot, s =>
                {
                    s.ThisMaterialNum = n;
                    s.Sprite_This = Add<UISprite>(slot);
                    s.Label_Number = Label(slot, "Label_Number");
                });
            }

        GameObject mine = Inactive(Obj("UI_MINE", ui));
        // The mine panel holds a single sprite whose Button_to component has Mine as its next
        // scene.
        Add<Button_to>(Sprite(mine, "Button_toMine", "button").gameObject, b => b.NextScene = "Mine");

        // This panel is not made inactive, so it is visible when the scene opens. Its cancel
        // button sends tocancelstarterkit to Shop_Script.
        GameObject starterKit = Obj("UI_STARTERKIT", ui);
        Sprite(starterKit, "StarterPack", "starterpack");
        Button(starterKit, "Button_CancelStarterKit", shop, "tocancelstarterkit");
        Button(starterKit, "Button_Tapjoy", tapjoy, "ShowTapjoy");
        Button(starterKit, "Button_FreeShop", adpopcon, "ViewFreeShop");

        // Shop_Script gets each panel, the shared popups and the tab arrays. Shop has its own
        // audio component, added below.
        Add<Shop_Script>(shop, s =>
        {
            s.eventSprite = events;
            s.UI_GOLD = gold;
            s.UI_GEM = gem;
            s.UI_MATERIAL = material;
            s.UI_MINE = mine;
            s.UI_STARTERKIT = starterKit;
            s.GoldUIForm = goldForm.gameObject;
            s.UI_GOLDUP = goldUp;
            s.SFX_CLICK = Clip("click");
            s.SFX_BUY = Clip("buy");
            s.SFX_ERROR = Clip("error");
            s.selectedButton = selected;
            s.selectedLabel = tabLabels;
        });
        Audio(shop);

        // The store, offerwall and ad scripts are each given the shared gold popup and gold form
        // object. The store script also gets the gem popup.
        Add<Prime31.shop_script>(inApp, s => { s.UI_GEMUP = gemUp; s.UI_GOLDUP = goldUp; s.GoldUIForm = goldForm.gameObject; });
        Add<Tapjoy_Script>(tapjoy, t => { t.goldformob = goldForm.gameObject; t.UI_GOLDUP = goldUp; });
        Add<Adpopcon_Main>(adpopcon);
        Add<Adpopcon_Test>(adpopcon, a => { a.UI_GOLDUP = goldUp; a.Gold_Form = goldForm.gameObject; });
        // The video reward is 300 gold. The manager is kept so the free video button below can
        // call it.
        PixeDeadUnityAD.UnityAdManager video = Add<PixeDeadUnityAD.UnityAdManager>(unityAd, u => { u.AD_ID = "YOUR_UNITY_ADS_GAME_ID"; u.rewardGold = 300; });
        // This button fires through an EventDelegate in UIButton.onClick that calls PlayUnityAD on
        // the video manager, and not through a message sent by name.
        Add<UIButton>(Sprite(starterKit, "Button_FreeVideo", "button").gameObject, b => b.onClick.Add(new EventDelegate(video, "PlayUnityAD")));
    }

    /// <summary>The popup of a drawn material of that grade: ids grade*10-10 (common) to +4.</summary>
    static GameObject MaterialPopup(int grade)
    {
        // The prefab name carries the grade: for example, grade 2 gives UI_GETMAT2.
        return Prefab("UI_GETMAT" + grade, go => Add<Drawing_Material>(go, d =>
        {
            d.Grade = grade;
            d.Normal_PS = 70;
            d.MAX_G1 = 4;
            d.MAX_G2 = 14;
            d.MAX_G3 = 24;
            d.Sprite_Mat = Sprite(go, "Sprite_Mat");
            d.Label_Matname = Label(go, "Label_Matname");
        }));
    }
}
