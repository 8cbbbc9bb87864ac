/*
 * Runs one play session of a touch-controlled first-person shooter scene. Awake reads saved
 * preferences to pick tutorial, survival, defence or kill-count mission setup, and Update then
 * checks progress each frame, runs the defence countdown and reacts to the GAME_STATE value. Other
 * components and UI buttons share public fields with this class (killCount, goldCount, blocks, the
 * tutorial flags, state), which it reads back to decide what to show and save. A session ends
 * through showGameOverMessage or showMissionClearMessage into the GameOver coroutine, which
 * tallies collected materials, shows the result panel and freezes time. Quit, GameOverQuit and
 * Restart then add the session totals to the saved DataManagers data before loading another scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;
using TouchControlsKit;

/// <summary>
/// Meant to exist once per scene, on a GameObject named "GameManager", because Instance finds it by
/// that name.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Cached result of the Instance lookup. OnDestroy and OnApplicationQuit clear it, so a
    /// reloaded scene looks up its own manager instead of keeping a reference to a destroyed one.
    /// </summary>
    static GameManager instance;

    /// <summary>
    /// When set, Awake forces stageNumber and stageLevel to 0, and GameOver, Quit and Restart skip
    /// writing materials and totals into saved data.
    /// </summary>
    public bool testMode;

    /// <summary>
    /// Phase read by the switch in Update. SetStartMessage moves it to PLAY after four seconds,
    /// Pause and PauseTutorial set PAUSE, and ClearMission and DefenceModeMissionClear set
    /// MISSIONCLEAR; no method in this class sets OVER.
    /// </summary>
    public GAME_STATE state;

    /// <summary>
    /// Defence countdown switch. It stays true until StartTimer runs and becomes true again when
    /// the countdown passes zero. While it is true in defence mode, Update returns before the state
    /// switch and the Escape key check, and updateCoroutine leaves its loop.
    /// </summary>
    [HideInInspector]
    public bool stop = true;

    /// <summary>
    /// Names of collected material items, each a letter followed by a number such as "m15".
    /// GameOver counts them per name, and every crediting path parses the digits after the first
    /// character as an index into MAT_Have. Start empties the list for each new session.
    /// </summary>
    public List<string> blocks = new List<string>();

    //---------Advertisiment
    public UnityAds_CymelixInGame UNITYAD;

    /// <summary>
    /// Result-panel button that offers a rewarded video. GameOver shows it only when gold is at
    /// most 250 and an ad is ready, and ShowAD hides it once pressed.
    /// </summary>
    public GameObject ADButton;

    /// <summary>
    /// Marker on the result panel shown after gold has been doubled, either in GameOver or in
    /// UpdateGoldCount.
    /// </summary>
    public GameObject doubleGoldSprite;

    /// <summary>
    /// In-game button that offers ammo for watching an ad. Start hides it outside the tutorial, and
    /// AmmoCountGUI shows it when a non-melee weapon is completely empty.
    /// </summary>
    public GameObject adBulletButton;

    /// <summary>
    /// True from ShowADByBulletButton until AddBulletByAD runs, while an ammo ad is in progress.
    /// </summary>
    [HideInInspector]
    public bool adBulletFlag = false;

    /// <summary>
    /// Set once AddBulletByAD has refilled ammo. From then on AmmoCountGUI never offers the ammo ad
    /// again in this scene load.
    /// </summary>
    [HideInInspector]
    bool getBulletAD = false;

    /// <summary>
    /// Shown by PauseTutorial and hidden by ResumeTutorial.
    /// </summary>
    public UIPanel tutorialPanel;

    /// <summary>
    /// Shown by ShowMiniGunPanel after a qualifying defence clear and hidden by CloseMiniGunUI.
    /// </summary>
    public UIPanel miniGunUI;

    public UILabel beaconHealth;

    public UIPanel pausePanel; //Pause시 나타날 Panel

    /// <summary>
    /// Manual fire button, hidden while auto fire is on and shown otherwise, both in Start and in
    /// AutoFire.
    /// </summary>
    public Image fireButton;

    /// <summary>
    /// Set by Awake for stage 6. It turns on the countdown logic in Update and the branch of
    /// MISSIONCLEAR handling that saves the clear.
    /// </summary>
    public bool defenceMode = false;
    /// <summary>
    /// Seconds left in defence mode. Awake sets it per difficulty, Start hands it to StartTimer,
    /// and Update subtracts scaled frame time from it, so it can end slightly below zero on the
    /// last frame.
    /// </summary>
    private float timeLeft;
    /// <summary>
    /// Whole minutes and leftover seconds, recomputed from timeLeft every frame in Update and drawn
    /// by updateCoroutine.
    /// </summary>
    private float minutes;
    private float seconds;

    /// <summary>
    /// Slider position from 0 to 1, which maps onto sensitivity from 0 to maximumSensitivityValue.
    /// </summary>
    public UISlider sensitivitySlider;

    public UILabel sensitivityLabel;

    /// <summary>
    /// Touchpad sensitivity loaded from the SENSITIVITY pref in Awake and passed to TCKInput in
    /// Start. A stored value of zero or less becomes 1, and OnValueChanged saves only whole
    /// numbers.
    /// </summary>
    public float sensitivityValue;

    /// <summary>
    /// Set to 5 in Awake; it is the scale between the 0 to 1 slider and the stored sensitivity.
    /// </summary>
    float maximumSensitivityValue;

    public GunHandler gunHandler;

    /// <summary>
    /// Gold counter on the HUD. UpdateStatusLabel shifts coinSprite left as the number gains
    /// digits.
    /// </summary>
    public UILabel coinLabel;

    public UISprite coinSprite;

    /// <summary>
    /// Shows the kill count, kills over the mission target, or the defence clock, depending on the
    /// mode.
    /// </summary>
    public UILabel scoreLabel;

    int clipCount;

    int allBulletCount;

    /// <summary>
    /// Shows loaded rounds over reserve rounds for the current gun, written each PLAY frame.
    /// </summary>
    public UILabel bulletLabel;

    public UISprite bulletSprite;

    /// <summary>
    /// Kills this session. It drives the mission and boss checks, the score label, the leaderboard
    /// submission and the saved kill total.
    /// </summary>
    public int killCount;

    /// <summary>
    /// Gold picked up this session. GameOver or UpdateGoldCount may double it before the quit or
    /// restart paths add it to saved gold.
    /// </summary>
    public int goldCount;

    /// <summary>
    /// Whole seconds since the level loaded. UpdateResultLabel, Quit or Restart take it from
    /// Time.timeSinceLevelLoad before it is added to USER_PLAYTIME.
    /// </summary>
    public long playTime;

    public UIPanel resultPanel;

    public UILabel monsterCountLabel;

    public UILabel goldCountLabel;

    /// <summary>
    /// Hidden by GameOver after a plain game over, together with rewardGoldLabel, because no stage
    /// reward is paid in that case.
    /// </summary>
    public UILabel rewardLabel;

    public UILabel rewardGoldLabel;

    public UILabel playTimeLabel;

    float timer;

    /// <summary>
    /// Set when Update handles the OVER state. From then on Update returns at its top, and Restart
    /// treats the materials and play time as already handled.
    /// </summary>
    public bool gameOverFlag;

    /// <summary>
    /// Player movement controller. It is enabled on every PLAY frame, disabled while paused, and
    /// has zooming cleared on each weapon switch.
    /// </summary>
    public FPTController fptController;

    public PlayerHealth playerHealth;

    /// <summary>
    /// Receives the "change_weapon" trigger at the start of each weapon switch.
    /// </summary>
    public Animator playerAnim;

    public bool checkGround;

    //--------Grenade--------
    public bool addGrenade;
    public bool throwGrenade;
    public float grenadeTime;

    public AudioClip changeWeaponClip;

    public int stage;

    //------------Auto Target------------

    public bool autoFire = false;

    float myValue;

    /// <summary>
    /// Shown in the scene at load, hidden by SetStartMessage outside the tutorial, and shown again
    /// by showMissionClearMessage.
    /// </summary>
    public UISprite missionClearSprite;

    /// <summary>
    /// Hidden by SetStartMessage after four seconds and shown again by showGameOverMessage.
    /// </summary>
    public UISprite gameOverSprite;

    /// <summary>
    /// Played for both game over and mission clear, and only when the GameEFFECT pref is 0.
    /// </summary>
    public AudioClip gameOverClip;

    //--------킬 레이블--------
    public GameObject kill20Zombies;
    /// <summary>
    /// Boss kill banner. SetBossKillLabel rewinds its fade and hides it so it can play again next
    /// time.
    /// </summary>
    public GameObject killBoss;

    /// <summary>
    /// The AudioSource on this object, cached in Awake for the end-of-game clip.
    /// </summary>
    AudioSource gameManageAudio;

    //-------Shadow-------
    public GameObject shadowLight;
    /// <summary>
    /// Shadow option label on the pause panel, hidden by Pause when the selected stage is 5.
    /// </summary>
    public UILabel shadowLabel;
    public UISprite shadowOnButton;
    public UISprite shadowOffButton;

    //-------BGM & EFFECT-------
    public AudioSource mainBgm;

    /// <summary>
    /// Only one of each on/off pair is active at a time, chosen from the prefs by SetBgmUI and
    /// SetEffectUI.
    /// </summary>
    public UISprite bgmOnButton;
    public UISprite bgmOffButton;
    public UISprite effectOnButton;
    public UISprite effectOffButton;

    /// <summary>
    /// Per-session counts of each material name found in blocks. Start resets them and GameOver
    /// counts them up while filling the result labels.
    /// </summary>
    int m0 = 0;
    int m1 = 0;
    int m2 = 0;
    int m3 = 0;
    int m4 = 0;
    int m5 = 0;
    int m6 = 0;
    int m10 = 0;
    int m15 = 0;
    int m20 = 0;

    public Vector3 damagePos;

    /// <summary>
    /// Result-panel icon slots. GameOver picks their sprite names, or hides them, according to the
    /// stage.
    /// </summary>
    public UISprite m2Blcok;
    public UISprite m4Blcok;
    public UISprite m6Blcok;

    /// <summary>
    /// Count labels next to the icons, written by GameOver.
    /// </summary>
    public UILabel m1Label;
    public UILabel m2Label;
    public UILabel m3Label;
    public UILabel m4Label;
    public UILabel m5Label;
    public UILabel m6Label;

    //-------------------
    [HideInInspector]
    public bool tutorialMode = false; //튜토리얼 모드

    [HideInInspector]
    public bool firstTutorial = false;

    [HideInInspector]
    public bool secondTutorial = false;

    [HideInInspector]
    public bool thirdTutorial = false;

    [HideInInspector]
    public bool fourthTutorial = false;

    [HideInInspector]
    public bool fifthTutorial = false;

    /// <summary>
    /// This and the following HUD objects are hidden by Awake on a first run, so the tutorial
    /// starts with a bare screen.
    /// </summary>
    public GameObject pauseUI;

    public GameObject topUI;

    public GameObject healthUI;

    public GameObject goldUI;

    public GameObject bulletUI;

    public GameObject zoomUI;

    public GameObject fireUI;

    public GameObject jumbUI;

    public GameObject reloadUI;

    public GameObject grenadeUI;

    public GameObject itemSelectUI;

    public GameObject autoTargetUI;

    public GameObject scoreUI;

    /// <summary>
    /// Gates that play their "Open" animation: gate1 after the second rotation step, gate2 after
    /// the third tutorial's second step.
    /// </summary>
    public GameObject gate1;
    public GameObject gate2;

    
    /// <summary>
    /// One-shot guard for the first tutorial step in CheckTutorialDone; the other private step
    /// bools do the same for later steps.
    /// </summary>
    bool first = false;

    /// <summary>
    /// Hidden once the rotation step is done.
    /// </summary>
    public GameObject sensitivityWarningLabel;

    public GameObject firstLabel;

    /// <summary>
    /// Markers for the first step, destroyed rather than hidden once that step is done.
    /// </summary>
    public GameObject checkLeft;
    public GameObject checkRight;

    /// <summary>
    /// CheckTutorialDone polls this every frame; once it is true, the first step's prompt is
    /// removed and the movement step starts. The later done flags work the same way for their
    /// steps.
    /// </summary>
    [HideInInspector]
    public bool firstTutorialDone = false;

    [HideInInspector]
    public bool leftCheck = false;

    [HideInInspector]
    public bool rightCheck = false;

    bool second1 = false; // Movement Tutorial
    bool second2 = false; // Rotating Tutorial

    public GameObject second1Label;

    public GameObject second2Label;

    [HideInInspector]
    public bool second1TutorialDone = false;

    [HideInInspector]
    public bool second2TutorialDone = false;

    [HideInInspector]
    public bool moving1Check = false;

    [HideInInspector]
    public bool moving2Check = false;

    public GameObject second1CheckBox;

    public GameObject second2CheckBox;

    /// <summary>
    /// Guards for the two third-tutorial transitions, so each runs once even though its done flag
    /// stays true.
    /// </summary>
    bool third1 = false;
    bool third2 = false;

    public GameObject thirdLabel;

    public GameObject third2Label;

    public GameObject third2_1Sprite;
    public GameObject third2_2Sprite;

    public GameObject third3Label;

    public GameObject third3_1Sprite;

    [HideInInspector]
    public bool third1TutorialDone = false;

    [HideInInspector]
    public bool third2TutorialDone = false;

    [HideInInspector]
    public bool getBullet = false;

    [HideInInspector]
    public bool getMainGun = false;

    [HideInInspector]
    public bool getSecondaryGun = false;

    [HideInInspector]
    public bool getMeleeWeapon = false;

    [HideInInspector]
    public bool getGrenade = false;

    [HideInInspector]
    public bool firstReload = false;

    /// <summary>
    /// Guard for the final tutorial transition. ShowWellDone also requires it before granting the
    /// reward.
    /// </summary>
    bool fourth = false;

    public GameObject fourthLabel;

    public GameObject autoTargetLabel;

    public GameObject autoTargetArrow;

    /// <summary>
    /// Raised when the fourth tutorial prompt appears.
    /// </summary>
    [HideInInspector]
    public bool fourthTutorialStart = false;

    [HideInInspector]
    public bool fourthTutorialDone = false;

    [HideInInspector]
    public int waveCount;

    /// <summary>
    /// Message shown by ShowWellDone one second before the tutorial reward is saved.
    /// </summary>
    public GameObject getGemLabel;

    //-----Mission-----

    public GameObject missionPopUp;

    /// <summary>
    /// Mission text chosen in Awake for the selected mode and difficulty.
    /// </summary>
    public UILabel missionLabel;

    /// <summary>
    /// Per-stage mission table, indexed by stageNumber, holding a kill target and a reward for the
    /// easy, noraml and hard levels.
    /// </summary>
    public MissionManager missionMgr;

    /// <summary>
    /// Selected stage from the S_STAGE pref. 5 means endless survival, 6 means defence, and any
    /// other value is a kill-count mission. testMode forces it to 0.
    /// </summary>
    public int stageNumber;

    /// <summary>
    /// Difficulty from the Difficulty pref. 0 to 2 use the mission table, and 3 uses a repeating
    /// boss trigger with no fixed kill target.
    /// </summary>
    public int stageLevel;

    /// <summary>
    /// Kill target for difficulties 0 to 2, compared with killCount by CheckMission and shown in
    /// the score label.
    /// </summary>
    public int stageMission;

    /// <summary>
    /// Gold paid on a clear, added by GameOverQuit or Restart only when missionClearFlag is set.
    /// </summary>
    public int stageReward;

    /// <summary>
    /// Set when Update handles MISSIONCLEAR, so that branch runs once, Update goes idle, and the
    /// reward is paid on leaving.
    /// </summary>
    bool missionClearFlag;

    //-------Boss Mode--------

    [HideInInspector]
    public bool bossModeOn;

    /// <summary>
    /// Set by CheckInfinityModeMission when a kill milestone is reached. Nothing in this class
    /// clears it, so further milestones count only after another component resets it.
    /// </summary>
    [HideInInspector]
    public bool extremeModeOn;

    /// <summary>
    /// Raised with bossModeOn when CheckMission triggers the boss alert.
    /// </summary>
    [HideInInspector]
    public bool bossAlertFlag;

    public GameObject bossAlertLabel;

    //-------Infinity & Extreme Mode--------
    public int bossLevelForExtremeMode;

    /// <summary>
    /// Kill interval for the repeating boss in extreme and endless modes. It is used as a modulus,
    /// so it must be nonzero whenever those checks run.
    /// </summary>
    public int extremeModeKillCount;

    /// <summary>
    /// Set per difficulty in Awake: 2 for levels 0 and 1, 3 for levels 2 and 3.
    /// </summary>
    public int bossDropItemCount;

    public AudioClip bossAlertSound;

    public bool infinityMode;

    /// <summary>
    /// Set in defence mode whenever killCount is a nonzero multiple of 20; it is not cleared here.
    /// </summary>
    [HideInInspector]
    public bool defenceModeBossOn;

    /// <summary>
    /// Copy of killCount, refreshed every defence frame.
    /// </summary>
    [HideInInspector]
    public int defenceModeBossCount;

    /// <summary>
    /// Set on an easy defence clear while W1_Have[10] is still false, and makes GameOver open the
    /// minigun panel.
    /// </summary>
    bool miniGunFlag;

    /// <summary>
    /// Finds the manager by GameObject name on first access and caches it. If no object with that
    /// name and component exists, the lookup throws instead of returning null.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.Find("GameManager").GetComponent<GameManager>();
            }
            return instance;
        }
    }


    void OnApplicationQuit()
    {
        instance = null;
    }



    /// <summary>
    /// Clears the static cache so the next scene's manager is found fresh.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
    }


    /// <summary>
    /// Runs before Start and chooses the mode from saved prefs. Start then reads stageNumber,
    /// stageMission and timeLeft, so this order matters.
    /// </summary>
    void Awake()
    {
        // A missing or 0 Tutorial pref means the tutorial has not been finished. TutorialDone or
        // ExitTutorial stores 1 to end it.
        if (PlayerPrefs.GetInt("Tutorial", 0) == 0)
        {
            tutorialMode = true;
            pauseUI.SetActive(false);
            topUI.SetActive(false);
            healthUI.SetActive(false);
            goldUI.SetActive(false);
            bulletUI.SetActive(false);
            zoomUI.SetActive(false);
            fireUI.SetActive(false);
            jumbUI.SetActive(false);
            reloadUI.SetActive(false);
            grenadeUI.SetActive(false);
            itemSelectUI.SetActive(false);
            // Storing 0 makes the sensitivity code further down reset to 1 for the tutorial.
            PlayerPrefs.SetFloat("SENSITIVITY", 0);
            PlayerPrefs.Save();
            // Auto fire is forced off for the tutorial because Start reads the autoFire pref to
            // set the fire button.
            if (PlayerPrefs.GetInt("autoFire") == 1)
            {
                PlayerPrefs.SetInt("autoFire", 0);
            }
        } else
        {
            // Normal play path. The chosen mode fills missionLabel and the reward and timer values
            // used later.
            bossAlertFlag = false;
            stageNumber = PlayerPrefs.GetInt("S_STAGE"); //선택된 스테이지 확인
            Debug.Log("Stage Number = " + stageNumber);
            stageLevel = PlayerPrefs.GetInt("Difficulty"); //선택된 스테이지 레벨 확인
            // Overrides the saved selection so the first stage runs on easy.
            if (testMode)
            {
                stageNumber = 0;
                stageLevel = 0;
            }
            //-------Get Stage Mission--------
            if (stageNumber == 5) //무한 생존
            {
                // Endless mode has no kill target; Update calls CheckInfinityModeMission instead
                // of CheckMission.
                infinityMode = true;
                missionLabel.text = "Kill Zombies And Survive!";
            } else if (stageNumber == 6)
            {
                // Each defence difficulty sets its reward and countdown length. For example, level
                // 2 gives 480 s, shown as 8:00. The label text is picked from the Language pref
                // values 1 to 5, and any other value leaves the scene's own text.
                defenceMode = true;
                switch (stageLevel)
                {
                    case 0:
                        stageReward = 5000;
                        timeLeft = 240;
                        switch (PlayerPrefs.GetInt("Language"))
                        {
                            /* English */
                            case 1:
                                missionLabel.text = "Protect Beacon during 8 minutes And Survive!";
                                break;
                            /* Korean */
                            case 2:
                                missionLabel.text = "정화기를 8분동안 보호하고 살아남으시오!";
                                break;
                            /* Japanese */
                            case 3:
                                missionLabel.text = "8分の間、浄化器を守って生き残ろう!";
                                break;
                            /* Chinese */
                            case 4:
                                missionLabel.text = "防守净化器8分钟, 要生存到最后时刻!";
                                break;
                            /* Thai */
                            case 5:
                                missionLabel.text = "ปกป้อง Beacon ในช่วง 8 นาทีและ อยู่รอด!";
                                break;
                        }
                        break;
                    case 1:
                        stageReward = 7500;
                        timeLeft = 250;
                        switch (PlayerPrefs.GetInt("Language"))
                        {
                            /* English */
                            case 1:
                                missionLabel.text = "Protect Beacon during 8 minutes And Survive!";
                                break;
                            /* Korean */
                            case 2:
                                missionLabel.text = "정화기를 8분동안 보호하고 살아남으시오!";
                                break;
                            /* Japanese */
                            case 3:
                                missionLabel.text = "8分の間、浄化器を守って生き残ろう!";
                                break;
                            /* Chinese */
                            case 4:
                                missionLabel.text = "防守净化器8分钟, 要生存到最后时刻!";
                                break;
                            /* Thai */
                            case 5:
                                missionLabel.text = "ปกป้อง Beacon ในช่วง 8 นาทีและ อยู่รอด!";
                                break;
                        }
                        break;
                    case 2:
                        stageReward = 9000;
                        timeLeft = 480;
                        switch (PlayerPrefs.GetInt("Language"))
                        {
                            /* English */
                            case 1:
                                missionLabel.text = "Protect Beacon during 8 minutes And Survive!";
                                break;
                            /* Korean */
                            case 2:
                                missionLabel.text = "정화기를 8분동안 보호하고 살아남으시오!";
                                break;
                            /* Japanese */
                            case 3:
                                missionLabel.text = "8分の間、浄化器を守って生き残ろう!";
                                break;
                            /* Chinese */
                            case 4:
                                missionLabel.text = "防守净化器8分钟, 要生存到最后时刻!";
                                break;
                            /* Thai */
                            case 5:
                                missionLabel.text = "ปกป้อง Beacon ในช่วง 8 นาทีและ อยู่รอด!";
                                break;
                        }
                        break;
                    case 3:
                        stageReward = 10500;
                        timeLeft = 360;
                        switch (PlayerPrefs.GetInt("Language"))
                        {
                            /* English */
                            case 1:
                                missionLabel.text = "Protect Beacon during 8 minutes And Survive!";
                                break;
                            /* Korean */
                            case 2:
                                missionLabel.text = "정화기를 8분동안 보호하고 살아남으시오!";
                                break;
                            /* Japanese */
                            case 3:
                                missionLabel.text = "8分の間、浄化器を守って生き残ろう!";
                                break;
                            /* Chinese */
                            case 4:
                                missionLabel.text = "防守净化器8分钟, 要生存到最后时刻!";
                                break;
                            /* Thai */
                            case 5:
                                missionLabel.text = "ปกป้อง Beacon ในช่วง 8 นาทีและ อยู่รอด!";
                                break;
                        }
                        break;
                    case 4:
                        stageReward = 15000;
                        timeLeft = 420;
                        switch (PlayerPrefs.GetInt("Language"))
                        {
                            /* English */
                            case 1:
                                missionLabel.text = "Protect Beacon during 8 minutes And Survive!";
                                break;
                            /* Korean */
                            case 2:
                                missionLabel.text = "정화기를 8분동안 보호하고 살아남으시오!";
                                break;
                            /* Japanese */
                            case 3:
                                missionLabel.text = "8分の間、浄化器を守って生き残ろう!";
                                break;
                            /* Chinese */
                            case 4:
                                missionLabel.text = "防守净化器8分钟, 要生存到最后时刻!";
                                break;
                            /* Thai */
                            case 5:
                                missionLabel.text = "ปกป้อง Beacon ในช่วง 8 นาทีและ อยู่รอด!";
                                break;
                        }
                        break;
                }
            }
             else
            {
                // Kill-count missions read their target and reward from the missionMgr entry for
                // stageNumber at the chosen difficulty. Level 3 leaves stageMission and
                // stageReward as they were.
                infinityMode = false;
                defenceMode = false;
                switch (stageLevel)
                {
                    case 0:
                        bossDropItemCount = 2;
                        stageMission = missionMgr.missionManager[stageNumber].easy.mission;
                        stageReward = missionMgr.missionManager[stageNumber].easy.reward;
                        Debug.Log("Easy Mode - " + missionMgr.missionManager[stageNumber].stageName + ", Reward - " + stageReward);
                        missionLabel.text = "Kill " + stageMission + " Zombies And Survive!";
                        break;
                    case 1:
                        bossDropItemCount = 2;
                        stageMission = missionMgr.missionManager[stageNumber].noraml.mission;
                        stageReward = missionMgr.missionManager[stageNumber].noraml.reward;
                        Debug.Log("Normal Mode - " + missionMgr.missionManager[stageNumber].stageName + ", Reward - " + stageReward);
                        missionLabel.text = "Kill " + stageMission + " Zombies And Survive!";
                        break;
                   case 2:
                        bossDropItemCount = 3;
                        stageMission = missionMgr.missionManager[stageNumber].hard.mission;
                        stageReward = missionMgr.missionManager[stageNumber].hard.reward;
                        Debug.Log("Hard Mode - " + missionMgr.missionManager[stageNumber].stageName + ", Reward - " + stageReward);
                        missionLabel.text = "Kill " + stageMission + " Zombies And Survive!";
                        break;
                    case 3:
                        Debug.Log("Extreme Mode");
                        bossDropItemCount = 3;
                        missionLabel.text = "Kill Zombies And Survive!";
                        break;
                }
            }
           
        }

        // Applies the saved audio choices. BGMOn, BGMOff, EffectOn and EffectOff also write both
        // keys of their pair back, keeping them consistent.
        if (PlayerPrefs.GetInt("bgmoff") == 0)
        {
            BGMOn();
        } else
        {
            BGMOff();
        }

        if (PlayerPrefs.GetInt("effectoff") == 0)
        {
            EffectOn();
        }
        else
        {
            EffectOff();
        }

        // Shadows default to off when the pref has never been set.
        if (PlayerPrefs.GetInt("Shadow", 0) == 0)
        {
            ShadowOff();
        } else
        {
            ShadowOn();
        }

        // Kept separately from stageNumber, so testMode does not change the leaderboard or
        // result-panel layout picked from it.
        stage = PlayerPrefs.GetInt("S_STAGE");
        gameManageAudio = GetComponent<AudioSource>();

        maximumSensitivityValue = 5.0f;

        // This local hides the field; the field is assigned through this.sensitivityValue below.
        float sensitivityValue = PlayerPrefs.GetFloat("SENSITIVITY");

        // An unset value (0), or the value the tutorial stored, becomes 1 and is saved straight
        // away.
        if (sensitivityValue <= 0)
        {
            sensitivityValue = 1;
            PlayerPrefs.SetFloat("SENSITIVITY", sensitivityValue);
            PlayerPrefs.Save();
            this.sensitivityValue = sensitivityValue;
        } else
        {
            this.sensitivityValue = PlayerPrefs.GetFloat("SENSITIVITY");
        }

        // The slider shows the stored value as a fraction; for example, sensitivity 3 gives 3 / 5
        // = 0.6.
        sensitivitySlider.value = this.sensitivityValue / maximumSensitivityValue;

        PlayerPrefs.Save();

        if (tutorialMode) //튜토리얼 모드 들어온 순간 튜토리얼 루틴을 위한 Coroutine함수 실행
        {
            StartCoroutine(FirstTutorial());
        }
    }

    /// <summary>
    /// Called each frame from Update. Each block hides the finished step's prompt and starts the
    /// next step's coroutine, and its private guard keeps it from running again while the done flag
    /// stays true.
    /// </summary>
    void CheckTutorialDone()
    {
        if (tutorialMode) //튜토리얼 모드 체크
        {
            if (firstTutorialDone && !first)  // 1차 튜토리얼을 마쳤을 시
            {
                firstLabel.SetActive(false); // 텍스트 삭제
                Destroy(checkLeft);          // 왼쪽 체크 박스 삭제
                Destroy(checkRight);         // 오른쪽 체크 박스 삭제
                StartCoroutine(Second1Tutorial()); // 2차 움직임 튜토리얼 실행
                first = true;  // 한번만 실행되도록 True값 변경
            }

            if (second1TutorialDone && !second1)  // 2차 1튜토리얼을 마쳤을 시
            {
                second1Label.SetActive(false); // 텍스트 삭제
                Destroy(second1CheckBox);          // 체크 박스 삭제                
                StartCoroutine(Second2Tutorial()); // 2차 튜토리얼 실행
                second1 = true;  // 한번만 실행되도록 True값 변경
            }

            if (second2TutorialDone && !second2)  // 2차 2튜토리얼을 마쳤을 시
            {
                second2Label.SetActive(false); // 텍스트 삭제
                Destroy(second2CheckBox);          // 체크 박스 삭제
                gate1.GetComponent<Animation>().Play("Open");      //Gate Open         
                sensitivityWarningLabel.SetActive(false);
                StartCoroutine(ThirdTutorial()); // 3차 튜토리얼 실행
                second2 = true;  // 한번만 실행되도록 True값 변경
            }

            if (third1TutorialDone && !third1)  // 3차 1튜토리얼을 마쳤을 시
            {
                third2Label.SetActive(false);
                third2_1Sprite.SetActive(false);
                third2_2Sprite.SetActive(false);
                StartCoroutine(Third2Tutorial());
                third1 = true;  // 한번만 실행되도록 True값 변경
            }

            if (third2TutorialDone && !third2)  // 3차 2튜토리얼을 마쳤을 시
            {
                third3Label.SetActive(false);
                third3_1Sprite.SetActive(false);
                gate2.GetComponent<Animation>().Play("Open");
                StartCoroutine(FourthTutorial());
                third2 = true;  // 한번만 실행되도록 True값 변경
            }

            if (fourthTutorialDone && !fourth)  // 4차 튜토리얼을 마쳤을 시
            {
                autoTargetLabel.SetActive(false);
                autoTargetArrow.SetActive(false);             
                fourth = true;  // 한번만 실행되도록 True값 변경
                StartCoroutine(ShowWellDone());
            }
        }
    }

    /// <summary>
    /// Shows the gem message, then after one scaled second starts TutorialDone. The fourth check is
    /// already true when CheckTutorialDone starts this.
    /// </summary>
    IEnumerator ShowWellDone()
    {
        if (fourth)
        {
            getGemLabel.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            StartCoroutine(TutorialDone());
        }
    }

    /// <summary>
    /// Grants 20 gems and saves them before marking the tutorial finished and turning auto fire off
    /// in prefs. After 1.5 scaled seconds it returns to the Lobby scene.
    /// </summary>
    IEnumerator TutorialDone()
    {
        Singleton<DataManagers>.Instance.gameData.GEM += 20;
        Singleton<DataManagers>.Instance.SaveData();
        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.SetInt("autoFire", 0);
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("Lobby");
    }

    /// <summary>
    /// Each tutorial step coroutine only activates its prompt; the single yield lets it be started
    /// with StartCoroutine.
    /// </summary>
    IEnumerator FirstTutorial()
    {
        firstLabel.SetActive(true);
        yield return 0;
    }

    IEnumerator Second1Tutorial()
    {
        second1Label.SetActive(true);
        yield return 0;
    }

    IEnumerator Second2Tutorial()
    {
        second2Label.SetActive(true);
        yield return 0;
    }

    IEnumerator ThirdTutorial()
    {
        thirdLabel.SetActive(true);
        yield return 0;
    }

    IEnumerator Third1Tutorial()
    {
        Debug.Log("3-2");
        third3Label.SetActive(true);
        yield return 0;
    }

    IEnumerator Third2Tutorial()
    {
        third3Label.SetActive(true);
        third3_1Sprite.SetActive(true);
        yield return 0;
    }

    IEnumerator FourthTutorial()
    {
        fourthLabel.SetActive(true);
        fourthTutorialStart = true;
        yield return 0;

    }

    /// <summary>
    /// Starts the defence countdown: it clears stop so Update decrements timeLeft, and starts the
    /// label refresh loop.
    /// </summary>
    public void StartTimer(float from)
    {
        stop = false;
        timeLeft = from;
        StartCoroutine(updateCoroutine());
    }
    /// <summary>
    /// Redraws the clock every 0.2 scaled seconds from the minutes and seconds that Update
    /// computes, so the label can lag the countdown by up to that long.
    /// </summary>
    IEnumerator updateCoroutine()

    {
        while (!stop)
        {
            scoreLabel.text = string.Format("{0:0}:{1:00}", minutes, seconds);
            yield return new WaitForSeconds(0.2f);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Caps the frame rate at 60, which also caps how often Update runs its checks.
        Application.targetFrameRate = 60;
        
        // Starts each session with no collected materials, so nothing from a previous run is
        // counted again.
        blocks.Clear();

        m0 = 0;
        m1 = 0;
        m2 = 0;
        m3 = 0;
        m4 = 0;
        m5 = 0;
        m6 = 0;
        m10 = 0;
        m15 = 0;
        m20 = 0;
        // Any nonzero stored value means auto fire is on.
        int autoFire = PlayerPrefs.GetInt("autoFire");
        if (autoFire == 0)
        {
            this.autoFire = false;
        }
        else
        {
            this.autoFire = true;
        }
        // The tutorial keeps the HUD it set up in Awake, so the auto fire sprite and ammo ad
        // button are left alone.
        if(!tutorialMode) { 
            if (this.autoFire)
            {
                GameObject.Find("Auto_Background").GetComponent<UISprite>().spriteName = "Auto_On1";
                fireButton.gameObject.SetActive(false);
            }
            else
            {
                GameObject.Find("Auto_Background").GetComponent<UISprite>().spriteName = "Auto_Off1";
                fireButton.gameObject.SetActive(true);
            }

            adBulletButton.SetActive(false);
        }

        TCKInput.SetSensitivity("Touchpad", sensitivityValue); //setting창에서 저장 했던 sensitivity값을 Touchpad에 다시 설정해줘야 한다.

        // Initial score text. Endless mode shows plain kills, defence starts the clock instead,
        // and other modes show kills over the target, for example "0/30".
        if (stageNumber == 5) //생존 모드일 때 
        {
            scoreLabel.text = killCount.ToString();
        } else if (stageNumber == 6)
        {
            // Uses the countdown length that Awake chose for the difficulty.
            StartTimer(timeLeft);
        }
        else //그 외
        {
            scoreLabel.text = killCount.ToString() + "/" + stageMission.ToString();
        }

        SetShadowUI();

        //상태 메세지 보여주기 코루틴 함수 시작
        StartCoroutine("SetStartMessage");
    }

    /// <summary>
    /// Gives the start banners four scaled seconds before play begins; state becomes PLAY only
    /// here.
    /// </summary>
    IEnumerator SetStartMessage()
    {
        // 4초가 지난 후
        yield return new WaitForSeconds(4.0f);
        // 메시지를 숨긴다
        gameOverSprite.gameObject.SetActive(false);

        if(!tutorialMode)
        {
            missionClearSprite.gameObject.SetActive(false);
        }



        // 플레이 상태로 변경한다
        state = GAME_STATE.PLAY;
    }

    /// <summary>
    /// Waits one second, then rewinds the fade tween, re-enables it and hides the label, so the
    /// next activation plays the fade from the start.
    /// </summary>
    public void FinishiKillLabel()
    {
        StartCoroutine(SetKillLabel());
    }

    IEnumerator SetKillLabel()
    {
        yield return new WaitForSeconds(1.0f);

        kill20Zombies.GetComponent<TweenAlpha>().ResetToBeginning();
        kill20Zombies.GetComponent<TweenAlpha>().enabled = true; // 타입의 형이 bool이기 때문에 gameObject를 뺌
        kill20Zombies.SetActive(false);
    }

    public void FinishiBossKillLabel()
    {
        StartCoroutine(SetBossKillLabel());
    }

    IEnumerator SetBossKillLabel()
    {
        yield return new WaitForSeconds(1.0f);

        killBoss.GetComponent<TweenAlpha>().ResetToBeginning();
        killBoss.GetComponent<TweenAlpha>().enabled = true; // 타입의 형이 bool이기 때문에 gameObject를 뺌
        killBoss.SetActive(false);
    }

    /// <summary>
    /// After one second, hides the mission pop-up and refreshes the HUD labels.
    /// </summary>
    public void FinishPopUp()
    {
        StartCoroutine(MissionPopUp());
    }

    IEnumerator MissionPopUp()
    {
        yield return new WaitForSeconds(1.0f);
    
        missionPopUp.SetActive(false);

        UpdateStatusLabel();
    }

    /// <summary>
    /// Endless-mode milestone check. For example, with an interval of 20, reaching 20 kills raises
    /// bossLevelForExtremeMode and shows the kill banner; extremeModeOn then blocks more increments
    /// until it is cleared.
    /// </summary>
    void CheckInfinityModeMission()
    {
        if (killCount > 0 && killCount % extremeModeKillCount == 0 && !extremeModeOn)
        {
            Debug.Log("Kill_Count - " + killCount);
            bossLevelForExtremeMode++;
            Debug.Log("bossLevelForExtremeMode - " + bossLevelForExtremeMode);
            extremeModeOn = true;
            kill20Zombies.SetActive(true);
        }
    }

    /// <summary>
    /// Triggers the boss phase by raising bossModeOn, which stops Update from calling this again.
    /// Difficulties 0 to 2 trigger once killCount reaches stageMission.
    /// </summary>
    void CheckMission()
    {
        if(infinityMode || defenceMode)
        {
            return;
        }

        switch (stageLevel)
        {
            case 0:
                if (killCount >= stageMission)
                {
                    bossAlertLabel.SetActive(true);
                    // Priority 0 is the highest AudioSource priority, so the alert is not culled
                    // when many sounds play.
                    GetComponent<AudioSource>().priority = 0;
                    GetComponent<AudioSource>().PlayOneShot(bossAlertSound, 1.0f);
                    bossAlertFlag = true;
                    bossModeOn = true;
                }
                break;

            case 1:
                if (killCount >= stageMission)
                {
                    bossAlertLabel.SetActive(true);
                    GetComponent<AudioSource>().priority = 0;
                    GetComponent<AudioSource>().PlayOneShot(bossAlertSound, 1.0f);
                    bossAlertFlag = true;
                    bossModeOn = true;
                }
                break;
            case 2:
                if (killCount >= stageMission)
                {
                    bossAlertLabel.SetActive(true);
                    GetComponent<AudioSource>().priority = 0;
                    GetComponent<AudioSource>().PlayOneShot(bossAlertSound, 1.0f);
                    bossAlertFlag = true;
                    bossModeOn = true;
                }
                break;
            case 3:
                // Extreme difficulty repeats the boss at every nonzero multiple of the interval,
                // for example 20, 40, 60, each after bossModeOn has been cleared.
                if (killCount > 0 && killCount % extremeModeKillCount == 0)
                {
                    bossAlertLabel.SetActive(true);
                    GetComponent<AudioSource>().PlayOneShot(bossAlertSound, 1.0f);
                    bossAlertFlag = true;
                    bossModeOn = true;
                    bossLevelForExtremeMode++;
                    kill20Zombies.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Ends a defence session. Update then saves the clear and shows the result in the same frame,
    /// because the countdown calls this directly.
    /// </summary>
    public void DefenceModeMissionClear()
    {
        state = GAME_STATE.MISSIONCLEAR;
    }

    /// <summary>
    /// Records a clear of the current difficulty in saved data and then sets MISSIONCLEAR for
    /// Update to process. Difficulty 3 saves nothing here.
    /// </summary>
    public void ClearMission()
    {
        bossAlertLabel.SetActive(false);
        switch (stageLevel)
        {
            case 0:
                Debug.Log("StageNumober - " + stageNumber);
                Singleton<DataManagers>.Instance.gameData.easy[stageNumber] = true;
                // An easy clear also unlocks a StageClear slot: stage 0 unlocks 1, 1 unlocks 2, 2
                // unlocks 3, 3 unlocks 4, 4 unlocks 7, and 7 unlocks 8. Other stages unlock
                // nothing.
                switch(stageNumber)
                {
                    case 0:
                        Singleton<DataManagers>.Instance.gameData.StageClear[1] = 1;
                        Debug.Log("Military Open");
                        break;
                    case 1:
                        Singleton<DataManagers>.Instance.gameData.StageClear[2] = 1;
                        Debug.Log("Desert Open");
                        break;
                    case 2:
                        Singleton<DataManagers>.Instance.gameData.StageClear[3] = 1;
                        Debug.Log("Warehouse Open");
                        break;
                    case 3:
                        Singleton<DataManagers>.Instance.gameData.StageClear[4] = 1;
                        Debug.Log("Factory Open");
                        break;

                    case 4:
                        Singleton<DataManagers>.Instance.gameData.StageClear[7] = 1;
                        Debug.Log("BlockadeCity Open");
                        break;

                    case 7:
                        Singleton<DataManagers>.Instance.gameData.StageClear[8] = 1;
                        Debug.Log("Temple of Japen Open");
                        break;
                }
                
                Debug.Log("Saved");
                Singleton<DataManagers>.Instance.SaveData();
                break;

            case 1:
                Singleton<DataManagers>.Instance.gameData.normal[stageNumber] = true;
                Singleton<DataManagers>.Instance.SaveData();
                break;

            case 2:
                // A hard clear of stage 7 also sets StageClear slot 7.
                if (stageNumber == 7)
                {
                    Debug.Log("Clear Factory Hard Mode");
                    Singleton<DataManagers>.Instance.gameData.StageClear[7] = 1;
                    Debug.Log("Line of Defence Open");
                }
                Singleton<DataManagers>.Instance.gameData.hard[stageNumber] = true;
                Singleton<DataManagers>.Instance.SaveData();
                break;
        }

        state = GAME_STATE.MISSIONCLEAR;
    }

    /// <summary>
    /// Shows the clear banner, plays the end clip when effects are on, and starts the GameOver
    /// coroutine by name for the result panel.
    /// </summary>
    public void showMissionClearMessage()
    {
        missionClearSprite.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("GameEFFECT") == 0)
        {
            gameManageAudio.PlayOneShot(gameOverClip);// AudioSource*를 츨력한 다음 
        }
        StartCoroutine("GameOver");
    }

    // Update is called once per frame
    void Update()
    {
        //게임 오버 상태인지 체크
        if (gameOverFlag || missionClearFlag)
        {
            // Once the session has ended, nothing below runs, including the Escape key handling.
            return;
        }

        CheckTutorialDone();

        // CheckMission returns at once in endless or defence mode. Here it is also skipped during
        // the tutorial and while a boss is already triggered.
        if (!infinityMode || !defenceMode)
        {
            if(!tutorialMode && !bossModeOn)
            {
                CheckMission();
            }
            
        }

        if (infinityMode && !tutorialMode)
        {
            CheckInfinityModeMission();
        }

        // The defence countdown uses scaled time, so it freezes whenever timeScale is 0.
        if (defenceMode)
        {
            if (stop)
            {
                return;
            }
            timeLeft -= Time.deltaTime;
            minutes = Mathf.Floor(timeLeft / 60);
            seconds = timeLeft % 60;
            // The seconds clamp keeps the formatted clock from showing 60. For example, timeLeft
            // 179.7 gives minutes 2 and seconds 59.7, which would round to "2:60"; clamped it
            // reads "2:59".
            if (seconds > 59) seconds = 59;
            // minutes goes negative only after timeLeft drops below zero. For example, -0.01 / 60
            // floors to -1, so the clock stops showing 0:00.
            if (minutes < 0) //타임아웃
            {
                stop = true;
                minutes = 0;
                seconds = 0;
            }

            // Raises the defence boss flag at every nonzero multiple of 20 kills.
            defenceModeBossCount = killCount;
            if(defenceModeBossCount > 0 && defenceModeBossCount % 20 == 0)
            {
                defenceModeBossOn = true;
            }

            // Runs in the same frame that stop is set, so the clear reaches the state switch below
            // before the stop check can skip it.
            if (timeLeft <= 0)
            {
                DefenceModeMissionClear();
                Debug.Log("Defence Mode Success");
            }
        }

        switch (state)
        {
            //플레이 중일 때
            case GAME_STATE.PLAY:
                // Re-enabled on every PLAY frame, undoing the disable done during PAUSE.
                fptController.enabled = true;

                AmmoCountGUI();
                break;
            //일시정지 중일 때
            case GAME_STATE.PAUSE:
                fptController.enabled = false;
                // Pause runs again on every paused frame outside the tutorial, keeping the panel
                // shown and its option buttons in sync with the prefs.
                if (!tutorialMode)
                {
                    Pause();
                }
                break;

            case GAME_STATE.OVER:
                // Fills the result labels and submits the score once; gameOverFlag then stops
                // Update. The panel itself is shown by the GameOver coroutine.
                UpdateResultLabel();
                gameOverFlag = true;
                break;
                   
            case GAME_STATE.MISSIONCLEAR:

                // Set first, so this branch runs only once, since Update returns early from the
                // next frame on.
                missionClearFlag = true;
                // Defence clears are saved here, because the countdown calls
                // DefenceModeMissionClear rather than ClearMission.
                if (defenceMode)
                {
                    switch (stageLevel)
                    {
                        case 0:
                            Singleton<DataManagers>.Instance.gameData.easy[stageNumber] = true;
                            if(!Singleton<DataManagers>.Instance.gameData.W1_Have[10])
                            {
                                miniGunFlag = true;
                            }
                            break;
                        case 1:
                            Singleton<DataManagers>.Instance.gameData.normal[stageNumber] = true;
                            break;
                        case 2:
                            Singleton<DataManagers>.Instance.gameData.hard[stageNumber] = true;
                            break;
                        case 3:
                            // The top defence level is stored in PlayerPrefs rather than in
                            // DataManagers data.
                            PlayerPrefs.SetInt("DefenceModeLevel5", 1);
                            break;
                    }
                    Singleton<DataManagers>.Instance.SaveData();
                    showMissionClearMessage();
                    UpdateResultLabel();
                }
                else
                {
                    showMissionClearMessage();
                    UpdateResultLabel();
                }
                break;
        }

        // Escape toggles pause in normal play. In the tutorial it always opens the tutorial pause
        // panel, and resuming there needs ResumeTutorial.
        if (Input.GetKeyDown(KeyCode.Escape)) //anddorid back key & pc escape key
        {
            if (tutorialMode)
            {
                PauseTutorial();
                Debug.Log("TutorialPause");
            }
            else
            {
                if (state == GAME_STATE.PAUSE)
                {
                    Resume();
                    Debug.Log("Resume");
                }
                else if (state == GAME_STATE.PLAY)
                {
                    Pause();
                    Debug.Log("pause");
                }
            }

        }

    }

    /// <summary>
    /// One-shot guards so each digit-count shift of the coin sprite happens only once per scene
    /// load.
    /// </summary>
    bool flag1 = false, flag2 = false, flag3 = false, flag4 = false;

    /// <summary>
    /// Refreshes the gold and score labels. Only one else-if branch can run per call, so the sprite
    /// moves -20 at 2 digits and -25 at 3 digits, for a total of -45 at 100 gold. A jump straight
    /// from 9 to 150 applies only the 3-digit shift. At 6 or more digits the sprite no longer
    /// moves.
    /// </summary>
    public void UpdateStatusLabel()
    {
        string tempGold = string.Empty + goldCount.ToString();

        coinLabel.text = tempGold.ToString();

        if (tempGold.Length > 1 && tempGold.Length < 3 && flag1 == false)
        {
            coinSprite.transform.localPosition = new Vector3(coinSprite.transform.localPosition.x + -20, coinSprite.transform.localPosition.y, coinSprite.transform.localPosition.z);
            flag1 = true;
        }
        else if (tempGold.Length > 2 && tempGold.Length < 4 && flag2 == false)
        {
            coinSprite.transform.localPosition = new Vector3(coinSprite.transform.localPosition.x + -25, coinSprite.transform.localPosition.y, coinSprite.transform.localPosition.z);
            flag2 = true;
        }
        else if (tempGold.Length > 3 && tempGold.Length < 5 && flag3 == false)
        {
            coinSprite.transform.localPosition = new Vector3(coinSprite.transform.localPosition.x + -25, coinSprite.transform.localPosition.y, coinSprite.transform.localPosition.z);
            flag3 = true;
        }
        else if (tempGold.Length > 4 && tempGold.Length < 6 && flag4 == false)
        {
            coinSprite.transform.localPosition = new Vector3(coinSprite.transform.localPosition.x + -30, coinSprite.transform.localPosition.y, coinSprite.transform.localPosition.z);
            flag4 = true;
        }

        // The defence stage leaves scoreLabel to the clock, and extreme difficulty shows plain
        // kills because it has no target.
        if (stageNumber == 5) //생존 모드일 때 
        {
            scoreLabel.text = killCount.ToString();
        }
        else if (stageNumber == 6) { }
        else //그 외
        {
            if (stageLevel == 3)
            {
                scoreLabel.text = killCount.ToString();
            }
            else
            {
                scoreLabel.text = killCount.ToString() + "/" + stageMission.ToString();
            }

        }
    }

    /// <summary>
    /// Fills the result labels. The stage reward is shown only after a clear, and playTime is
    /// truncated to whole seconds since the level loaded.
    /// </summary>
    void UpdateResultLabel()
    {
        monsterCountLabel.text = killCount.ToString();
        goldCountLabel.text = goldCount.ToString();
        if(missionClearFlag)
        {
            rewardGoldLabel.text = stageReward.ToString();
        }
        playTime = (long)Time.timeSinceLevelLoad;
        playTimeLabel.text = ConvertTime(playTime);

        SendGameResult();
    }

    /// <summary>
    /// Submits killCount to the leaderboard for the saved stage, only when signed in to Play Games
    /// services. Stage values outside 0 to 7 submit nothing.
    /// </summary>
    void SendGameResult()
    {
        if(PlayGameServices.isSignedIn())
        {
            switch (stage)
            {
                case 0:
                    PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_MILITARY", killCount);
                    break;

                case 1:
                    PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_DESERT", killCount);
                    break;

                case 2:
                    PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_WAREHOUSE", killCount);
                    break;

                case 3:
                    PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_FACTORY", killCount);
                    break;

                case 4:
                    PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_CITY", killCount);
                    break;

                case 5:
                    PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_DEAD", killCount);
                    break;

                case 6:
                    PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_JAPEN", killCount);
                    break;

                case 7:
                    PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_BOSS", killCount);
                    break;
            }
        }
    }

    /// <summary>
    /// Formats whole seconds as hh:mm:ss. For example, 3725 gives 1 hour, 2 minutes and 5 seconds,
    /// shown as "01:02:05".
    /// </summary>
    string ConvertTime(long time)
    {
        long hour = 0;
        long min = 0;
        long sec = 0;

        hour = time / 3600;
        min = time % 3600 / 60;
        sec = time % 3600 % 60;

        string resulTime = hour.ToString("D2") + ":" + min.ToString("D2") + ":" + sec.ToString("D2");
        return resulTime;
    }

    /// <summary>
    /// Grants weapon slot 10 in W1_Have and saves it, so later easy defence clears no longer set
    /// miniGunFlag.
    /// </summary>
    public void CloseMiniGunUI()
    {
        Debug.Log("Close Minigun Panel");
        Singleton<DataManagers>.Instance.gameData.W1_Have[10] = true;
        Singleton<DataManagers>.Instance.SaveData();

        miniGunUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Toggles auto fire and swaps the fire button. The choice is written to prefs without
    /// PlayerPrefs.Save, so it is persisted by a later Save call or a normal app exit.
    /// </summary>
    public void AutoFire()
    {
        this.autoFire = !this.autoFire;
        if (this.autoFire)
        {
            GameObject.Find("Auto_Background").GetComponent<UISprite>().spriteName = "Auto_On1";
            fireButton.gameObject.SetActive(false);
        }
        else
        {
            GameObject.Find("Auto_Background").GetComponent<UISprite>().spriteName = "Auto_Off1";
            fireButton.gameObject.SetActive(true);
        }

        int autoFire;
        if (this.autoFire)
        {
            autoFire = 1;
        }
        else
        {
            autoFire = 0;
        }

        PlayerPrefs.SetInt("autoFire", autoFire);
    }

    /// <summary>
    /// Runs each PLAY frame for primary, secondary and melee weapon types. It clamps a negative
    /// reserve to 0 before formatting the label, for example "12/0".
    /// </summary>
    public void AmmoCountGUI()
    {
        if (gunHandler.wType == WEAPON_TYPE.PRIMARY_WEAPON || gunHandler.wType == WEAPON_TYPE.SECONDARY_WEAPON || gunHandler.wType == WEAPON_TYPE.MELEE_WEAPON) //생성된 탄창에서 서브건을 사용할 시 리로드는 하지 않아도 되고, 나머지 총들은 리로드가 필요해 구분해야 한다.
        {
            if (gunHandler.GetCurrentWeapon().allBulletCount <= 0)
            {
                gunHandler.GetCurrentWeapon().allBulletCount = 0;
            }

            bulletLabel.text = gunHandler.GetCurrentWeapon().bulletCount.ToString() + "/" + gunHandler.GetCurrentWeapon().allBulletCount.ToString();

            if (!tutorialMode)
            {
                // The ammo ad is offered only for a non-melee weapon with both loaded and reserve
                // rounds at zero, and only before the ad has been used. If no ad is ready, the
                // button is left as it was.
                if (gunHandler.GetCurrentWeapon().wType != WEAPON_TYPE.MELEE_WEAPON && gunHandler.GetCurrentWeapon().allBulletCount <= 0 && gunHandler.GetCurrentWeapon().bulletCount <= 0 && getBulletAD == false)
                {
                    if (UNITYAD.isADReady())
                    {
                        adBulletButton.SetActive(true);
                    }
                }
                else
                {
                    adBulletButton.SetActive(false);
                }
            }
        }
    }

    public void SetHeadShotLabel()
    {
        Debug.Log("!");
    }

    /// <summary>
    /// Saves the slider position as a whole-number sensitivity. For example, 0.62 × 5 = 3.1 rounds
    /// to 3, and the label shows "3".
    /// </summary>
    public void OnValueChanged()
    {
        float value = Mathf.Round(sensitivitySlider.value * maximumSensitivityValue * 1.0f) / 1.0f;
        sensitivityValue = value;
        sensitivityLabel.text = (sensitivitySlider.value * maximumSensitivityValue).ToString("f0");
       
        PlayerPrefs.SetFloat("SENSITIVITY", value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Pauses the tutorial: time stops and the tutorial panel opens instead of the normal pause
    /// panel.
    /// </summary>
    public void PauseTutorial()
    {
        state = GAME_STATE.PAUSE;
        tutorialPanel.gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Marks the tutorial as finished without the gem reward of TutorialDone and returns to the
    /// Lobby scene.
    /// </summary>
    public void ExitTutorial()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.SetInt("autoFire", 0);
        
        SceneManager.LoadScene("Lobby");
    }

    public void ResumeTutorial()
    {
        tutorialPanel.gameObject.SetActive(false);
        state = GAME_STATE.PLAY;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Stopping time freezes deltaTime-based logic and scaled-time coroutines until Resume sets
    /// timeScale back to 1.
    /// </summary>
    public void Pause() //Pause시 일시 정지 할 변수 할당
    {
        state = GAME_STATE.PAUSE;
        pausePanel.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("S_STAGE") == 5)
        {            
            shadowLabel.gameObject.SetActive(false);
        }
        else
        {
            SetShadowUI();
        }
        SetBgmUI();
        SetEffectUI();

        Time.timeScale = 0; //시간을 정지한다.
    }

    public void Resume()
    {
        pausePanel.gameObject.SetActive(false);
        state = GAME_STATE.PLAY;
        Time.timeScale = 1; // Time Scale 다시 시작한다
    }

    /// <summary>
    /// Leaves from the pause menu before GameOver has run, so the materials and play time are
    /// credited here.
    /// </summary>
    public void Quit() //Qutit 버튼 누르면 SelectScene으로 넘어감
    {
        if(testMode == false)
        {
            // Quit is on the pause menu, before the result has timed the run.
            playTime = (long)Time.timeSinceLevelLoad;
            foreach (string item in blocks)
            {
                int index;
                // The index comes from the digits after the first character, for example "m15"
                // gives 15; if parsing fails, TryParse leaves it at 0.
                int.TryParse(item.Substring(1), out index);
                Singleton<DataManagers>.Instance.gameData.MAT_Have[index]++;
            }            

            Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER += killCount;
            Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME += (int)playTime;
            Singleton<DataManagers>.Instance.gameData.GOLD += goldCount;

            Singleton<DataManagers>.Instance.SaveData();
        }
        // Saved data is written before the scene changes, so the totals survive even if the
        // loading scene fails.
        SceneManager.LoadScene("Loading_tomapselect");
    }

    /// <summary>
    /// Leaves from the result panel. GameOver has already credited the materials, so only the
    /// kills, time, gold and clear reward are added. Unlike Quit and Restart, it has no testMode
    /// check.
    /// </summary>
    public void GameOverQuit()
    {
        Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER += killCount;
        Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME += (int)playTime;
        Singleton<DataManagers>.Instance.gameData.GOLD += goldCount;
        
        if (missionClearFlag)
        {
            Singleton<DataManagers>.Instance.gameData.GOLD += stageReward;
        }
        Singleton<DataManagers>.Instance.SaveData();

        SceneManager.LoadScene("Loading_tomapselect");
            
    }

    /// <summary>
    /// Adds the session totals the same way as the quit paths, then reloads the current scene.
    /// </summary>
    public void Restart()
    {

        if (testMode == false)
        {
            // From the result panel, GameOver has already credited the materials and timed the
            // run; from the pause menu, neither is done yet.
            if (!gameOverFlag && !missionClearFlag)
            {
                playTime = (long)Time.timeSinceLevelLoad;
                foreach (string item in blocks)
                {
                    int index;
                    int.TryParse(item.Substring(1), out index);
                    Singleton<DataManagers>.Instance.gameData.MAT_Have[index]++;
                }
            }

            Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER += killCount;
            Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME += (int)playTime;
            Singleton<DataManagers>.Instance.gameData.GOLD += goldCount;

            if (missionClearFlag)
            {
                Singleton<DataManagers>.Instance.gameData.GOLD += stageReward;
            }
            Singleton<DataManagers>.Instance.SaveData();
        }
       
        // Clears the double-gold pref so the next run does not start already doubled.
        doubleGoldSprite.SetActive(false);
        PlayerPrefs.SetInt("DOUBLEGOLDBYAD", 0);
        resultPanel.gameObject.SetActive(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name); //현재 레벨 재호출
        // The scene load takes effect later in the frame, so this still runs. timeScale carries
        // over between scenes, so a pause or the result panel would otherwise leave the new run
        // frozen.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Shows the game over banner, plays the end clip when effects are on, and starts the same
    /// GameOver coroutine used for a clear.
    /// </summary>
    public void showGameOverMessage()
    {
        gameOverSprite.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("GameEFFECT") == 0)
        {
            gameManageAudio.PlayOneShot(gameOverClip);// AudioSource*를 츨력한 다음 
        }        
        
        StartCoroutine("GameOver");
    }

    //결과를 화면에 표시하기 위한 코루틴 함수
    IEnumerator GameOver()
    {
        // Sets up the material icon slots for the stage's drops. Stages 5 and 6 hide the slots and
        // their counts entirely.
        switch (stage)
        {
            case 0:
                m2Blcok.spriteName = "m1";
                m4Blcok.spriteName = "m5";
                m6Blcok.gameObject.SetActive(false);
                break;

            case 1:
                m2Blcok.spriteName = "m15";
                m4Blcok.spriteName = "m5";
                m6Blcok.gameObject.SetActive(false);
                break;

            case 2:
                m2Blcok.spriteName = "m1";
                m4Blcok.spriteName = "m2";
                m6Blcok.gameObject.SetActive(false);
                break;

            case 3:
                m2Blcok.spriteName = "m3";
                m4Blcok.spriteName = "m2";
                m6Blcok.gameObject.SetActive(false);
                break;

            case 4:
                m2Blcok.spriteName = "m3";
                m4Blcok.spriteName = "m6";
                m6Blcok.gameObject.SetActive(false);
                break;

            case 5:
                m2Blcok.gameObject.SetActive(false);
                m4Blcok.gameObject.SetActive(false);
                m6Blcok.gameObject.SetActive(false);
                m2Label.gameObject.SetActive(false);
                m4Label.gameObject.SetActive(false);
                m6Label.gameObject.SetActive(false);
                break;

            case 6:
                m2Blcok.gameObject.SetActive(false);
                m4Blcok.gameObject.SetActive(false);
                m6Blcok.gameObject.SetActive(false);
                m2Label.gameObject.SetActive(false);
                m4Label.gameObject.SetActive(false);
                m6Label.gameObject.SetActive(false);
                break;

            case 7:
                m2Blcok.spriteName = "m1";
                m4Blcok.spriteName = "m2";
                m6Blcok.gameObject.SetActive(true);
                m6Blcok.spriteName = "m4";
                break;
            
        }

        // Counts each collected name and writes its running total to a fixed label. Several names
        // share a label, so it shows the count of whichever of those names was seen last.
        foreach (string item in blocks)
        {
            if (item == "m0")
            {
                m0++;
                m1Label.text = m0.ToString();
            }
            else if (item == "m1")
            {
                m1++;
                m2Label.text = m1.ToString();
            }
            else if (item == "m2")
            {
                m2++;
                m4Label.text = m2.ToString();
            }
            else if (item == "m3")
            {
                m3++;
                m2Label.text = m3.ToString();
            }
            else if (item == "m4")
            {
                m4++;
                m6Label.text = m4.ToString();
            }
            else if (item == "m5")
            {
                m5++;
                m4Label.text = m5.ToString();
            }
            else if (item == "m6")
            {
                m6++;
                m4Label.text = m6.ToString();
            }
            else if (item == "m10")
            {
                m10++;
                m3Label.text = m10.ToString();
            }
            else if (item == "m15")
            {
                m15++;
                m2Label.text = m15.ToString();
            }
            else if (item == "m20")
            {
                m20++;
                m5Label.text = m20.ToString();
            }
            
            // Credits one unit of the material whose index follows the first character, as in Quit
            // and Restart.
            int index;
            int.TryParse(item.Substring(1), out index);
            if (testMode == false)
            {
                Singleton<DataManagers>.Instance.gameData.MAT_Have[index]++;
            }
        }

        // Materials are saved before the four-second wait, so they are kept even if the scene is
        // left during it.
        if (testMode == false)
        {
            Singleton<DataManagers>.Instance.SaveData();
        }
        

        //4초가 지남
        yield return new WaitForSeconds(4.0f); // 4초간 대기 한 후 resutlPanel이 작동 4신전에는 데미지 애니메이션이 출력되는데 그게 시간이 1.67초를 도는 데 거의 2초정도 남긴 것

        // Only a plain game over gets the blood effect, and its reward labels are hidden.
        if (gameOverFlag && state != GAME_STATE.MISSIONCLEAR)
        {
            playerHealth.SetBloodImage(); //GetBlood를 줄이다 모두 줄면 creatBlood() 후 코루틴 함수 종료
            rewardLabel.gameObject.SetActive(false);
            rewardGoldLabel.gameObject.SetActive(false);
        }

        // When the DOUBLEGOLDBYAD pref is 1, gold is doubled here (for example 180 becomes 360)
        // and the pref is reset, so the bonus applies once.
        if (PlayerPrefs.GetInt("DOUBLEGOLDBYAD", 0) == 1)
        {
            ADButton.SetActive(false);
            goldCount = goldCount * 2;
            goldCountLabel.text = goldCount.ToString();
            doubleGoldSprite.SetActive(true);
            PlayerPrefs.SetInt("DOUBLEGOLDBYAD", 0);
        }
        else if (goldCount <= 250 && UNITYAD.isADReady()) // 금화를 2배로 주는 광고 추가
        {
            // Low-gold runs of 250 or less can double their gold by watching an ad, through ShowAD
            // and UpdateGoldCount.
            Debug.Log("ADD GOLD BUTTON");
            ADButton.SetActive(true);
        }
        else
        {
            ADButton.SetActive(false);
            doubleGoldSprite.SetActive(false);
        }

        // The result panel appears only after the wait, leaving time for the end animation.
        resultPanel.gameObject.SetActive(true);

        // The minigun panel appears only after an easy defence clear while the weapon is still
        // missing.
        if(miniGunFlag && stageNumber == 6)
        {
            StartCoroutine(ShowMiniGunPanel());
        }

        // Freezes the game behind the result panel; Restart sets timeScale back to 1.
        Time.timeScale = 0;
    }

    IEnumerator ShowMiniGunPanel()
    {
        Debug.Log("MiniGunPanel");
        miniGunUI.gameObject.SetActive(true);
        yield return 0;
    }

    /// <summary>
    /// Doubles gold after an ad on the result panel, for example 120 becomes 240; ShowAD has
    /// already hidden the button.
    /// </summary>
    public void UpdateGoldCount() //결과창에서 보여준 뒤 gold수 증가시키기
    {
        goldCount = goldCount * 2;
        goldCountLabel.text = goldCount.ToString();
        doubleGoldSprite.SetActive(true);
    }

    /// <summary>
    /// Resumes time stopped by ShowADByBulletButton and refills the reserve to three clips, for
    /// example a 30-round clip gives 90.
    /// </summary>
    public void AddBulletByAD()
    {
        Time.timeScale = 1;
        gunHandler.GetCurrentWeapon().allBulletCount = gunHandler.GetCurrentWeapon().clipCount * 3;
        adBulletFlag = false;
        getBulletAD = true;
    }

    /// <summary>
    /// Resumes time if the ad is cancelled, without granting ammo.
    /// </summary>
    public void CancelAD()
    {
        Time.timeScale = 1;
    }

    public void ShowAD()
    {
        UNITYAD.ViewViedeo();
        ADButton.SetActive(false);
    }

    /// <summary>
    /// Stops time while the video plays and hides the button so it cannot be pressed twice.
    /// </summary>
    public void ShowADByBulletButton()
    {
        Time.timeScale = 0;
        UNITYAD.ViewViedeo();
        adBulletFlag = true;
        adBulletButton.SetActive(false);
    }

    /// <summary>
    /// Writes both music keys: SetBgmUI reads GameBGM while Awake reads bgmoff, and 0 means music
    /// on in both.
    /// </summary>
    public void BGMOn()
    {
        mainBgm.mute = false;
        PlayerPrefs.SetInt("GameBGM", 0);
        PlayerPrefs.SetInt("bgmoff", 0);
        SetBgmUI();
    }

    public void BGMOff()
    {
        mainBgm.mute = true;
        PlayerPrefs.SetInt("GameBGM", 1);
        PlayerPrefs.SetInt("bgmoff", 1);
        SetBgmUI();
    }

    void SetBgmUI()
    {
        if (PlayerPrefs.GetInt("GameBGM") == 0)
        {
            bgmOnButton.gameObject.SetActive(true);
            bgmOffButton.gameObject.SetActive(false);
        } else
        {
            bgmOnButton.gameObject.SetActive(false);
            bgmOffButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A GameEFFECT value of 0 is what lets this class play its end and weapon-switch clips.
    /// </summary>
    public void EffectOn()
    {
        PlayerPrefs.SetInt("GameEFFECT", 0);
        PlayerPrefs.SetInt("effectoff", 0);
        SetEffectUI();
    }
    public void EffectOff()
    {
        PlayerPrefs.SetInt("GameEFFECT", 1);
        PlayerPrefs.SetInt("effectoff", 1);
        SetEffectUI();
    }

    void SetEffectUI()
    {
        if (PlayerPrefs.GetInt("GameEFFECT") == 0)
        {
            effectOnButton.gameObject.SetActive(true);
            effectOffButton.gameObject.SetActive(false);
        }
        else
        {
            effectOnButton.gameObject.SetActive(false);
            effectOffButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Turns on the shadow-casting light and remembers the choice; 1 means on for SetShadowUI and
    /// Awake.
    /// </summary>
    public void ShadowOn()
    {
        shadowLight.SetActive(true);
        PlayerPrefs.SetInt("Shadow", 1);
        SetShadowUI();
    }

    public void ShadowOff()
    {
        shadowLight.SetActive(false);
        PlayerPrefs.SetInt("Shadow", 0);
        SetShadowUI();
    }

    void SetShadowUI()
    {
        if (PlayerPrefs.GetInt("Shadow") == 1)
        {
            shadowOnButton.gameObject.SetActive(true);
            shadowOffButton.gameObject.SetActive(false);
        }
        else
        {
            shadowOnButton.gameObject.SetActive(false);
            shadowOffButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing if the primary weapon is already held. Otherwise it cancels zoom, plays the
    /// switch sound and animation, and swaps the weapon after a delay.
    /// </summary>
    public void FirstWeapon()
    {
        if (gunHandler.wType == WEAPON_TYPE.PRIMARY_WEAPON)
        {
            return;
        }

        fptController.zooming = false;
        if (PlayerPrefs.GetInt("GameEFFECT") == 0)
        {
            GetComponent<AudioSource>().PlayOneShot(changeWeaponClip);// AudioSource*를 츨력한 다음 
        }
        playerAnim.SetTrigger("change_weapon");
        StartCoroutine(ChangeFirstWeapon());
    }

    IEnumerator ChangeFirstWeapon() //SelectMainWeapon()을 실행하기 전에 Weapon을 집는 모션이 실행될 준비할 수 있는 시간을 준 후 실행해야하기 때문
    {
        // The delay uses scaled time, so a switch started just before pausing completes after
        // resuming.
        yield return new WaitForSeconds(0.5f);

        gunHandler.SelectMainWeapon();
    }

    /// <summary>
    /// Same sequence as FirstWeapon, for the secondary weapon.
    /// </summary>
    public void SecondWeapon()
    {
        if (gunHandler.wType == WEAPON_TYPE.SECONDARY_WEAPON)
        {
            return;
        }

        fptController.zooming = false;
        if (PlayerPrefs.GetInt("GameEFFECT") == 0)
        {
            GetComponent<AudioSource>().PlayOneShot(changeWeaponClip);// AudioSource*를 츨력한 다음 
        }
        playerAnim.SetTrigger("change_weapon");
        StartCoroutine(ChangeSecondWeapon());
    }

    IEnumerator ChangeSecondWeapon() //SelectSecondaryWeapon()을 실행하기 전에 Weapon을 집는 모션이 실행될 준비할 수 있는 시간을 준 후 실행해야하기 때문
    {
        yield return new WaitForSeconds(0.5f);

        gunHandler.SelectSecondaryWeapon();
    }

    /// <summary>
    /// Same sequence as FirstWeapon, for the melee weapon.
    /// </summary>
    public void ThirdWeapon()
    {
        if (gunHandler.wType == WEAPON_TYPE.MELEE_WEAPON)
        {
            return;
        }

        fptController.zooming = false;
        if (PlayerPrefs.GetInt("GameEFFECT") == 0)
        {
            GetComponent<AudioSource>().PlayOneShot(changeWeaponClip);// AudioSource*를 츨력한 다음 
        }
        playerAnim.SetTrigger("change_weapon");
        StartCoroutine(ChangeThirdWeapon());
    }

    IEnumerator ChangeThirdWeapon() //SelectThirdWeapon()을 실행하기 전에 Weapon을 집는 모션이 실행될 준비할 수 있는 시간을 준 후 실행해야하기 때문
    {
        yield return new WaitForSeconds(0.5f);

        gunHandler.SelectThirdWeapon();
    }
}
