/*
 * Tests the map select screen through the Play harness: opening a map's detail panel, stepping
 * difficulty, lock rules and their reason texts, and the list's stars and equipped guns. It also
 * covers the start through Loading_togame into Game, and the double-gold and free-gold video
 * offers. ToMapSelect edits and saves the data from the lobby, then loads MapSelect directly. The
 * "video" command sets how the next video ends before the button that plays it is clicked.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The map select: the detail panel, difficulty, lock rules, the start and free gold.</summary>
public class MapSelectTests
{
    /// <summary>From the lobby into MapSelect, its Start run, on a save changed (and saved) first.</summary>
    static Play ToMapSelect(Action<DataManagers.GameData> save = null)
    {
        // The save is edited after the lobby is reached and written before MapSelect loads, so the
        // scene's Start reads the changed data. With a null change it is saved unchanged.
        Play p = Play.ToLobby();
        save?.Invoke(Play.Save);
        Singleton<DataManagers>.Instance.SaveData();
        Engine.LoadScene("MapSelect");
        // One frame lets MapSelect's Start run before any click.
        p.Run("frames 1");
        return p;
    }


    static string SpriteOf(string name) { return Play.Get<UISprite>(name).spriteName; }

    [Fact]
    public void ChoosingAMapShowsItsPanelAndEscapeClosesItThenGoesToTheLobby()
    {
        // Clearing map 3 through normal makes its panel open on Hard.
        using (Play p = ToMapSelect(d => { d.StageClear[3] = 1; d.normal[3] = true; }))
        {
            Assert.False(Shown("UI_SELECTED"));
            p.Run("click Map_3");
            Assert.Equal("Warehouse", Text("Label_StageName"));
            // Map images are numbered one higher than the map index, so Map_3 shows map_4.
            Assert.Equal("map_4", SpriteOf("MapImage"));
            Assert.Equal(new[] { "m9", "m10", "m11", "m12", "m13" }, new[] { 1, 2, 3, 4, 5 }.Select(i => SpriteOf("Item" + i)));
            Assert.Equal("Hard", Text("Label_Difficulty"));
            Assert.False(Shown("Label_Infinity") || Shown("Label_Defence"));

            // Map 5, the infinity map, shows only three loot items and no difficulty.
            p.Run("click Map_5");
            Assert.Equal("map_6", SpriteOf("MapImage"));
            Assert.True(Shown("Item3") && !Shown("Item4") && !Shown("Item5"));
            Assert.True(Shown("Label_Infinity") && !Shown("Difficulty"));

            // Map 6, the defence map, hides the loot and shows the difficulty.
            p.Run("click Map_6");
            Assert.False(Shown("Loot"));
            Assert.True(Shown("Label_Defence") && Shown("Difficulty"));

            p.Run("click Button_X");
            Assert.False(Shown("UI_SELECTED"));
            // Escape first closes an open panel; only a second Escape leaves for the lobby.
            p.Run("click Map_0", "key Escape", "frames 1");
            Assert.False(Shown("UI_SELECTED"));
            Assert.Contains("scene Lobby", p.Run("key Escape", "frames 1"));
        }
    }

    [Fact]
    public void TolobbySavesTheGameDataAndLeaves()
    {
        using (Play p = ToMapSelect())
        {
            // The gold is changed only in memory, so finding 4321 in Saved shows that leaving
            // wrote it.
            Play.Save.GOLD = 4321;
            Assert.Contains("scene Lobby", p.Run("click Button_Lobby"));
            Assert.Equal(4321, Saved.GOLD);
        }
    }

    [Fact]
    public void DifficultyArrowsStopAtTheEndsAndMapSixCountsLevels()
    {
        using (Play p = ToMapSelect())
        {
            p.Run("click Map_0");
            Assert.Equal("Easy", Text("Label_Difficulty"));
            Assert.False(Shown("Button_Minus"));
            // Difficulty runs from Easy through Normal and Hard to Extreme, and each arrow is
            // hidden at its end.
            p.Run("click Button_Plus", "click Button_Plus");
            Assert.Equal("Hard", Text("Label_Difficulty"));
            p.Run("click Button_Plus");
            Assert.Equal("Extreme", Text("Label_Difficulty"));
            Assert.False(Shown("Button_Plus"));
            Assert.Contains("no active object Button_Plus", p.Run("click Button_Plus"));
            // Sending the message directly past the end still leaves the difficulty at 3.
            p.Run("send SelectMap Rightbtn_Dif");
            Assert.Equal(3, SelectMap_Script.Difficulty);

            // Map 6 counts Level 1 to Level 5, stored as difficulties 1 to 5.
            p.Run("click Map_6");
            Assert.Equal("Level 1", Text("Label_Difficulty"));
            p.Run("click Button_Plus", "click Button_Plus", "click Button_Plus");
            Assert.Equal("Level 4", Text("Label_Difficulty"));
            Assert.True(Shown("Button_Plus"));
            p.Run("click Button_Plus");
            Assert.Equal("Level 5", Text("Label_Difficulty"));
            Assert.False(Shown("Button_Plus"));
            p.Run("send SelectMap Rightbtn_Dif", "send SelectMap Rightbtn_Dif");
            Assert.Equal(5, SelectMap_Script.Difficulty);
            Assert.Equal("Level 5", Text("Label_Difficulty"));
            p.Run("click Button_Minus", "click Button_Minus");
            Assert.Equal("Level 4", Text("Label_Difficulty"));
        }
    }

    [Fact]
    public void LockedMapAndLockedDifficultyShowTheLockWithItsReason()
    {
        // Map 5 is left uncleared and still opens, while Map_1 is locked behind Hospital.
        using (Play p = ToMapSelect(d => d.StageClear[5] = 0))
        {
            p.Run("click Map_5");
            Assert.True(Shown("Button_Go") && !Shown("Button_Lock"));
            p.Run("click Map_1");
            Assert.True(Shown("Button_Lock") && !Shown("Button_Go"));
            Assert.Equal("You need to clear 'Hospital'", Text("Label_NeedKill"));

            p.Run("click Map_0");
            Assert.True(Shown("Button_Go") && !Shown("Button_Lock"));
            p.Run("click Button_Plus");
            Assert.Equal("You need to clear 'Easy Mode'", Text("Label_NeedKill"));
            Assert.False(Shown("Button_Go"));
            // Clearing easy in memory and running a frame is enough for the panel to unlock
            // Normal.
            Play.Save.easy[0] = true;
            p.Run("frames 1");
            Assert.True(Shown("Button_Go") && !Shown("Button_Lock"));
        }
    }

    [Fact]
    public void DefenceMapNeedsFactoryHardAndItsFifthLevelTheSavedFlag()
    {
        using (Play p = ToMapSelect())
        {
            // The defence map needs Factory on Hard, stored as hard[7].
            p.Run("click Map_6");
            Assert.Equal("You need to clear 'Factory' Hard Level", Text("Label_NeedKill"));
            Play.Save.hard[7] = true;
            p.Run("frames 1");
            Assert.True(Shown("Button_Go"));
            p.Run("click Button_Plus");
            Assert.Equal("You need to clear 'Level 1'", Text("Label_NeedKill"));

            // Levels 2 to 4 follow the map's own easy, normal and hard flags, while level 5 needs
            // the DefenceModeLevel5 pref.
            Play.Save.easy[6] = Play.Save.normal[6] = Play.Save.hard[6] = true;
            p.Run("click Button_Plus", "click Button_Plus", "click Button_Plus");
            Assert.Equal("You need to clear 'Level 4'", Text("Label_NeedKill"));
            PlayerPrefs.SetInt("DefenceModeLevel5", 1);
            p.Run("frames 1");
            Assert.True(Shown("Button_Go") && !Shown("Button_Lock"));
        }
    }

    [Fact]
    public void TheListShowsLocksStarsAndTheEquippedWeapons()
    {
        // Clearing easy and normal on map 2 gives it two stars; weapon 1 of group 1 is equipped at
        // level 3 and group 3's first weapon is at level 2.
        using (Play p = ToMapSelect(d =>
        {
            d.StageClear[2] = 1;
            d.easy[2] = d.normal[2] = true;
            d.Weapon_Inven[0] = 1;
            d.W1_Lv[1] = 3;
            d.W3_Lv[0] = 2;
        }))
        {
            string show = p.Run("show");
            Assert.Contains("Maps/Map_1/Lock: sprite lock", show);
            Assert.DoesNotContain("Map_2/Lock", show);
            Assert.Contains("Map_2/Stars/Star2", show);
            Assert.DoesNotContain("Map_2/Stars/Star3", show);
            Assert.DoesNotContain("Map_0/Stars", show);
            Assert.DoesNotContain("Map_5/Stars", show);

            // Gun1 shows the equipped W1_1, and its level, DPS and grade star count come from that
            // weapon.
            Assert.Contains("Gun1/Sprite_Gun: sprite W1_1", show);
            Assert.Contains("Gun1/Label_Lv: label \"Level    3\"", show);
            Assert.Contains("Gun1/Label_DPS: label \"DPS   189\"", show);
            Assert.Contains("Gun1/Grade/Star3", show);
            Assert.DoesNotContain("Gun1/Grade/Star4", show);
            Assert.Contains("Gun3/Label_DPS: label \"DPS   42\"", show);
            Assert.Contains("Gun4/Sprite_Gun: sprite W4_0", show);
        }
    }

    [Fact]
    public void StartSavesTheChoiceAndOpensTheLoadingSceneThenTheGame()
    {
        using (Play p = Play.ToLobby())
        {
            // PLAYCOUNT 1 is raised to 2 by the start, as the log shows.
            PlayerPrefs.SetInt("PLAYCOUNT", 1);
            Engine.LoadScene("MapSelect");
            // One Plus on Map_0 chooses Normal, stored as Difficulty 1.
            p.Run("frames 1", "click Map_0", "click Button_Plus");
            string log = p.Run("send SelectMap tostart");
            Assert.Contains("PlayCount - 2", log);
            Assert.Contains("scene Loading_togame", log);
            Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));
            Assert.Equal(2, PlayerPrefs.GetInt("PLAYCOUNT"));
            Assert.Equal(0, PlayerPrefs.GetInt("S_STAGE"));
            // The loading scene moves on to Game after about three seconds.
            Assert.Contains("scene Game", p.Run("wait 3.1"));
        }
    }

    [Fact]
    public void FirstRunOffersDoubleGoldWhoseVideoStartsTheMapAndDoublesThatRunsGold()
    {
        using (Play p = ToMapSelect())
        {
            p.Run("click Map_0");
            // A first run offers double gold, so the start stays on MapSelect.
            Assert.Contains("log: READY", p.Run("click Button_Go"));
            Assert.Equal("MapSelect", Engine.ActiveScene);
            Assert.True(Shown("UI_DOUBLEGOLD"));

            // The video needs 28 frames; the next frame opens the loading scene.
            p.Run("click Button_DoubleGold", "frames 28");
            Assert.Equal("MapSelect", Engine.ActiveScene);
            Assert.Contains("scene Loading_togame", p.Run("frames 1"));

            // The loading screen into the stage keeps the mark; the run's result doubles its gold once.
            p.Run("wait 3.2", "wait 4.2", "press Button_Shoot", "wait 1", "release Button_Shoot");
            Assert.Equal("10", Text("CoinLabel"));
            // Lowering health lets the run end during the wait, and its result shows the 10
            // collected gold doubled to 20.
            GameManager.Instance.playerHealth.currentHealth = 5;
            p.Run("wait 10");
            Assert.Equal("20", Text("GoldCount"));
            Assert.True(Shown("DoubleGold") && !Shown("ADButton"));
            p.Run("send GameManager GameOverQuit");
            // Quitting saves the doubled gold and clears the DOUBLEGOLDBYAD mark.
            Assert.Equal(20, Saved.GOLD);
            Assert.Equal(0, PlayerPrefs.GetInt("DOUBLEGOLDBYAD"));
        }
    }

    [Fact]
    public void ExtremeStartsWithoutTheOfferAndTheEleventhRunOffersItAgain()
    {
        // With hard cleared, Map_0 opens on Extreme, which loads at once without the offer.
        using (Play p = ToMapSelect(d => d.hard[0] = true))
        {
            p.Run("click Map_0");
            Assert.Equal("Extreme", Text("Label_Difficulty"));
            string log = p.Run("click Button_Go");
            Assert.Contains("NOT READY", log);
            Assert.Contains("scene Loading_togame", log);
        }
        using (Play p = Play.ToLobby())
        {
            // PLAYCOUNT 10 makes this the eleventh run, which offers double gold again.
            PlayerPrefs.SetInt("PLAYCOUNT", 10);
            Engine.LoadScene("MapSelect");
            p.Run("frames 1", "click Map_0");
            Assert.Contains("PlayCount - 11", p.Run("click Button_Go"));
            Assert.True(Shown("UI_DOUBLEGOLD"));
            Assert.Contains("scene Loading_togame", p.Run("click Button_NoThanks"));
        }
    }

    [Fact]
    public void FreeGoldButtonAppearsAfterTwoSecondsAndItsVideoPaysGold()
    {
        using (Play p = ToMapSelect(d => d.GOLD = 50))
        {
            // The FreeGold button appears between 1.5 s and 2.1 s after the scene starts.
            p.Run("wait 1.5");
            Assert.False(Shown("FreeGold"));
            p.Run("wait 0.6");
            Assert.True(Shown("FreeGold"));

            // A finished video adds 300 to the 50 gold, giving 350 in memory, in storage and on
            // the label.
            p.Run("click FreeGold", "frames 29");
            Assert.Equal(350, Play.Save.GOLD);
            Assert.Equal(350, Saved.GOLD);
            Assert.Equal("350", Text("Label_Gold"));
            Assert.Equal("+300", Text("Label"));
            Assert.False(Shown("FreeGold"));
            // The button hides after payment and comes back about two seconds later.
            p.Run("wait 2.1");
            Assert.True(Shown("FreeGold"));
        }
    }

    [Fact]
    public void SkippedOrFailedVideosGrantNothing()
    {
        using (Play p = ToMapSelect(d => d.GOLD = 50))
        {
            p.Run("wait 2.1");
            // A skipped or failed video leaves gold at 50 and the button shown.
            Assert.Contains("skipped", p.Run("video Skipped", "click FreeGold", "frames 29"));
            Assert.Contains("error: The ad failed", p.Run("video Failed", "click FreeGold", "frames 29"));
            Assert.Equal(50, Play.Save.GOLD);
            Assert.Equal("50", Text("Label_Gold"));
            Assert.True(Shown("FreeGold"));
        }
    }
}
