/*
 * Tests the lobby and the Character, Weapon and Mine screens by driving a Play harness with text
 * commands through Run, such as send, click, key, frames, wait and set. Each test then checks
 * shown objects, label text, PlayerPrefs and both the in-memory save (Play.Save) and the stored
 * one (Saved). LobbyWith builds a starting state in two runs: a first Play makes and edits the
 * save and writes prefs, then its prefs file is copied and a fresh Play is started in the lobby
 * from that copy. The static import of Play lets Text, Shown and Saved be called unqualified.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The lobby and the screens it opens: Character, Weapon and Mine.</summary>
public class LobbyTests
{
    /// <summary>
    /// The lobby reached on a save that a first start made and that was then changed, with these
    /// prefs ("Key=1 Other=2") stored beside it.
    /// </summary>
    static Play LobbyWith(Action<DataManagers.GameData> change, string prefs = "")
    {
        // The temp file holds the copied prefs, so the state survives the disposal of the first
        // Play.
        string file = Path.GetTempFileName();
        using (Play first = new Play())
        {
            // Two frames give the first start time to make the save before change edits Play.Save.
            first.Run("frames 2");
            change(Play.Save);
            // The order matters: the edited data is saved first, then the prefs are set and
            // flushed, and only then copied. A copy taken earlier would miss them.
            Singleton<DataManagers>.Instance.SaveData();
            // Each space-separated "Key=Value" pair becomes an int pref, so "Skin=2 MineGem=4"
            // sets Skin to 2 and MineGem to 4. An empty string yields no pairs, and a value that
            // is not an int makes int.Parse throw.
            foreach (string pref in prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
            PlayerPrefs.Save();
            // The copy happens inside the using block, so PrefsPath is read while the first Play
            // is still alive. Passing true overwrites the empty file that GetTempFileName created.
            File.Copy(first.PrefsPath, file, true);
        }
        return Play.ToLobby(file);
    }


    [Fact]
    public void ProfileShowsKillsPlayTimeRankAndLevelAndTheRankingButtonTheLeaderboards()
    {
        // 3725 seconds is 1 h 2 min 5 s, which gives the expected "01:02:05".
        using (Play p = LobbyWith(d => { d.USER_KILLEDMONSTER = 250; d.USER_PLAYTIME = 3725; }))
        {
            Assert.Equal("250", Text("Label_KilledMonster"));
            Assert.Equal("01:02:05", Text("Label_PlayTime"));
            Assert.Equal("3", Play.Get<UISprite>("Sprite_Rank").spriteName);
            Assert.Contains("PlayGameServices.unlockAchievement(ACHIEVEMENT_ID_RANK_3)", p.Output);
            // The band passed on the way, never seen at its own count, is unlocked too.
            Assert.Contains("PlayGameServices.unlockAchievement(ACHIEVEMENT_ID_RANK_2)", p.Output);
            Assert.Contains("PlayGameServices.unlockAchievement(YOUR_ACHIEVEMENT_ID_1)", p.Output);
            // The level label shows the kills against the next threshold, which is 290 for 250
            // kills.
            Assert.Equal("250 / 290", Text("Label_Level"));

            // Main signed the player in.
            Assert.Contains("showLeaderboards", p.Run("send Button_Rank worldscore"));
        }
    }

    [Fact]
    public void PastTheLastThresholdsTheRankStaysSixWithEveryRankUnlockedAndTheLevelIsMax()
    {
        using (Play p = LobbyWith(d => d.USER_KILLEDMONSTER = 3200))
        {
            Assert.Equal("6", Play.Get<UISprite>("Sprite_Rank").spriteName);
            // Each rank from 2 to 6 is paired with the YOUR_ACHIEVEMENT_ID one lower, so rank 6
            // goes with id 5.
            for (int rank = 2; rank <= 6; rank++)
            {
                Assert.Contains("unlockAchievement(ACHIEVEMENT_ID_RANK_" + rank + ")", p.Output);
                Assert.Contains("unlockAchievement(YOUR_ACHIEVEMENT_ID_" + (rank - 1) + ")", p.Output);
            }
            Assert.Equal("Max Level", Text("Label_Level"));
        }
    }

    [Fact]
    public void OptionsSwitchSoundSaveSensitivityAndTheBackKeyClosesThenAsksToQuit()
    {
        using (Play p = Play.ToLobby())
        {
            Assert.False(Shown("UI_OPTION"));
            // The options panel opens first, and then both sound channels are switched off.
            p.Run("send Lobby tooption", "send Lobby BgmBtnOff", "send Lobby EffectBtnOff");
            Assert.True(bgm.instance.BGM.mute && bgm.instance.EFFECT.mute);
            Assert.True(Shown("Sprite_BgmOff") && !Shown("Sprite_BgmOn") && Shown("Sprite_EffectOff"));

            // A precision of 3 compares the default slider value 0.3 to three decimals.
            Assert.Equal(0.3f, Play.Get<UISlider>("Slider_Sensitivity").value, 3);
            // Setting the slider alone changes nothing stored until OnValueChanged is sent. A
            // value of 0.46 is expected to end as 5 in both the pref and the label.
            p.Run("set Slider_Sensitivity UISlider.value 0.46", "send Lobby OnValueChanged");
            Assert.Equal(5f, PlayerPrefs.GetFloat("SENSITIVITY"));
            Assert.Equal("5", Text("Label_Sensitivity"));

            // The first Escape closes the options panel and the second opens the exit prompt. Each
            // needs a frame for the key to be handled.
            p.Run("key Escape", "frames 1");
            Assert.False(Shown("UI_OPTION"));
            p.Run("key Escape", "frames 1");
            Assert.True(Shown("UI_EXIT"));
            Assert.Contains("player: the game quit", p.Run("send Lobby toexit"));
        }
    }

    [Fact]
    public void LanguageButtonReloadsTheLobbyWithItsMarker()
    {
        using (Play p = Play.ToLobby())
        {
            // Marking the starter kit as bought keeps the reloaded lobby from going on to the
            // Shop, as UnboughtStarterPackSendsTheNextLobbyVisitToTheShop shows.
            PlayerPrefs.SetInt("INAPP_STARTERKIT", 1);
            p.Run("send Lobby tooption");
            Assert.Contains("scene Lobby", p.Run("click Button_JP"));
            p.Run("frames 1", "send Lobby tooption");
            // After the reload, the options panel is reopened so its language markers can be read;
            // Japanese is stored as 2.
            Assert.Equal(2, PlayerPrefs.GetInt("Language"));
            Assert.True(Shown("JP_Selected") && !Shown("EN_Selected"));
        }
    }

    [Fact]
    public void ReviewPromptAfterFiftyKillsOpensTheStoreOnceAnswered()
    {
        // Fifty-one kills is over the threshold, so the review prompt is up on arrival.
        using (Play p = LobbyWith(d => d.USER_KILLEDMONSTER = 51, "INAPP_STARTERKIT=1"))
        {
            Assert.True(Shown("UI_REVIEW"));
            p.Run("send Lobby toreview");
            Assert.Equal("market://details?id=com.studio.zombie", Application.LastOpenedURL);
            Assert.False(Shown("UI_REVIEW"));

            // SetLanguage 0 plus a frame gives the lobby another pass; once answered, the prompt
            // stays hidden.
            p.Run("send Lobby SetLanguage 0", "frames 1");
            Assert.False(Shown("UI_REVIEW"));
        }
    }

    [Fact]
    public void ReviewPromptClosedWithXDoesNotComeBack()
    {
        using (Play p = LobbyWith(d => d.USER_KILLEDMONSTER = 51, "INAPP_STARTERKIT=1"))
        {
            p.Run("send Lobby tox_review");
            Assert.False(Shown("UI_REVIEW"));
            // Closing with X opens no URL, unlike toreview.
            Assert.Null(Application.LastOpenedURL);
            p.Run("send Lobby SetLanguage 0", "frames 1");
            Assert.False(Shown("UI_REVIEW"));
        }
    }

    [Fact]
    public void NavigationOpensEachScreenAndBackReturnsToTheLobby()
    {
        using (Play p = Play.ToLobby())
        {
            PlayerPrefs.SetInt("INAPP_STARTERKIT", 1);
            Assert.Contains("scene Weapon", p.Run("send Lobby toweapon"));
            Assert.Contains("scene Lobby", p.Run("key Escape", "frames 1"));
            // The extra frame lets the returned lobby start before its starter pack button is
            // checked.
            p.Run("frames 1");
            Assert.False(Shown("Button_StarterPack"));
            Assert.Contains("scene Mine", p.Run("send Lobby tomine"));
            // Entering the Mine records the first visit as FirstMine_In 1.
            Assert.Equal(1, PlayerPrefs.GetInt("FirstMine_In"));
            Assert.Contains("scene Lobby", p.Run("click Button_Back"));
            Assert.Contains("scene Character", p.Run("frames 1", "send Lobby tochar"));
            Assert.Contains("scene Lobby", p.Run("key Escape", "frames 1"));
            Assert.Contains("scene MapSelect", p.Run("frames 1", "send Lobby togameplay"));
        }
    }

    [Fact]
    public void MineShopButtonStoresThree()
    {
        using (Play p = Play.ToLobby())
        {
            p.Run("send Lobby tomine");
            Assert.Contains("scene Shop", p.Run("click Button_Shop_Mine"));
            Assert.Equal(3, PlayerPrefs.GetInt("SHOPTYPE"));
        }
    }

    [Fact]
    public void UnboughtStarterPackSendsTheNextLobbyVisitToTheShop()
    {
        using (Play p = Play.ToLobby())
        {
            Assert.True(Shown("Button_StarterPack"));
            p.Run("send Lobby tochar");
            // With the starter pack unbought, one frame after returning to the lobby the game goes
            // on to the Shop.
            string log = p.Run("send Character tolobby", "frames 1");
            // Removing carriage returns lets "scene Lobby" followed by a newline match with either
            // line ending.
            Assert.Contains("scene Lobby\n", log.Replace("\r", ""));
            Assert.Contains("scene Shop", log);
            Assert.Equal(5, PlayerPrefs.GetInt("SHOPTYPE"));
            Assert.Equal(0, PlayerPrefs.GetInt("INAPP_STARTERKIT1"));
        }
    }

    [Fact]
    public void LobbyShowsTheSavedSkinHoldingTheEquippedGunAndTheMinedGems()
    {
        // W1_Have[3] with Weapon_Inven[0] = 3 equips weapon 3 of group 1. The prefs pick skin 2
        // and four mined gems.
        using (Play p = LobbyWith(d => { d.W1_Have[3] = true; d.Weapon_Inven[0] = 3; }, "Skin=2 MineGem=4"))
        {
            Assert.True(Shown("Player/Char_2") && !Shown("Player/Char_0"));
            GameObject gun = GameObject.Find("Player/Char_2/Finger/Gun(Clone)");
            // The gun cloned under Char_2's Finger carries exactly one sprite, named after the
            // equipped weapon.
            Assert.Equal(new[] { "W1_3" }, gun.GetComponentsInChildren<UISprite>().Select(s => s.name).ToArray());
            Assert.True(Shown("UI_GETGEM"));
            Assert.Equal("4", Text("Label_MineGem"));
        }
    }

    [Fact]
    public void CharacterBoughtWithGoldIsOwnedThenSelectedAndMarked()
    {
        using (Play p = LobbyWith(d => d.GOLD = 4000, "INAPP_STARTERKIT=1"))
        {
            p.Run("send Lobby tochar", "frames 1");
            Assert.True(Shown("Slot_0/Select") && Shown("Slot_1/Lock"));
            p.Run("click Slot_1");
            Assert.True(Shown("Preview/Char_1") && !Shown("Preview/Char_0"));
            Assert.Equal("3000", Text("Label_Price"));

            p.Run("send Character tobuy");
            // 4000 gold minus the 3000 price leaves 1000 in the stored save.
            Assert.Equal(1000, Saved.GOLD);
            Assert.True(Play.Save.Char_Have[1]);
            Assert.Equal("1000", Text("Label_Gold"));
            Assert.True(Shown("BTN_SELECT") && !Shown("BTN_BUY"));
            // The slot's lock clears only after a delay, hence the half-second wait.
            p.Run("wait 0.5");
            Assert.False(Shown("Slot_1/Lock"));

            p.Run("send Character toselect", "wait 0.5");
            Assert.Equal(1, PlayerPrefs.GetInt("Skin"));
            Assert.True(Shown("Slot_1/Select") && !Shown("Slot_0/Select") && !Shown("BTN_SELECT"));
            Assert.Contains("scene Lobby", p.Run("send Character tolobby"));
            p.Run("frames 1");
            Assert.True(Shown("Player/Char_1"));
        }
    }

    [Fact]
    public void CharacterCostingMoreThanTheGoldIsRefusedWithTheErrorSound()
    {
        using (Play p = LobbyWith(d => d.GOLD = 4000, "INAPP_STARTERKIT=1"))
        {
            // Character 2 costs more than the 4000 gold, so buying it leaves gold and ownership
            // unchanged.
            p.Run("send Lobby tochar", "frames 1", "send Character SelectCharacter 2", "send Character tobuy");
            Assert.Equal(4000, Play.Save.GOLD);
            Assert.False(Play.Save.Char_Have[2]);
            Assert.True(Shown("BTN_BUY"));
            // The last clip played on the Character AudioSource is the error sound.
            Assert.Equal("sfx_error", Play.Get<AudioSource>("Character").played.Last().name);
        }
    }

    [Fact]
    public void WeaponListMarksLockedOwnedAndEquippedWeapons()
    {
        // Weapon_Inven holds one equipped index per group: slot 0 gets W1_3 and slot 2 gets W3_1,
        // while slot 1 keeps W2_0.
        using (Play p = LobbyWith(d => { d.W1_Have[3] = true; d.Weapon_Inven[0] = 3; d.W3_Have[1] = true; d.Weapon_Inven[2] = 1; }))
        {
            p.Run("send Lobby toweapon", "frames 1");
            Assert.True(Shown("W1_3/Select") && !Shown("W1_3/Lock"));
            // W1_0 is owned but unequipped, so it shows neither a select mark nor a lock.
            Assert.True(!Shown("W1_0/Select") && !Shown("W1_0/Lock"));
            Assert.True(Shown("W1_4/Lock") && Shown("W2_0/Select") && Shown("W3_1/Select") && !Shown("W3_0/Select"));
        }
    }

    [Fact]
    public void MineFillsOneGemPerIntervalUpToItsCapAcrossScenesAndPaysOut()
    {
        // Speed level 25 and max level 1 are expected to give a 10 s interval and a cap of 11.
        using (Play p = LobbyWith(d => { d.GEM = 5; d.Mine_Speed_Lv = 25; d.Mine_Max_Lv = 1; }, "INAPP_STARTERKIT=1"))
        {
            p.Run("send Lobby tomine", "frames 1");
            Assert.Equal("0 / 10s", Text("Label_RegenGem"));
            Assert.Equal("Max(11)", Text("Label_MaxGem"));
            p.Run("send Mine tostart", "wait 10.1");
            Assert.Equal("1", Text("Label_GetGem"));
            Assert.Contains("Start_Mine", Play.Get<Animator>("Miner").triggers);

            // The mine keeps filling outside its scene. One gem plus 110 s at one per 10 s would
            // be 12, but the count stops at the cap of 11.
            p.Run("click Button_Back", "wait 110");
            Assert.Equal("11", Text("Label_MineGem"));
            Assert.Equal(11, PlayerPrefs.GetInt("MineGem"));
            // TestMode makes the show command print the gem count as a gui line.
            Assert.Contains("gui: GET GEM : 11", p.Run("set MineManager MineManager.TestMode true", "frames 1", "show"));

            p.Run("send Lobby tomine", "frames 1");
            Assert.Equal(Color.red, Play.Get<UILabel>("Label_GetGem").color);
            p.Run("send Mine GetGem");
            // The payout adds the 11 mined gems to the 5 held, giving 16, and resets MineGem to 0.
            Assert.Equal(16, Saved.GEM);
            Assert.Equal("16", Text("Label_Gem"));
            Assert.Equal(0, PlayerPrefs.GetInt("MineGem"));
            Assert.True(Shown("BTN_START") && !Shown("BTN_GETGEM"));
        }
    }

    [Fact]
    public void AHundredGemsOrMoreAreClearedWithoutPay()
    {
        // With 120 mined gems, GetGem clears the count without adding any to GEM.
        using (Play p = LobbyWith(d => d.GEM = 5, "INAPP_STARTERKIT=1 MineGem=120"))
        {
            p.Run("send Lobby tomine", "send Mine GetGem");
            Assert.Equal(5, Play.Save.GEM);
            Assert.Equal(0, MineManager.Instance.GetGem);
        }
    }

    [Fact]
    public void AxeReachingTheRockSparksAndSounds()
    {
        using (Play p = Play.ToLobby())
        {
            // Enlarging the Axe collider lets it reach the rock within one frame.
            p.Run("send Lobby tomine", "set Axe SphereCollider.radius 0.6", "frames 1");
            Assert.True(Shown("FX_HIT(Clone)"));
            Assert.Equal("sfx_pickaxe", Play.Get<AudioSource>("Axe").played.Single().name);
        }
    }
}
