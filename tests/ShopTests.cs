/*
 * Tests the Shop scene and the AdMob ads. ToShop saves gem and gold counts from the lobby, stores
 * the tab in SHOPTYPE and loads the shop, and each test then clicks buttons or sends messages.
 * Checks cover which panels are active, popup labels, the last sound played, and both the
 * in-memory data (Play.Save) and what reached the prefs file (Play.Saved). Store, offerwall and
 * video calls are checked through the lines the Player prints for them. The ad tests start from
 * Main and then load the shop and the two loading scenes by hand.
 */
using System.Linq;
using PixeDeadUnityAD;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

/// <summary>The shop (tabs, gold for gems, material draws, store, offerwalls, video) and the ads.</summary>
public class ShopTests
{
    /// <summary>
    /// To the lobby, with this many gems and gold saved, then the shop on the tab SHOPTYPE names
    /// (as the lobby's shop buttons store it); the commands run before the shop's first frame.
    /// </summary>
    static Play ToShop(int shopType, int gems = 0, int gold = 0, params string[] before)
    {
        Play p = Play.ToLobby();
        Play.Save.GEM = gems;
        Play.Save.GOLD = gold;
        // Saving here makes the prefs file hold the same counts as memory before the shop reads
        // them.
        Singleton<DataManagers>.Instance.SaveData();
        PlayerPrefs.SetInt("SHOPTYPE", shopType);
        Engine.LoadScene("Shop");
        // The "before" commands run ahead of the shop's first frame, so a value they set is
        // already in place when the shop starts.
        p.Run(before.Concat(new[] { "frames 1" }).ToArray());
        return p;
    }


    static string[] Popups(string prefab)
    {
        // Each popup is a prefab clone with a Label child, so the result holds one text per popup
        // spawned.
        return Engine.SceneObjects().Where(g => Engine.PathOf(g) == prefab + "(Clone)/Label").Select(g => g.GetComponent<UILabel>().text).ToArray();
    }


    /// <summary>
    /// Gives the name of the clip the object's AudioSource played most recently.
    /// </summary>
    static string LastSound(string objectName) { return Play.Get<AudioSource>(objectName).played.Last().name; }

    static string[] Panels()
    {
        // The panels are listed in a fixed order, so tests can compare exact arrays.
        return new[] { "UI_GOLD", "UI_GEM", "UI_MATERIAL", "UI_MINE", "UI_STARTERKIT" }.Where(Shown).ToArray();
    }

    [Fact]
    public void ShopOpensOnTheStoredTabWithTheStarterKitOnceAndSwitchesTabs()
    {
        using (Play p = ToShop(2))
        {
            // Tab 2 opens the material panel together with the starter kit, and only the third tab
            // label turns white.
            Assert.Equal(new[] { "UI_MATERIAL", "UI_STARTERKIT" }, Panels());
            Assert.True(Shown("Button_TabMaterial/Selected"));
            UILabel[] tabLabels = Play.Get<Shop_Script>("Shop").selectedLabel;
            Assert.Equal(new[] { Color.gray, Color.gray, Color.white, Color.gray, Color.gray }, tabLabels.Select(l => l.color));

            p.Run("click Button_CancelStarterKit");
            // Cancelling the kit switches to the gold tab, not to the stored material tab.
            Assert.Equal(new[] { "UI_GOLD" }, Panels());
            Assert.True(Shown("Button_TabGold/Selected"));
            Assert.False(Shown("Button_TabMaterial/Selected"));
            Assert.Equal(Color.gray, tabLabels[2].color);

            p.Run("click Button_TabMine");
            Assert.Equal(new[] { "UI_MINE" }, Panels());
            p.Run("click Button_TabGem");
            Assert.Equal(new[] { "UI_GEM" }, Panels());
            p.Run("click Button_TabFree");
            Assert.Equal(new[] { "UI_STARTERKIT" }, Panels());
            Assert.True(Shown("Button_TabFree/Selected"));
            p.Run("click Button_TabMaterial", "click Button_TabGold");
            Assert.Equal(new[] { "UI_GOLD" }, Panels());

            Assert.Contains("scene Lobby", p.Run("click Button_ToLobby"));
            PlayerPrefs.SetInt("SHOPTYPE", 3);
            Engine.LoadScene("Shop");
            p.Run("frames 1");
            // Loaded again with SHOPTYPE 3, the shop shows only the mine panel, so the kit does
            // not come up a second time.
            Assert.Equal(new[] { "UI_MINE" }, Panels());
        }
    }

