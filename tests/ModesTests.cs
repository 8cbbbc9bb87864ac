/*
 * Runs the Game scene's infinity, extreme and defence modes and its bullet ad through
 * GameTests.ToGame, taking the stage first and the difficulty second. To reach a threshold
 * quickly, a test sets Manager.killCount one or two below it and then kills a monster; sending
 * StartTimer with 1 cuts the defence countdown short. Labels are read through Play.Text, in-memory
 * state through Manager, and what reached the prefs file through Play.Saved. Monsters and Bosses
 * search the scene again on every call, so each result reflects the spawns and deaths up to the
 * last frame run.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using static GameTests;

/// <summary>The Game scene's other modes (infinity, extreme, defence) and its in-game ads.</summary>
public class ModesTests
{
    static Monster[] Monsters() { return Object.FindObjectsOfType<Monster>(); }

    /// <summary>
    /// A boss is any monster of type BOSS or BOSS_RANGE.
    /// </summary>
    static Monster[] Bosses() { return Monsters().Where(m => m.monsterType == MonsterTYPE.BOSS || m.monsterType == MonsterTYPE.BOSS_RANGE).ToArray(); }

    // ---------------------------------------------------------------- infinity (stage 5)

    [Fact]
    public void InfinityCountsKillsAndEachTwentyRaisesTheLevelAndTheHealthOfWhatComesNext()
    {
        // Stage 5 is infinity, here chosen at difficulty 2.
        using (Play p = ToGame(5, 2))
        {
            Only("Zombie_Melee1", "Zombie_Range2");
            p.Run("wait 4.2");
            Assert.Equal("0", Text("ScoreLabel"));
            // Infinity plays at the first tier whatever difficulty was chosen.
            Assert.Equal(100, Play.Get<Monster>("Zombie_Range2").currentHealth);
            // One below twenty; holding shoot for 50 frames kills one zombie and reaches the
            // threshold.
            Manager.killCount = 19;
            p.Run("press Button_Shoot", "frames 50", "release Button_Shoot", "frames 2");
            Assert.Equal("20", Text("ScoreLabel"));
            // Infinity raises the level and shows the twenty-kill banner, but it raises no boss
            // alert.
            Assert.Equal(1, Manager.bossLevelForExtremeMode);
            Assert.True(Manager.kill20Zombies.activeSelf);
            Assert.False(Manager.bossAlertLabel.activeSelf);

            // After 2.1 s the banner is gone while the level stays at 1.
            p.Run("wait 2.1");
            Assert.Equal(1, Manager.bossLevelForExtremeMode);
            Assert.False(Manager.kill20Zombies.activeSelf);

            // What comes after the rise has 100 more health per level, zombie or boss.
            Monster late = Object.Instantiate(Play.Get<Monster>("Zombie_Range2").gameObject).GetComponent<Monster>();
            Monster boss = Object.Instantiate(Object.FindObjectOfType<BossSpawner>().boss1[0]).GetComponent<Monster>();
            p.Run("frames 1");
            Assert.Equal(200, late.currentHealth);
            Assert.Equal(600, boss.currentHealth);
        }
    }

    // ---------------------------------------------------------------- extreme (difficulty 3)

    [Fact]
    public void ExtremeHasNoTargetAndEachTwentyKillsBringAStrongerBossWhoseKillOnlyEndsBossMode()
    {
        using (Play p = ToGame(0, 3))
        {
            Only("Zombie_Melee1", "Zombie_Melee2");
            p.Run("wait 4.2");
            // Extreme sets no kill target, only the survive message.
            Assert.Equal("Kill Zombies And Survive!", Text("MissionLabel"));
            Assert.Equal("0", Text("ScoreLabel"));
            Manager.killCount = 19;
            Kill("Zombie_Melee1");
            p.Run("frames 2");
            Assert.True(Manager.bossAlertLabel.activeSelf);
            Assert.True(Manager.kill20Zombies.activeSelf);
            // The twentieth kill brings exactly one boss, with 21 attack, 1100 health and a 120
            // gold reward.
            Monster boss = Bosses().Single();
            Assert.Equal((21, 1100, 120), (boss.attackDamage, boss.currentHealth, boss.gold));

            Kill(boss);
            p.Run("frames 2");
            // Killing the boss leaves the run going and saves no clear for stage 0.
            Assert.Equal(GAME_STATE.PLAY, Manager.state);
            Assert.False(Manager.bossModeOn);
            Assert.False(Saved.easy[0]);
            // 3.1 s later the kill banner shows, the alert is off and the boss object is gone.
            p.Run("wait 3.1");
            Assert.True(Manager.killBoss.activeSelf);
            Assert.False(Manager.bossAlertLabel.activeSelf);
            Assert.Empty(Bosses());

            Manager.killCount = 39;
            Kill("Zombie_Melee2");
            p.Run("frames 2");
            boss = Bosses().Single();
            // The boss at forty kills is stronger by 1 attack, 600 health and 20 gold.
            Assert.Equal((22, 1700, 140), (boss.attackDamage, boss.currentHealth, boss.gold));
        }
    }

    // ---------------------------------------------------------------- defence (stage 6)

    [Fact]
    public void DefenceCountsDownAndWhenTimeRunsOutClearsTheRunAndOffersTheMiniGunUntilClosed()
    {
        using (Play p = ToGame(6, 0))
        {
            Only();
            p.Run("wait 4.2");
            // After the 4.2 s wait, 3:56 of the four minutes remain, and the beacon starts at 300.
            Assert.Equal("3:56", Text("ScoreLabel"));
            Assert.Equal("300", Text("BeaconHealth"));

            // The rest of the four minutes, shortened by the game's own timer.
            p.Run("send GameManager StartTimer 1", "wait 1.1");
            // Once the timer reaches zero the run is cleared and the clear is saved in easy slot
            // 6.
            Assert.Equal("0:00", Text("ScoreLabel"));
            Assert.Equal(GAME_STATE.MISSIONCLEAR, Manager.state);
            Assert.True(Saved.easy[6]);
            p.Run("wait 4.1");
            Assert.Equal("5000", Text("RewardGold"));
            // About four seconds after the clear, the reward and the mini-gun offer appear.
            Assert.NotNull(GameObject.Find("MiniGunPanel"));

            p.Run("send GameManager CloseMiniGunUI");
            Assert.Null(GameObject.Find("MiniGunPanel"));
            // Closing the offer saves the mini-gun, slot 10 of W1_Have, as owned.
            Assert.True(Saved.W1_Have[10]);

            // A second clear in the same session shows the result panel without a mini-gun offer,
            // since the gun is already owned.
            p.Run("send GameManager Restart", "wait 4.2", "send GameManager StartTimer 1", "wait 5.2");
            Assert.NotNull(GameObject.Find("ResultPanel"));
            Assert.Null(GameObject.Find("MiniGunPanel"));
        }
    }

    /// <summary>
    /// Each row gives the level, its gold reward and the label after 4.2 s, which is the level's
    /// full time less four seconds.
    /// </summary>
    [Theory]
    [InlineData(1, 7500, "4:06")]
    [InlineData(2, 9000, "7:56")]
    [InlineData(3, 10500, "5:56")]
    public void EachDefenceLevelHasItsTimeRewardAndSavedClear(int level, int reward, string time)
    {
        using (Play p = ToGame(6, level))
        {
            Only();
            p.Run("wait 4.2");
            Assert.Equal(time, Text("ScoreLabel"));
            p.Run("send GameManager StartTimer 1", "wait 5.2");
            Assert.Equal(reward.ToString(), Text("RewardGold"));
            DataManagers.GameData saved = Saved;
            // Level 1 saves its clear in the normal slot and level 2 in the hard slot; level 3
            // saves in neither and sets the DefenceModeLevel5 pref instead.
            Assert.Equal(new[] { false, level == 1, level == 2 }, new[] { saved.easy[6], saved.normal[6], saved.hard[6] });
            Assert.Equal(level == 3 ? 1 : 0, PlayerPrefs.GetInt("DefenceModeLevel5"));
            Assert.Null(GameObject.Find("MiniGunPanel"));
        }
    }

    [Fact]
    public void NPCsTurnToAZombieAndShootItUntilTheyDie()
    {
        using (Play p = ToGame(6, 0))
        {
            Only("Zombie_Range2");
            Monster zombie = Play.Get<Monster>("Zombie_Range2");
            // After 31 frames every NPC faces the zombie horizontally to within a dot product of
            // 0.999, and their shots have taken it from 100 to 60.
            p.Run("frames 31");
            foreach (NPC npc in Object.FindObjectsOfType<NPC>())
            {
                Vector3 to = zombie.transform.position - npc.transform.position;
                to.y = 0;
                Assert.True(Vector3.Dot(npc.transform.forward, to.normalized) > 0.999f, npc.name + " looks away");
            }
            Assert.Equal(60, zombie.currentHealth);
            p.Run("wait 1.1");
            Assert.Equal(1, Manager.killCount);
        }
        using (Play p = ToGame(6, 0))
        {
            // Dying NPCs neither turn nor fire during their two seconds of death.
            Only("Zombie_Range2");
            p.Run("frames 1");
            // Each NPC is dealt damage equal to its full health, so they are all dying before they
            // can act.
            foreach (NPC npc in Object.FindObjectsOfType<NPC>()) npc.TakeDamage(npc.NPCHealth);
            p.Run("wait 1.5");
            // 1.5 s later the zombie still has its full 100, so dying NPCs did not shoot.
            Assert.Equal(100, Play.Get<Monster>("Zombie_Range2").currentHealth);
        }
    }

    static void HoldNPCFire()
    {
        // With no bullets the NPCs cannot kill the zombie under test while its targeting is
        // watched.
        foreach (NPC npc in Object.FindObjectsOfType<NPC>()) npc.gun.bulletCount = 0;
    }

    [Fact]
    public void ZombiesGoForTheNPCsInTurnThenTheBeaconOrForThePlayer()
    {
        using (Play p = ToGame(6, 0, 0))
        {
            p.Run("frames 3");
            // Right after the start the zombies target only NPC1 and the player.
            Assert.Equal(new[] { "NPC1", "Player" }, Monsters().Select(m => m.target.name).Distinct().OrderBy(n => n));
            Monster zombie = Monsters().First(m => m.monsterType == MonsterTYPE.MELLE && m.target.name == "NPC1");
            Only(zombie.name);
            HoldNPCFire();
            NPC npc1 = Play.Get<NPC>("NPC1"), npc2 = Play.Get<NPC>("NPC2");
            // Five health each makes the NPCs die within the waits below.
            npc1.NPCHealth = npc2.NPCHealth = 5;

            p.Run("wait 9.5");
            // Unity's == null is true for destroyed objects, so this checks that NPC1 has been
            // removed.
            Assert.True(npc1 == null);
            Assert.Equal("NPC2", zombie.target.name);
            p.Run("wait 6");
            Assert.True(npc2 == null);
            Assert.Equal("Beacon", zombie.target.name);
            // With both NPCs gone the zombie goes for the beacon and damages it, while the player
            // stays at full health.
            Assert.True(int.Parse(Text("BeaconHealth")) < 300);
            Assert.Equal(100f, Manager.playerHealth.currentHealth);
        }
    }

    [Fact]
    public void AnNPCHitByZombieBulletsTakesTheirDamageAndDiesOnce()
    {
        using (Play p = ToGame(6, 0, 0))
        {
            p.Run("frames 3");
            Monster ranger = Monsters().First(m => m.monsterType == MonsterTYPE.RANGE && m.target.name == "NPC1");
            Only(ranger.name);
            HoldNPCFire();
            NPC npc = Play.Get<NPC>("NPC1");
            npc.NPCHealth = 12;
            Animator anim = npc.GetComponent<Animator>();
            // Frames are stepped one at a time until the NPC's health drops to zero or below, up
            // to 600 frames, so the first lethal hit is caught.
            for (int i = 0; i < 600 && npc.NPCHealth > 0; i++) p.Run("frames 1");
            // The lethal hit leaves the NPC at -3 and fires the death trigger exactly once.
            Assert.Equal(-3, npc.NPCHealth);
            Assert.Single(anim.triggers, "death");
            p.Run("wait 1.5");
            // Later hits still lower its health, but no second death trigger fires.
            Assert.True(npc.NPCHealth < -3);
            Assert.Single(anim.triggers, "death");
            p.Run("wait 0.6");
            // About two seconds after its death the object is removed, and NPC2 was never hit.
            Assert.True(npc == null);
            Assert.Equal(100, Play.Get<NPC>("NPC2").NPCHealth);
        }
    }

    [Fact]
    public void TheDefenceBossComesOnceAfterTwentyKillsAndGoesForTheBeacon()
    {
        using (Play p = ToGame(6, 0))
        {
            Only("Zombie_Melee1", "Zombie_Melee2");
            HoldNPCFire();
            p.Run("frames 2");
            // Two kills are needed from 18: nineteen brings no boss, and twenty brings one.
            Manager.killCount = 18;
            Kill("Zombie_Melee1");
            p.Run("frames 2");
            Assert.Empty(Bosses());
            Kill("Zombie_Melee2");
            p.Run("frames 2");
            Monster boss = Bosses().Single();
            Assert.StartsWith("Boss1_", boss.name);
            p.Run("frames 2");
            // Two frames after it appears, the boss is targeting the beacon.
            Assert.Equal("Beacon", boss.target.name);

            Manager.killCount = 39;
            Kill(boss);
            p.Run("frames 2");
            // Killing the boss at forty kills does not clear the mission, and the boss count is
            // 40.
            Assert.NotEqual(GAME_STATE.MISSIONCLEAR, Manager.state);
            Assert.Equal(40, Manager.defenceModeBossCount);
            // The single boss still in the scene is the dying one, and 3.1 s later it is gone with
            // no new one in its place.
            Assert.Single(Bosses());
            p.Run("wait 3.1");
            Assert.Empty(Bosses());
        }
    }

    // ---------------------------------------------------------------- in-game ads

    static Gun EmptyGun(Play p)
    {
        // The wait covers the game's 4.2 s start; magazine and reserve are both emptied, and one
        // frame lets the game notice.
        p.Run("wait 4.2");
        Gun gun = Manager.gunHandler.GetCurrentWeapon();
        gun.bulletCount = 0;
        gun.allBulletCount = 0;
        p.Run("frames 1");
        return gun;
    }

    [Fact]
    public void AnEmptyGunOffersTheBulletAdWhoseFinishedVideoRefillsThreeMagazinesOnce()
    {
        using (Play p = ToGame(0, 0))
        {
            Only();
            Gun gun = EmptyGun(p);
            Assert.True(Manager.adBulletButton.activeSelf);

            // Showing the ad pauses time and hides its button.
            p.Run("send GameManager ShowADByBulletButton");
            Assert.Equal(0f, Time.timeScale);
            Assert.False(Manager.adBulletButton.activeSelf);
            p.Run("frames 20");
            // After 20 frames the video has not finished, and the ammo is still 0/0.
            Assert.Equal("0/0", Text("BulletLabel"));
            p.Run("frames 10");
            Assert.Equal(1f, Time.timeScale);
            // By 30 frames time runs again and the reserve holds 60, three magazines of 20, as the
            // reload to 20/40 shows.
            Assert.Equal("0/60", Text("BulletLabel"));
            p.Run("press Button_Reload", "frames 2", "release Button_Reload", "frames 2");
            Assert.Equal("20/40", Text("BulletLabel"));

            gun.bulletCount = 0;
            gun.allBulletCount = 0;
            p.Run("frames 2");
            // Emptying the gun a second time brings no button back, so the ad is offered once.
            Assert.False(Manager.adBulletButton.activeSelf);
        }
    }

    [Fact]
    public void ASkippedBulletAdOnlyRestartsTime()
    {
        using (Play p = ToGame(0, 0))
        {
            Only();
            EmptyGun(p);
            // The "video Skipped" command makes the next ad end as skipped.
            p.Run("video Skipped", "send GameManager ShowADByBulletButton", "frames 30");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("0/0", Text("BulletLabel"));
            // Time resumes, no ammo is given and the button stays up for another try.
            Assert.True(Manager.adBulletButton.activeSelf);
        }
    }
}
