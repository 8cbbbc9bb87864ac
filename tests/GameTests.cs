/*
 * Drives the Game scene through Play, whose Run takes script commands (frames, wait, press and
 * release of a named button, touch and lift of a finger, key, send, set) and returns the log they
 * produced. The tests then check labels through Text, objects by name and the saved data through
 * Saved and Play.Save. ToGame seeds the random draws, writes the stage prefs and runs two frames
 * before loading Game, and Only then trims away the zombies a test does not need. Play starts
 * between 3.9 and 4.1 seconds after the load, so most tests wait 4.2 before giving input. Each
 * test disposes its Play at the end of its using block.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The Game scene: the player's controls, weapons, zombies, mission, death and results.</summary>
public class GameTests
{
    /// <summary>Starts the Player and opens the stage with the tutorial done, random draws from seed.</summary>
    public static Play ToGame(int stage, int difficulty, int seed = 1)
    {
        Play p = new Play();
        // Seeding before any frame runs makes the run's random draws repeat for the same seed; the
        // counts the boss test expects (22 kills, 310 gold) rest on seed 1.
        Random.InitState(seed);
        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.SetInt("S_STAGE", stage);
        PlayerPrefs.SetInt("Difficulty", difficulty);
        // The prefs go in before any frame runs, and the two frames come ahead of the Game load,
        // as in the tests that build their own Play.
        p.Run("frames 2");
        Engine.LoadScene("Game");
        return p;
    }

    /// <summary>Leaves only the named zombies in the stage.</summary>
    internal static void Only(params string[] names)
    {
        // Each zombie whose name is not listed loses its whole GameObject, so calling Only with no
        // names clears the stage of zombies.
        foreach (Monster m in Object.FindObjectsOfType<Monster>())
            if (!names.Contains(m.name)) Object.Destroy(m.gameObject);
    }

    internal static GameManager Manager { get { return GameManager.Instance; } }

    [Fact]
    public void ShootingSpendsBulletsAndKillsTheZombieAhead()
    {
        using (Play p = ToGame(0, 0))
        {
            Only("Zombie_Melee1");
            p.Run("wait 4.2");
            Assert.Equal("20/100", Text("BulletLabel"));
            // A 20-frame hold fires two shots. The magazine drops from 20 to 18 with the reserve
            // of 100 untouched, and two body hits of 25 take the zombie from 100 to 50.
            p.Run("press Button_Shoot", "frames 20", "release Button_Shoot", "frames 1");
            Assert.Equal("18/100", Text("BulletLabel"));
            Assert.Equal(50, Play.Get<Monster>("Zombie_Melee1").currentHealth);

            // Forty more frames give the two further hits that finish it. That is the first of the
            // 5 kills this stage asks for at difficulty 0, and it earns 10 coins.
            p.Run("press Button_Shoot", "frames 40", "release Button_Shoot", "frames 1");
            Assert.Equal("1/5", Text("ScoreLabel"));
            Assert.Equal("10", Text("CoinLabel"));
        }
    }

    [Fact]
    public void ReloadFillsTheMagazineFromTheReserve()
    {
        using (Play p = ToGame(0, 0))
        {
            Only();
            // A 40-frame hold fires three shots, leaving 17 of 20.
            p.Run("wait 4.2", "press Button_Shoot", "frames 40", "release Button_Shoot", "frames 1");
            Assert.Equal("17/100", Text("BulletLabel"));
            // Reload does nothing while the button is held. It happens on release, taking the 3
            // missing rounds from the reserve: 17/100 becomes 20/97.
            p.Run("press Button_Reload", "frames 2");
            Assert.Equal("17/100", Text("BulletLabel"));
            p.Run("release Button_Reload", "frames 2");
            Assert.Equal("20/97", Text("BulletLabel"));
        }
    }

    [Fact]
    public void AnEmptyMagazineReloadsAndAnEmptyReserveLeavesItEmpty()
    {
        using (Play p = ToGame(0, 0))
        {
            Only();
            p.Run("wait 4.2");
            Gun gun = Manager.gunHandler.GetCurrentWeapon();
            // One round in the magazine and 5 in reserve, set by hand.
            gun.bulletCount = 1;
            gun.allBulletCount = 5;
            // The single shot empties the magazine, and a reload then moves all 5 reserve rounds
            // in without a reload button: 5/0.
            p.Run("press Button_Shoot", "frames 1", "release Button_Shoot", "frames 1");
            Assert.Equal("5/0", Text("BulletLabel"));
            gun.bulletCount = 0;
            // With both counts at zero, holding fire for 20 frames reloads nothing and the label
            // stays 0/0.
            p.Run("press Button_Shoot", "frames 20", "release Button_Shoot", "frames 1");
            Assert.Equal("0/0", Text("BulletLabel"));
        }
    }

    [Fact]
    public void TheGrenadeKillsAZombieNearWhereItLandsAndTheGunComesBack()
    {
        using (Play p = ToGame(0, 0))
        {
            Only("Zombie_Melee1", "Zombie_Range2");
            // A press and release switches to the bomb weapon within these frames; the throw lands
            // and goes off within the next 1.1 seconds.
            p.Run("press Button_Grenade", "frames 1", "release Button_Grenade", "frames 2");
            Assert.Equal(WEAPON_TYPE.BOMB_WEAPON, Manager.gunHandler.wType);
            p.Run("wait 1.1");
            Assert.Equal(1, Manager.killCount);
            // Only the zombie near the landing point dies; Zombie_Range2 keeps its full 100
            // health.
            Assert.True(Play.Get<Monster>("Zombie_Range2").currentHealth == 100);
            Assert.Equal(WEAPON_TYPE.PRIMARY_WEAPON, Manager.gunHandler.wType);
            // weaponList[3] is the slot whose count the throw spends. It reads 4 after one throw,
            // with the primary back in hand.
            Assert.Equal(4, Manager.gunHandler.weaponList[3].GetComponent<Gun>().bulletCount);
        }
    }

    [Fact]
    public void AHeadHitTakesTwiceABodyHit()
    {
        using (Play p = ToGame(0, 0))
        {
            Only("Zombie_Melee1");
            Monster zombie = Play.Get<Monster>("Zombie_Melee1");
            // A single shot at the standing zombie is a body hit.
            p.Run("frames 2", "press Button_Shoot", "frames 1", "release Button_Shoot", "frames 1");
            int body = 100 - zombie.currentHealth;
            // Lowering the zombie by 0.7 brings its head into the line of fire; 30 frames pass
            // before the next single shot.
            zombie.transform.position += new Vector3(0, -0.7f, 0);
            p.Run("frames 30", "press Button_Shoot", "frames 1", "release Button_Shoot", "frames 1");
            // The second shot's damage is 100 minus the first hit minus the health left. With a
            // body hit of 25, it must come out at 50.
            int head = 100 - body - zombie.currentHealth;
            Assert.Equal(25, body);
            Assert.Equal(2 * body, head);
        }
    }

    [Fact]
    public void TheStickWalksTheSwipeTurnsAndJumpIsOnlyFromTheGround()
    {
        using (Play p = ToGame(0, 0))
        {
            Only();
            // Finger 1 goes down at x 300 and slides 120 pixels up the screen, acting as a stick
            // pushed forward. Thirty frames of hold walk the player 1.5 to 4 along z with no
            // sideways drift, and 30 frames after the lift let it stop.
            p.Run("wait 4.2", "touch 1 300 200", "frames 1", "touch 1 300 320", "frames 30", "lift 1", "frames 30");
            Transform player = Manager.fptController.transform;
            Assert.InRange(player.position.z, 1.5f, 4f);
            Assert.InRange(player.position.x, -0.1f, 0.1f);

            // Finger 2, at x 900, swipes 100 right and 50 down in one frame. That turns the body 5
            // to 20 degrees of yaw and pitches the camera 1 to 10 degrees.
            p.Run("touch 2 900 300", "frames 1", "touch 2 1000 250", "frames 1", "lift 2", "frames 1");
            Assert.InRange(player.eulerAngles.y, 5f, 20f);
            Assert.InRange(Manager.fptController.playerCamera.transform.localEulerAngles.x, 1f, 10f);

            // A jump lasts about 36 frames; one asked for in the air does not lengthen it.
            p.Run("press Button_Jump", "frames 10");
            Assert.True(player.position.y > 0.5f);
            Manager.fptController.Jump();
            p.Run("release Button_Jump", "frames 28");
            // After 38 frames in all, the player is back at exactly y 0.
            Assert.Equal(0f, player.position.y);
        }
    }

    [Fact]
    public void SetupShowsTheMissionAppliesTheSettingsAndStartsPlayAfterTheMessage()
    {
        using (Play p = new Play())
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            PlayerPrefs.SetInt("S_STAGE", 1);
            PlayerPrefs.SetInt("Difficulty", 1);
            PlayerPrefs.SetInt("bgmoff", 1);
            PlayerPrefs.SetInt("Shadow", 1);
            PlayerPrefs.SetFloat("SENSITIVITY", 3);
            p.Run("frames 2");
            Engine.LoadScene("Game");
            // Stage 1 at difficulty 1 asks for 10 kills, and the mission label says so as soon as
            // Game loads.
            Assert.Equal("Kill 10 Zombies And Survive!", Text("MissionLabel"));
            Assert.True(Manager.mainBgm.mute);
            Assert.True(GameObject.Find("ShadowLight") != null);
            // A SENSITIVITY of 3 shows as 0.6 on the slider, compared to three decimals.
            Assert.Equal(0.6f, Manager.sensitivitySlider.value, 3);

            // At 3.9 seconds the state is still READY; by 4.1 it is PLAY and the controller is
            // enabled, which is why 4.2 is the usual wait.
            p.Run("wait 3.9");
            Assert.Equal("0/10", Text("ScoreLabel"));
            Assert.Equal(GAME_STATE.READY, Manager.state);
            p.Run("wait 0.2");
            Assert.Equal(GAME_STATE.PLAY, Manager.state);
            Assert.True(Manager.fptController.enabled);

            // AutoFire switches the sprite to its on state, removes the shoot button and stores
            // autoFire as 1.
            p.Run("send GameManager AutoFire");
            Assert.Equal("Auto_On1", Play.Get<UISprite>("Auto_Background").spriteName);
            Assert.Null(GameObject.Find("Button_Shoot"));
            Assert.Equal(1, PlayerPrefs.GetInt("autoFire"));
        }
    }

    [Fact]
    public void WeaponsComeFromTheSaveAndChangeAfterHalfASecond()
    {
        using (Play p = new Play())
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            p.Run("frames 2");
            // The save is edited after the first frames but before Game loads. Weapon_Inven picks
            // models 2, 1, 3 and 0 for the four slots in turn. W1_Lv and W2_Lv give levels 4 and 2
            // to the chosen models of the first two slots, and the other two slots stay at level
            // 0.
            Play.Save.Weapon_Inven = new[] { 2, 1, 3, 0 };
            Play.Save.W1_Lv[2] = 4;
            Play.Save.W2_Lv[1] = 2;
            Engine.LoadScene("Game");
            Data_Get_Ingame data = Play.Get<Data_Get_Ingame>("WeaponData");
            // Each slot's data row comes from DataBaseScript for that slot's model and level.
            Assert.Equal(DataBaseScript.instance.DataGet_W1(2, 4), data.Weapon1_GetData);
            Assert.Equal(DataBaseScript.instance.DataGet_W2(1, 2), data.Weapon2_GetData);
            Assert.Equal(DataBaseScript.instance.DataGet_W3(3, 0), data.Weapon3_GetData);
            Assert.Equal(DataBaseScript.instance.DataGet_W4(0, 0), data.Weapon4_GetData);

            p.Run("wait 4.2");
            // Each prefab name follows W{slot}_{model}, and the primary's damage is the first
            // entry of its row, cast to int.
            Assert.Equal(new[] { "W1_2(Clone)", "W2_1(Clone)", "W3_3(Clone)", "W4_0(Clone)" }, Manager.gunHandler.weaponList.Select(w => w.name));
            Gun primary = Manager.gunHandler.GetCurrentWeapon();
            Assert.Equal((int)data.Weapon1_GetData[0], primary.damagePerShot);
            // A fresh primary shows a full clip and five clips in reserve.
            Assert.Equal(primary.clipCount + "/" + primary.clipCount * 5, Text("BulletLabel"));

            // The change is asked for at once, but the weapon only switches between 0.4 and 0.6
            // seconds later.
            p.Run("send GameManager SecondWeapon", "wait 0.4");
            Assert.Equal(WEAPON_TYPE.PRIMARY_WEAPON, Manager.gunHandler.wType);
            p.Run("wait 0.2");
            Assert.Equal(WEAPON_TYPE.SECONDARY_WEAPON, Manager.gunHandler.wType);
            Gun second = Manager.gunHandler.GetCurrentWeapon();
            Assert.Equal((int)data.Weapon2_GetData[0], second.damagePerShot);
            // The secondary takes its damage from entry 0 and its accuracy from entry 6 of its
            // row.
            Assert.Equal(data.Weapon2_GetData[6], second.gunAccuracy);
            Assert.Equal(second.bulletCount + "/" + second.allBulletCount, Text("BulletLabel"));

            int changes = Manager.playerAnim.triggers.Count;
            // Asking for the weapon already in hand plays no change, so these two requests add
            // just one animator trigger; W3_3 then shows 0/0.
            p.Run("send GameManager SecondWeapon", "send GameManager ThirdWeapon", "wait 0.6");
            Assert.Equal(changes + 1, Manager.playerAnim.triggers.Count);
            Assert.Equal("W3_3(Clone)", Manager.gunHandler.currentWeapon.name);
            Assert.Equal("0/0", Text("BulletLabel"));
        }
    }

    [Fact]
    public void TestModeGunsTakeTheFixedStats()
    {
        using (Play p = ToGame(0, 0))
        {
            // set writes GameManager.testMode before play starts. The primary then has the fixed
            // 30 rounds and 90 in reserve instead of the saved stats.
            p.Run("set GameManager GameManager.testMode true", "wait 4.2");
            Assert.Equal("30/90", Text("BulletLabel"));
        }
    }

    [Fact]
    public void ZombiesWaitWalkAndStrikeWhileRangedOnesShoot()
    {
        using (Play p = ToGame(0, 0))
        {
            Only("Zombie_Melee1", "Zombie_Range1");
            Transform melee = Play.Get<Monster>("Zombie_Melee1").transform;
            GameObject range = Play.Get<Monster>("Zombie_Range1").gameObject;
            // With the ranged zombie switched off, the first half sees only melee attacks.
            range.SetActive(false);
            p.Run("wait 1.5");
            // For the first 1.5 seconds the melee zombie holds its spawn point at z 12.
            Assert.Equal(12f, melee.position.z);
            p.Run("wait 5");
            // Five seconds later it has come to between 2 and 3 along z and struck. damagePos is
            // then its own position.
            Assert.InRange(melee.position.z, 2f, 3f);
            Assert.True(Manager.playerHealth.currentHealth < 100);
            Assert.Equal(melee.position, Manager.damagePos);

            // The melee zombie is destroyed here, and the ranged one is switched back on to act
            // alone from the player's current health.
            Only("Zombie_Range1");
            range.SetActive(true);
            float health = Manager.playerHealth.currentHealth;
            Monster ranged = Play.Get<Monster>("Zombie_Range1");
            p.Run("wait 6");
            Assert.True(Manager.playerHealth.currentHealth < health);
            // The ranged zombie does its harm from more than 4 away from the origin.
            Assert.True(Vector3.Distance(ranged.transform.position, Vector3.zero) > 4f);
            // The hurt comes from where the bullet met the player.
            Assert.True(Vector3.Distance(Manager.damagePos, new Vector3(0, 1.25f, 0)) < 1.5f);
        }
        using (Play p = ToGame(0, 0))
        {
            // A ranged zombie killed while its first shot waits on the delay never fires it.
            Only("Zombie_Range1");
            Monster ranged = Play.Get<Monster>("Zombie_Range1");
            // Steps one frame at a time, up to 1200 frames (20 seconds at 60 a second), until the
            // zombie enters ATTACK. The two frames after that fall inside the wait before its
            // shot.
            for (int f = 0; ranged.monsterState != MonsterSTATE.ATTACK && f < 1200; f++) p.Run("frames 1");
            p.Run("frames 2");
            Kill(ranged);
            p.Run("wait 1");
            Assert.Equal(100f, Manager.playerHealth.currentHealth);
            Assert.Null(GameObject.Find("ZombieBullet(Clone)"));
        }
    }

    [Fact]
    public void TheBombZombieExplodesOnce()
    {
        using (Play p = ToGame(0, 0))
        {
            Only("Zombie_Bomb1");
            // Eighteen seconds leave time for the blast. Health of 98 shows a single blast of 2
            // damage.
            p.Run("wait 18");
            Assert.Null(GameObject.Find("Zombie_Bomb1"));
            Assert.Equal(98f, Manager.playerHealth.currentHealth);
        }
    }

    [Fact]
    public void HealthScalesWithDifficultyAndAHeadShotKillShowsItsEffect()
    {
        using (Play p = ToGame(0, 2))
        {
            Only("Zombie_Melee1");
            Monster zombie = Play.Get<Monster>("Zombie_Melee1");
            p.Run("frames 1");
            // At difficulty 2 the zombie starts with 400 health, four times the 100 seen at
            // difficulty 0.
            Assert.Equal(400, zombie.currentHealth);

            // Health is cut to 40 so that the one head shot kills. The kill target at this
            // difficulty is 15.
            zombie.currentHealth = 40;
            zombie.transform.position += new Vector3(0, -0.7f, 0);
            p.Run("press Button_Shoot", "frames 1", "release Button_Shoot", "frames 1");
            Assert.Equal(1, Manager.killCount);
            Assert.Equal("1/15", Text("ScoreLabel"));
            // The head-shot kill leaves a HeadShot effect in the scene, and the death trigger is
            // recorded on the zombie's animator.
            Assert.NotNull(GameObject.Find("HeadShot(Clone)"));
            Assert.Contains("death", zombie.anim.triggers);
        }
    }

    /// <summary>
    /// SingleOrDefault gives null while no boss is on the stage and throws if there are two.
    /// </summary>
    static Monster Boss() { return Object.FindObjectsOfType<Monster>().SingleOrDefault(m => m.monsterType == MonsterTYPE.BOSS); }

    /// <summary>
    /// Sends a grenade hit of 10000, far above any health here, to the child named Body. A zombie
    /// without such a child throws a NullReferenceException.
    /// </summary>
    internal static void Kill(Monster m) { m.transform.Find("Body").gameObject.SendMessage("OnGrenadeHit", 10000); }

    internal static void Kill(string name) { Kill(Play.Get<Monster>(name)); }

    [Fact]
    public void TheKillTargetBringsTheBossWhoseKillClearsTheMission()
    {
        using (Play p = ToGame(0, 1))
        {
            // Normal, 10 kills, played: auto fire, a grenade at the first row, then backing off
            // slowly so that the zombies come on in a column, more grenades, and the pistol once the
            // rifle is empty.
            string grenade = "press Button_Grenade\nframes 1\nrelease Button_Grenade";
            p.Run("wait 4.2", "send GameManager AutoFire", grenade, "touch 1 208 180", "frames 1", "touch 1 208 148");
            p.Run("wait 10", grenade, "wait 6", grenade);
            // Waits up to 1200 frames for the tenth kill, checking every frame that no boss has
            // come before it.
            for (int f = 0; Manager.killCount < 10 && f < 1200; f++)
            {
                Assert.Null(Boss());
                p.Run("frames 1");
            }
            p.Run("frames 1");
            // One frame after the tenth kill the score reads 10/10, the boss alert is on, its
            // sound has played and exactly one boss exists.
            Assert.Equal("10/10", Text("ScoreLabel"));
            Assert.True(Manager.bossAlertLabel.activeSelf);
            Assert.Contains(Manager.bossAlertSound, Manager.GetComponent<AudioSource>().played);
            Assert.NotNull(Boss());

            p.Run("wait 4", grenade, "wait 6", grenade, "wait 10", "send GameManager SecondWeapon");
            // Then waits up to 3600 frames, a minute at 60 a second, for the state to leave PLAY,
            // and two more frames for the clear to settle.
            for (int f = 0; Manager.state == GAME_STATE.PLAY && f < 3600; f++) p.Run("frames 1");
            p.Run("frames 2");
            Assert.Equal(GAME_STATE.MISSIONCLEAR, Manager.state);
            DataManagers.GameData saved = Saved;
            // normal[0] records stage 0 as cleared at difficulty 1.
            Assert.True(saved.normal[0]);
            Assert.NotNull(GameObject.Find("MissionClear"));

            p.Run("wait 4.1");
            Assert.NotNull(GameObject.Find("ResultPanel"));
            Assert.Equal(0f, Time.timeScale);
            // With seed 1 and this play, the run ends at 22 kills and 310 gold, plus a 1000 reward
            // for the clear.
            Assert.Equal("22", Text("MonsterCount"));
            Assert.Equal("310", Text("GoldCount"));
            Assert.Equal("1000", Text("RewardGold"));
            Assert.Equal("m1", Play.Get<UISprite>("M2Block").spriteName);
            Assert.NotEmpty(Manager.blocks);
            // Each m1 drawn into blocks counts once toward MAT_Have[1].
            Assert.Equal(Manager.blocks.Count(b => b == "m1"), Play.Save.MAT_Have[1]);

            int gold = Play.Save.GOLD;
            // Quitting from the results loads Loading_tomapselect and saves. The gold grows by the
            // run's 310 plus the 1000 reward, and the 22 kills and a play time of 40 to 120
            // seconds are recorded.
            Assert.Contains("scene Loading_tomapselect", p.Run("send GameManager GameOverQuit"));
            saved = Saved;
            Assert.Equal(gold + 310 + 1000, saved.GOLD);
            Assert.Equal(22, saved.USER_KILLEDMONSTER);
            Assert.InRange(saved.USER_PLAYTIME, 40, 120);
        }
    }

    [Fact]
    public void OnTheOtherStagesTheBossKillOpensTheirNextMap()
    {
        using (Play p = ToGame(4, 0))
        {
            Only();
            p.Run("wait 4.2");
            // Stage 4 at difficulty 0 needs 5 kills; setting the count to 5 brings the boss within
            // two frames.
            Manager.killCount = 5;
            p.Run("frames 2");
            Kill(Boss());
            p.Run("frames 2");
            // Killing that boss sets entry 7 of StageClear to 1.
            Assert.Equal(1, Saved.StageClear[7]);
        }
    }

    [Fact]
    public void DeathStopsTheControlsAndShowsTheResultsWithoutReward()
    {
        using (Play p = ToGame(0, 0))
        {
            Only("Zombie_Melee1");
            // Signing in first lets the death submit its score, which then shows in the returned
            // log.
            Prime31.PlayGameServices.authenticate();
            p.Run("wait 4.2");
            // With 5 health left, the melee zombie finishes the player within the 6 seconds.
            Manager.playerHealth.currentHealth = 5;
            string log = p.Run("wait 6");
            Assert.Equal(GAME_STATE.OVER, Manager.state);
            Assert.False(Manager.fptController.enabled);
            Assert.NotNull(GameObject.Find("GameOver"));
            Assert.Null(GameObject.Find("HUD"));
            Assert.Contains("submitScore(YOUR_LEADERBOARD_ID_MILITARY, 0)", log);

            p.Run("wait 4.1");
            Assert.NotNull(GameObject.Find("ResultPanel"));
            // The results after a death carry no RewardGold, unlike those of a cleared mission.
            Assert.Null(GameObject.Find("RewardGold"));
            Assert.Equal(0f, Time.timeScale);

            // The result ad doubles the run's gold.
            Manager.goldCount = 40;
            // The doubling arrives within 30 frames even though timeScale is 0.
            p.Run("send GameManager ShowAD", "frames 30");
            Assert.Equal("80", Text("GoldCount"));
            Assert.NotNull(GameObject.Find("DoubleGold"));

            p.Run("send GameManager GameOverQuit");
            // Quitting credits the doubled 80, not the original 40.
            Assert.Equal(80, Saved.GOLD);
        }
    }

    [Fact]
    public void EscapePausesAndResumesAndQuitSavesTheRun()
    {
        using (Play p = ToGame(0, 0))
        {
            Only("Zombie_Melee1");
            // One Escape pauses with timeScale at 0, and a second resumes at 1; each key press
            // counts for one frame only.
            p.Run("wait 4.2", "key Escape", "frames 1");
            Assert.Equal(GAME_STATE.PAUSE, Manager.state);
            Assert.NotNull(GameObject.Find("PausePanel"));
            Assert.Equal(0f, Time.timeScale);
            p.Run("key Escape", "frames 1");
            Assert.Equal(GAME_STATE.PLAY, Manager.state);
            Assert.Null(GameObject.Find("PausePanel"));
            Assert.Equal(1f, Time.timeScale);

            p.Run("press Button_Shoot", "frames 50", "release Button_Shoot", "frames 1");
            // A block added by hand stands in for a material picked up during the run.
            Manager.blocks.Add("m3");
            p.Run("key Escape", "frames 1");
            // Quit from the pause panel returns to the map and saves the run: one kill, 10 gold,
            // and the m3 block as one unit of material 3.
            Assert.Contains("scene Loading_tomapselect", p.Run("send GameManager Quit"));
            DataManagers.GameData saved = Saved;
            Assert.Equal(1, saved.USER_KILLEDMONSTER);
            Assert.Equal(10, saved.GOLD);
            Assert.Equal(1, saved.MAT_Have[3]);
        }
    }

    [Fact]
    public void RestartSavesTheRunAndReloadsTheStage()
    {
        using (Play p = ToGame(0, 0))
        {
            Only("Zombie_Melee1");
            p.Run("wait 4.2", "press Button_Shoot", "frames 50", "release Button_Shoot", "frames 1");
            // Restart saves first and then reloads Game, giving a GameManager with 0 kills and all
            // 21 zombies of stage 0 back.
            Assert.Contains("scene Game", p.Run("send GameManager Restart"));
            Assert.Equal(10, Saved.GOLD);
            Assert.Equal(0, GameManager.Instance.killCount);
            Assert.Equal(21, Object.FindObjectsOfType<Monster>().Length);

            // From the result panel, the materials that GameOver credited are not credited again.
            Only("Zombie_Melee1");
            p.Run("wait 4.2");
            Manager.blocks.Add("m3");
            Manager.playerHealth.currentHealth = 5;
            // The player dies at 5 health, and 4.1 seconds later the result panel is up; GameOver
            // has credited m3 by then.
            p.Run("wait 6", "wait 4.1");
            Assert.NotNull(GameObject.Find("ResultPanel"));
            p.Run("send GameManager Restart");
            // After a Restart from the results, material 3 still counts 1.
            Assert.Equal(1, Saved.MAT_Have[3]);
        }
    }

    [Fact]
    public void TheBeaconAtZeroEndsTheRun()
    {
        using (Play p = ToGame(6, 0))
        {
            p.Run("frames 2");
            Assert.Equal("300", Text("BeaconHealth"));
            // Stage 6 has a beacon of 300 health that TakeDamage lowers by the amount. The run
            // goes on at 300 - 120 = 180 and ends at 180 - 200 = -20, once the health is zero or
            // below.
            p.Run("send Beacon TakeDamage 120");
            Assert.Equal("180", Text("BeaconHealth"));
            Assert.NotEqual(GAME_STATE.OVER, Manager.state);
            p.Run("send Beacon TakeDamage 200");
            Assert.Equal("-20", Text("BeaconHealth"));
            Assert.Equal(GAME_STATE.OVER, Manager.state);
            Assert.NotNull(GameObject.Find("GameOver"));
        }
    }
}