    [Fact]
    public void TheLobbysStarterPackRedirectLeavesOnlyTheKitUp()
    {
        using (Play p = Play.ToLobby())
        {
            PlayerPrefs.SetInt("INAPP_STARTERKIT2", 1);
            PlayerPrefs.SetInt("SHOPTYPE", 5);
            Engine.LoadScene("Shop");
            p.Run("frames 1");
            // With the lobby's starter-pack flag set and SHOPTYPE 5, only the kit panel is up and
            // no tab is marked as selected.
            Assert.Equal(new[] { "UI_STARTERKIT" }, Panels());
            Assert.DoesNotContain(Engine.SceneObjects(), g => g.name == "Selected" && g.activeInHierarchy);
        }
    }

    [Fact]
    public void GemsBuyGoldWithAPopupAndAreRefusedWhenShort()
    {
        using (Play p = ToShop(0, gems: 600, gold: 10))
        {
            p.Run("click Button_GetGold1");
            Assert.Equal(100, Play.Save.GEM);
            // Gold pack 1 takes 500 of the 600 gems and adds 5000 gold, and the new total is
            // written to the file straight away.
            Assert.Equal(5010, Play.Save.GOLD);
            Assert.Equal(5010, Saved.GOLD);
            Assert.Equal(new[] { "+5000" }, Popups("UI_GOLDUP"));
            Assert.Equal("5010", Play.Get<UILabel>("Label_Gold").text);
            Assert.Equal("100", Play.Get<UILabel>("Label_Gem").text);
            Assert.Equal("buy", LastSound("Shop"));

            // The second pack costs more than the 100 gems left, so nothing changes, no popup is
            // added and the error sound plays.
            p.Run("click Button_GetGold2");
            Assert.Equal(100, Play.Save.GEM);
            Assert.Equal(5010, Play.Save.GOLD);
            Assert.Single(Popups("UI_GOLDUP"));
            Assert.Equal("error", LastSound("Shop"));
        }
    }

    [Fact]
    public void AnEventShowsItsBadgesAndPaysEventGold()
    {
        // eventOn is set before the first frame, so the event badges are drawn when the shop
        // opens.
        using (Play p = ToShop(0, gems: 5000, before: "set Shop Shop_Script.eventOn true"))
        {
            Assert.True(Shown("Button_GetGold3/Event"));
            p.Run("click Button_GetGold3");
            // The event pack takes all 5000 gems and pays 150000 gold.
            Assert.Equal(0, Play.Save.GEM);
            Assert.Equal(150000, Play.Save.GOLD);
            Assert.Equal(new[] { "+150000" }, Popups("UI_GOLDUP"));
        }
    }

    [Fact]
    public void MaterialDrawsPickTheGradeByTheOddsGrantOneMaterialAndAreRefusedWhenShort()
    {
        // Setting the grade-3 odds to 100 before the first frame makes the draw land on grade 3
        // every time.
        using (Play p = ToShop(2, gems: 150, gold: 1500, before: "set MaterialShop Material_Drawing.GOLD_PS_3 100"))
        {
            Assert.Equal("1000", Play.Get<UILabel>("Label_Price_Gold").text);
            string log = p.Run("click Button_MatPack1", "wait 0.5");
            Assert.Contains("3Grade Material", log);
            Assert.Equal(500, Play.Save.GOLD);
            // Exactly one material is owned, and for grade 3 its index lies between 20 and 24.
            int id = Enumerable.Range(0, 30).Single(i => Play.Save.MAT_Have[i] > 0);
            Assert.InRange(id, 20, 24);
            Assert.Equal(1, Saved.MAT_Have[id]);
            Assert.Equal("Material " + id, Play.Get<UILabel>("Label_Matname").text);
            Assert.Equal("1", Play.Get<Inventory_Material>("Mat_" + id).Label_Number.text);
            Assert.Equal("500", Play.Get<UILabel>("Label_Gold").text);

            // With 500 gold left against a price of 1000, the draw is refused with the error
            // sound.
            Assert.DoesNotContain("Drawing", p.Run("click Button_MatPack1", "frames 1"));
            Assert.Equal(500, Play.Save.GOLD);
            Assert.Equal("error", LastSound("MaterialShop"));

            Assert.Contains("Gem Drawing", p.Run("click Button_MatPack2", "frames 1"));
            // The gem draw costs 100, leaving 50, which is too few for a second gem draw.
            Assert.Equal(50, Play.Save.GEM);
            Assert.Equal(2, Play.Save.MAT_Have.Sum());
            Assert.DoesNotContain("Drawing", p.Run("click Button_MatPack2", "frames 1"));
            Assert.Equal(2, Saved.MAT_Have.Sum());
        }
    }

