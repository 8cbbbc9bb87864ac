/*
 * Plays a fresh start through Loading into Tutorial and performs each step with scripted touches,
 * button presses and messages sent to GameManager, checking its step flags after each. Finishing
 * is expected to reach Lobby with 20 gems and set Tutorial to 1, and a later start from the copied
 * prefs file goes straight to Lobby. The second test pauses with Escape, resumes, then exits to
 * Lobby without gems.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The tutorial, played from a first start to the lobby.</summary>
public class TutorialTests
{
    [Fact]
    public void TheSixStepsArePlayedToTheLobbyWithTwentyGems()
    {
        string prefs;
        using (Play p = new Play())
        {
            // FireUI is expected to be absent here, and FirstLabel appears only after a further
            // 4.2 seconds.
            Assert.Contains("scene Tutorial", p.Run("wait 1.2", "wait 3.1"));
            GameManager m = GameManager.Instance;
            Assert.Null(GameObject.Find("FireUI"));
            p.Run("wait 4.2");
            Assert.NotNull(GameObject.Find("FirstLabel"));

            // Touch 1 is held and dragged left then right before lifting, and 30 frames pass
            // before the first flag is checked.
            p.Run("touch 1 300 200", "frames 1", "touch 1 200 200", "frames 3", "touch 1 400 200", "frames 3", "lift 1", "frames 30");
            Assert.True(m.firstTutorialDone);
            Assert.NotNull(GameObject.Find("Second1Label"));

            p.Run("touch 1 300 200", "frames 1", "touch 1 300 320", "frames 2", "lift 1", "frames 30");
            Assert.True(m.second1TutorialDone);

            // A second finger on the right of the screen is swiped down; this step is expected to
            // open gate1.
            p.Run("touch 2 900 300", "frames 1", "touch 2 900 350", "frames 1", "lift 2", "frames 3");
            Assert.True(m.second2TutorialDone);
            Assert.Equal("Open", m.gate1.GetComponent<Animation>().lastPlayed);

            // The touch is held for over three seconds; afterwards no Grenade object should remain
            // and the reload button should be shown.
            p.Run("touch 1 300 200", "frames 1", "touch 1 300 320", "wait 3.3", "lift 1", "wait 1");
            Assert.True(m.third1TutorialDone);
            Assert.Null(GameObject.Find("Grenade"));
            Assert.NotNull(GameObject.Find("Button_Reload"));
            Assert.NotNull(GameObject.Find("Third3Label"));

            // Pressing and releasing Button_Reload finishes the third step, opens gate2 and starts
            // the fourth.
            p.Run("press Button_Reload", "frames 1", "release Button_Reload", "frames 2");
            Assert.True(m.third2TutorialDone);
            Assert.Equal("Open", m.gate2.GetComponent<Animation>().lastPlayed);
            Assert.True(m.fourthTutorialStart);

            // FirstWeapon is sent as a message, then Button_Shoot is held for a second to finish
            // the last step.
            p.Run("send GameManager FirstWeapon", "wait 0.6", "press Button_Shoot", "wait 1", "release Button_Shoot", "frames 1");
            Assert.True(m.fourthTutorialDone);
            Assert.Contains("scene Lobby", p.Run("wait 3"));
            Assert.Equal(20, Play.Save.GEM);
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
            // Flushing before the copy lets the later Play read the finished tutorial.
            PlayerPrefs.Save();
            prefs = Path.GetTempFileName();
            File.Copy(p.PrefsPath, prefs, true);
        }
        using (Play later = new Play(prefs))
        {
            Assert.Contains("scene Lobby", later.Run("wait 1.2", "wait 3.1"));
        }
    }

    [Fact]
    public void EscapePausesTheTutorialAndExitSkipsItWithoutGems()
    {
        using (Play p = new Play())
        {
            p.Run("wait 1.2", "wait 3.1", "wait 4.2", "key Escape", "frames 1");
            Assert.NotNull(GameObject.Find("TutorialPanel"));
            // Escape is expected to show TutorialPanel and stop time; ResumeTutorial hides it and
            // restores a timeScale of 1.
            Assert.Equal(0f, Time.timeScale);
            p.Run("send GameManager ResumeTutorial");
            Assert.Null(GameObject.Find("TutorialPanel"));
            Assert.Equal(1f, Time.timeScale);

            p.Run("key Escape", "frames 1");
            // Exiting still sets Tutorial to 1 but, unlike finishing, awards no gems.
            Assert.Contains("scene Lobby", p.Run("send GameManager ExitTutorial"));
            Assert.Equal(0, Play.Save.GEM);
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        }
    }
}
