/*
 * Drives the game through the Play harness with scripted commands such as frames, wait, gui and
 * set, then checks the scene log, PlayerPrefs values and the save object read through Play.Save
 * and Play.Saved. A fresh start is expected to create an encrypted save and fade into Loading,
 * which then opens Tutorial or Lobby depending on the Tutorial pref. Two tests carry state across
 * starts by copying the prefs file at PrefsPath into a temp file and passing it to a second Play.
 * The last test exercises PlayerPrefsPro2 directly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Main, the loading scene and the save (PlayerPrefsPro2).</summary>
public class StartTests
{
    [Fact]
    public void FirstStartCreatesTheEncryptedSaveAndFadesToLoading()
    {
        // The previous LANG is kept so the finally block restores it even when an assertion fails;
        // under this Korean locale the new save is expected to store Language 1.
        string lang = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
        try
        {
            using (Play p = new Play())
            {
                string log = p.Run("frames 2");
                Assert.Contains("Data Create", log);
                // The default name is the first six characters of the device identifier followed
                // by "Player".
                Assert.Equal(SystemInfo.deviceUniqueIdentifier.Substring(0, 6) + "Player", Play.Save.playerName);
                Assert.Equal(1, PlayerPrefs.GetInt("Language"));
                Assert.True(Play.Save.Char_Have[0]);
                Assert.Equal(new[] { 1, 0, 0, 0, 0, 1, 1, 0, 0 }, Play.Save.StageClear);
                Assert.True(PlayerPrefsPro2.HasKey("gameData"));
                // Reading the raw prefs file shows that neither the player name nor the field
                // names appear as plain text, which is how the test sees the save is encrypted.
                string file = File.ReadAllText(p.PrefsPath);
                Assert.DoesNotContain("Player", file);
                Assert.DoesNotContain("StageClear", file);

                // Two frames have already run, so 1.2 more seconds is expected to reach the
                // Loading scene.
                Assert.Contains("scene Loading", p.Run("wait 1.2"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }

    [Fact]
    public void LoadingFillsItsBarAppliesTheMusicSettingAndOpensTheTutorialFirst()
    {
        using (Play p = new Play())
        {
            // GameBGM is set before the waits; the test expects Loading to turn it into bgmoff 1
            // and a muted BGM source.
            PlayerPrefs.SetInt("GameBGM", 1);
            p.Run("wait 1.2", "wait 1.5");
            Assert.Equal("Loading", Engine.ActiveScene);
            // After 2.7 seconds the bar is only partly filled, so a range is checked rather than
            // an exact value.
            Assert.InRange(Play.Get<UISlider>("Bar").value, 0.4f, 0.7f);
            Assert.Equal(1, PlayerPrefs.GetInt("bgmoff"));
            Assert.True(bgm.instance.BGM.mute);
            Assert.Equal(1, PlayerPrefs.GetInt("INAPP_STARTERKIT1"));

            Assert.Contains("scene Tutorial", p.Run("wait 1.6"));
            // These objects are expected to survive the change to Tutorial.
            foreach (string kept in new[] { "DataManagers", "bgm", "MineManager", "DataBaseScript" })
                Assert.NotNull(GameObject.Find(kept));
        }
    }

    [Fact]
    public void LoadingOpensTheLobbyOnceTheTutorialIsDone()
    {
        using (Play p = new Play())
        {
            // With Tutorial set to 1, Loading is expected to open Lobby instead.
            PlayerPrefs.SetInt("Tutorial", 1);
            Assert.Contains("scene Lobby", p.Run("wait 1.2", "wait 3.1"));
        }
    }

    [Fact]
    public void SecondStartLoadsTheSaveAndPatchesALockedStageAndALostCharacter()
    {
        string prefs;
        using (Play first = new Play())
        {
            first.Run("frames 2");
            // Clearing the first stage and the first character before saving sets up the patch
            // check: the second start should restore both while keeping the changed GOLD of 1234.
            Play.Save.StageClear[0] = 0;
            Play.Save.Char_Have[0] = false;
            Play.Save.GOLD = 1234;
            Singleton<DataManagers>.Instance.SaveData();
            // Flushing before the copy puts the new save into the file on disk.
            PlayerPrefs.Save();
            prefs = Path.GetTempFileName();
            File.Copy(first.PrefsPath, prefs, true);
        }
        // A Play given a prefs path starts from that file, so the save already exists and Data
        // Load is logged instead of Data Create.
        using (Play second = new Play(prefs))
        {
            string log = second.Run("frames 2");
            Assert.Contains("Data Load", log);
            Assert.DoesNotContain("Data Create", log);
            DataManagers.GameData saved = Play.Saved;
            Assert.Equal(1234, saved.GOLD);
            Assert.Equal(1, saved.StageClear[0]);
            Assert.True(saved.Char_Have[0]);
        }
    }

    [Fact]
    public void TestModeButtonsSaveLoadDeleteAndMoveOn()
    {
        using (Play p = new Play())
        {
            // TestMode is switched on through the set command, and one more frame lets the test
            // buttons show up in the GUI.
            p.Run("frames 2", "set DataManagers DataManagers.TestMode true", "frames 1");
            Assert.Contains("gui: SaveData", p.Run("show"));

            // Changing GEM between SaveData and LoadData shows that LoadData reads the stored 77
            // back.
            Play.Save.GEM = 77;
            p.Run("gui SaveData", "frames 1");
            Play.Save.GEM = 0;
            p.Run("gui LoadData", "frames 1");
            Assert.Equal(77, Play.Save.GEM);

            p.Run("gui Delete", "frames 1");
            Assert.False(PlayerPrefsPro2.HasKey("gameData"));
            // With the save deleted, loading is expected to log NotFound.
            Assert.Contains("NotFound", p.Run("gui LoadData", "frames 1"));

            Assert.Contains("scene Loading", p.Run("gui NextScene", "frames 1"));
        }
    }

    class Sample
    {
        public int number;
        public string[] words;
    }

    [Fact]
    public void PlayerPrefsPro2KeepsClassesUnderHashedKeys()
    {
        using (Play p = new Play())
        {
            PlayerPrefsPro2.Init("test");
            PlayerPrefsPro2.SetClass("sample", new Sample { number = 5, words = new[] { "a", "b" } });
            Assert.True(PlayerPrefsPro2.HasKey("sample"));
            // The class is not found under its plain name in PlayerPrefs, showing it is kept under
            // a different, hashed key.
            Assert.False(PlayerPrefs.HasKey("sample"));
            Sample back = PlayerPrefsPro2.GetClass<Sample>("sample");
            Assert.Equal(5, back.number);
            Assert.Equal(new[] { "a", "b" }, back.words);

            PlayerPrefsPro2.DeleteKey("sample");
            Assert.False(PlayerPrefsPro2.HasKey("sample"));

            PlayerPrefsPro2.SetClass("other", new Sample());
            PlayerPrefs.SetInt("plain", 1);
            // DeleteAll is expected to remove both class entries and ordinary PlayerPrefs keys.
            PlayerPrefsPro2.DeleteAll();
            Assert.False(PlayerPrefsPro2.HasKey("other"));
            Assert.False(PlayerPrefs.HasKey("plain"));
        }
    }
}