    [Fact]
    public void TheStoreIsQueriedAndGrantsOnlyWhenItCallsBack()
    {
        using (Play p = ToShop(1))
        {
            // On opening, the shop initialises the store and queries its inventory.
            Assert.Contains("GoogleIAB.init()", p.Output);
            Assert.Contains("GoogleIAB.queryInventory(com.evmetia.pixelfps.100gem", p.Output);

            // Buying prints the purchase as unpaid, and a BuySuccess typed as a command is
            // refused, so nothing is granted.
            Assert.Contains("purchaseProduct(com.evmetia.pixelfps.starterpack): unpaid", p.Run("send InApp purchase_inapp 4"));
            Assert.Contains("player: BuySuccess is the store's callback", p.Run("send InApp BuySuccess 4"));
            Assert.Equal(0, Play.Save.GEM);
            Assert.Equal(0, PlayerPrefs.GetInt("INAPP_STARTERKIT"));

            // The store's answer, as only a test may give it here.
            GameObject.Find("InApp").SendMessage("BuySuccess", 4);
            Assert.Equal(500, Saved.GEM);
            Assert.Equal(3000, Saved.GOLD);
            Assert.True(Saved.W1_Have[1]);
            Assert.True(Saved.W4_Have[2]);
            Assert.Equal(1, PlayerPrefs.GetInt("INAPP_STARTERKIT"));
            Assert.Equal(new[] { "+500" }, Popups("UI_GEMUP"));
            Assert.Equal(new[] { "+3000" }, Popups("UI_GOLDUP"));
            Assert.Equal("500", Play.Get<UILabel>("Label_Gem").text);
        }
    }

    [Fact]
    public void TapjoyOpensItsOffersAndCreditsPointsAsGold()
    {
        using (Play p = ToShop(4, gold: 50))
        {
            Assert.Contains("TapjoyAndroid.init(", p.Output);
            Assert.Contains("TapjoyAndroid.showOffers()", p.Run("click Button_Tapjoy"));
            // Crediting 200 points spends them through the offerwall and adds them to the 50 saved
            // gold.
            Assert.Contains("TapjoyAndroid.spendTapPoints(200)", p.Run("send Tapjoy GetGold 200"));
            Assert.Equal(250, Saved.GOLD);
            Assert.Equal("250", Play.Get<UILabel>("Label_Gold").text);
            Assert.Equal(new[] { "+200" }, Popups("UI_GOLDUP"));
        }
    }

    [Fact]
    public void AdpopcornKeepsItsSessionWithTheAppShowsTheTestButtonAndCreditsTheSavedGold()
    {
        using (Play p = ToShop(4, gold: 100))
        {
            // Only the output since the Shop scene loaded is searched, so lines from the lobby do
            // not count.
            string start = p.Output.Substring(p.Output.LastIndexOf("scene Shop"));
            Assert.Contains("InitPlugin()", start);
            Assert.Contains("Common.startSession()", start);
            Assert.Contains("Common.setUserId(" + SystemInfo.deviceUniqueIdentifier + ")", start);
            // Pausing ends the offerwall session, and resuming starts it again.
            Assert.Contains("Common.endSession()", p.Run("pause"));
            string back = p.Run("resume");
            Assert.Contains("Common.startSession()", back);
            Assert.Contains("LiveOps.resume()", back);

            Assert.DoesNotContain("gui: AD", p.Run("show"));
            Assert.DoesNotContain("openOfferwall", p.Run("gui AD", "frames 1"));
            p.Run("set Adpopcon Adpopcon_Test.TestMode true", "frames 1");
            // The AD test button appears only after TestMode is set, and only then does it open
            // the offerwall.
            Assert.Contains("gui: AD", p.Run("show"));
            Assert.Contains("Adpopcorn.openOfferwall()", p.Run("gui AD", "frames 1"));
            Assert.Contains("Adpopcorn.openOfferwall()", p.Run("click Button_FreeShop"));

            Play.Save.GOLD = 9999;   // not saved: the credit goes on the saved gold
            p.Run("send Adpopcon GetGold 300");
            // The 300 goes on the saved 100 rather than on the unsaved 9999, and the in-memory
            // value is replaced with 400.
            Assert.Equal(400, Play.Save.GOLD);
            Assert.Equal(400, Saved.GOLD);
            Assert.Equal(new[] { "+300" }, Popups("UI_GOLDUP"));
        }
    }

    [Fact]
    public void AFinishedVideoPaysTheRewardAndASkippedOrFailedOneNothing()
    {
        using (Play p = ToShop(4, gold: 100))
        {
            Assert.Contains("Advertisement.Initialize(", p.Output);
            // A finished video adds 300 to the 100 gold, both in memory and on file.
            Assert.Contains("video Finished", p.Run("click Button_FreeVideo", "wait 1"));
            Assert.Equal(400, Saved.GOLD);
            Assert.Equal(400, Play.Save.GOLD);

            foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
            {
                // A skipped or failed video is logged and pays nothing.
                Assert.Contains("log: Advertisement video " + result, p.Run("video " + result, "click Button_FreeVideo", "wait 1"));
                Assert.Equal(400, Saved.GOLD);
            }
        }
    }

    [Fact]
    public void BannerFromMainInterstitialOnEachLoadingAndNoBannerBeforeAGame()
    {
        using (Play p = new Play())
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            // With the tutorial done, the banner is created and an interstitial shown when Main
            // hands over to loading.
            string log = p.Run("wait 1.2", "frames 1");
            Assert.Contains("AdMobAndroid.createBanner(", log);
            Assert.Contains("AdMobAndroid.displayInterstitial()", log);
            Assert.True(Prime31.AdMobAndroid.bannerShown);

            p.Run("wait 3.1");
            Engine.LoadScene("Shop");
            p.Run("frames 1");
            // The InterstitalADMOB pref is 0 when the shop is open.
            Assert.Equal(0, PlayerPrefs.GetInt("InterstitalADMOB"));
            Engine.LoadScene("Loading_togame");
            log = p.Run("frames 1");
            Assert.Contains("Interstitial - 1", log);
            Assert.Contains("AdMobAndroid.displayInterstitial()", log);
            // The Loading_togame scene shows an interstitial and hides the banner before the game.
            Assert.False(Prime31.AdMobAndroid.bannerShown);

            Engine.LoadScene("Loading_tomapselect");
            // The map-select loading scene brings the banner back.
            Assert.Contains("hideBanner(False)", p.Run("frames 1"));
            Assert.True(Prime31.AdMobAndroid.bannerShown);
        }
    }

    [Fact]
    public void WithAdsOffNoBannerAndTheInterstitialIsOnlyRequested()
    {
        using (Play p = new Play())
        {
            // With the "ad" pref at 1 no banner is made, and the interstitial is requested but
            // never displayed.
            PlayerPrefs.SetInt("ad", 1);
            string log = p.Run("wait 1.2", "frames 1");
            Assert.DoesNotContain("createBanner", log);
            Assert.Contains("requestInterstitial(", log);
            Assert.DoesNotContain("displayInterstitial", log);
            Assert.False(Prime31.AdMobAndroid.bannerShown);
        }
    }
}
