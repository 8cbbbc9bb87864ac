/*
 * Runs the lobby screen. Start restores saved settings into the widgets, fills in the kill count,
 * play time and rank, decides whether the review prompt opens, shows the chosen skin and builds
 * the held weapon, then may jump to the shop. Lobby_State picks which overlay panel is visible:
 * Escape and the button handlers change it, and Update reapplies it through SetUI every frame. The
 * other handlers write PlayerPrefs keys and load scenes, and the sound handlers tell bgm.instance
 * to reapply its settings.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Lobby_Script : MonoBehaviour {
    /// <summary>
    /// 0 shows the plain lobby, 1 the options panel, 2 the exit panel and 3 the review prompt;
    /// SetUI maps each value to panel visibility.
    /// </summary>
    private int Lobby_State;
    public GameObject UI_NORMAL;
    public GameObject UI_OPTION;
    public GameObject UI_EXIT;
    public GameObject UI_REVIEW;
    public GameObject PLAYEROB;
    public UISprite Sprite_BGMON;
    public UISprite Sprite_BGMOFF;
    public UISprite Sprite_EFFECTON;
    public UISprite Sprite_EFFECTOFF;
    public string MoreGameURL;
    public string CommuURL;
    public string ReviewURL;

    public UILabel Label_KilledMonster;
    public UILabel Label_PlayTime;
    public UISprite Sprite_Rank;

    public UISprite EN_Selected;
    public UISprite KR_Selected;
    public UISprite JP_Selected;
    public UISprite CN_Selected;
    public UISprite TL_Selected;

    public GameObject[] playerOb;

    public GameObject selectedGun;

    public GameObject UI_GOLDUP;
    public GameObject Gold_Form;
    //sensitivity
	public UILabel sensitivityLabel;
	public UISlider sensitivitySlider;
    public float sensitivityValue;
    float maximumSensitivityValue;

    //Starter Pack
    public GameObject starterPackButton;
    // Use this for initialization
    void Start () 
    {
        PlayerPrefs.SetInt("InterstitalADMOB", 0);
        // timeScale is global and survives scene loads, so a scene that left time paused at 0 is
        // brought back to normal speed here.
        if (Time.timeScale == 0)
        {
           
            Time.timeScale = 1;
        }
        // Set before CheckReview runs below, which may override it with 3 to open the review
        // prompt.
        Lobby_State = 0;
        if (PlayerPrefs.GetInt("INAPP_STARTERKIT") == 1)
        {
            starterPackButton.SetActive(false);
        }

        //for sensitivity function;
		//maximumSensitivityValue = 10 so we dont unnecessarily change the codes...
		maximumSensitivityValue = 10.0f;
        //initial value when installed app is set to 300%
		float initialValue = PlayerPrefs.GetFloat ("SENSITIVITY");
		// GetFloat returns 0 for a missing key, so a first launch, or a stored 0 from moving the
		// slider to its left end, resets the value to 3 and saves it.
		if (initialValue <= 0.0f) {
			initialValue = 3.0f;
			PlayerPrefs.SetFloat ("SENSITIVITY", initialValue);
			PlayerPrefs.Save ();
			sensitivityValue = initialValue;
		} else {
			sensitivityValue = PlayerPrefs.GetFloat ("SENSITIVITY");
		}
		// The slider works in the range 0 to 1 and the value in the range 0 to 10, so a stored 3
		// places the slider at 0.3.
		sensitivitySlider.value = sensitivityValue / maximumSensitivityValue;

        setSprite();
        SetUI_Once();
        
        CheckReview();

        // The saved skin index must be below playerOb.Length; all skins are hidden first, so only
        // that one stays active.
        int skin = PlayerPrefs.GetInt("Skin");
        for (int i = 0; i < playerOb.Length; i++)
        {
            playerOb[i].SetActive(false);
        }
        playerOb[skin].SetActive(true);

        // The weapon is parented under the scene object named Finger, which must exist and be
        // active for Find to return it; the rotation line sets the world rotation to identity, not
        // the local rotation.
        GameObject SelectedGun = GameObject.Find("Finger");
        GameObject startWeapon = (GameObject)Instantiate(selectedGun);
        startWeapon.transform.parent = SelectedGun.transform;
        startWeapon.transform.localPosition = new Vector3(0, 0, 0);
        startWeapon.transform.rotation = Quaternion.identity;

        List<GameObject> Gun_TYPE = new List<GameObject>();
        // Every child of the new weapon is hidden and collected in hierarchy order, so a child's
        // position in this list is the weapon index used below.
        foreach (Transform i in startWeapon.transform)
        {
            i.gameObject.SetActive(false);
            Gun_TYPE.Add(i.gameObject);
        }
        
        for (int i = 0;  i < Gun_TYPE.Count; i++)
        {

            // Only the child at the index stored in Weapon_Inven[0] is shown; that index must be
            // below the weapon's child count.
            Gun_TYPE[Singleton<DataManagers>.Instance.gameData.Weapon_Inven[0]].SetActive(true);
        }
   
        // Called last because it may load the Shop scene.
        SetStarterPack();
    }


    /// <summary>
    /// The first lobby visit only marks TutorialMode as seen. On later visits, when the starter kit
    /// is not owned and INAPP_STARTERKIT1 is 1, the shop opens on type 5 and the flag is cleared,
    /// so the jump happens once each time the flag is raised. LoadScene takes effect on the next
    /// frame, so the clearing line after it still runs.
    /// </summary>
    void SetStarterPack()
    {
        if(PlayerPrefs.GetInt("TutorialMode") == 0)
        {
            PlayerPrefs.SetInt("TutorialMode", 1);
        }
        else
        {
            if (PlayerPrefs.GetInt("INAPP_STARTERKIT") == 0 && PlayerPrefs.GetInt("INAPP_STARTERKIT1") == 1) //If Starter Kit is not bought yet
            {
                PlayerPrefs.SetInt("SHOPTYPE", 5);
                SceneManager.LoadScene("Shop");
                PlayerPrefs.SetInt("INAPP_STARTERKIT1", 0);
            }
        }
    }
    #region Sensitivity options
    public void OnValueChanged(){
		// Rounds the slider to a whole step: a slider value of 0.37 gives 3.7, which is saved as
		// 4; the label shows the same product formatted with no decimals.
		float curValue = Mathf.Round((sensitivitySlider.value * maximumSensitivityValue) * 1f) / 1f;
		sensitivityValue = curValue;
		sensitivityLabel.text = (sensitivitySlider.value * maximumSensitivityValue).ToString("f0");
		PlayerPrefs.SetFloat ("SENSITIVITY", curValue);
		PlayerPrefs.Save ();
	}
    #endregion
    // Update is called once per frame
    void Update () {
        // Escape closes the options or exit panel. From the plain lobby or the review prompt it
        // opens the exit panel, which leaves REVIEW unset, so CheckReview opens the prompt again
        // on the next lobby start.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Lobby_State == 1 || Lobby_State == 2)
            {
                tox();
            }
            else
            {
                Lobby_State = 2;
            }
         
        }
        SetUI();
	}
    void CheckReview()
    {
        // Needs more than 50 kills and no earlier review answer; both tox_review and toreview set
        // REVIEW to 1, which stops the prompt on later starts.
        if (PlayerPrefs.GetInt("REVIEW") == 0 && Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER > 50)
        {
            Lobby_State = 3;
        }
    }
    void setSprite()
    {

        // A value of 0, including a missing key, counts as on.
        if (PlayerPrefs.GetInt("bgmoff") == 0)
        {
            Sprite_BGMON.gameObject.SetActive(true);
            Sprite_BGMOFF.gameObject.SetActive(false);
        }
        else
        {
            Sprite_BGMON.gameObject.SetActive(false);
            Sprite_BGMOFF.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("effectoff") == 0)
        {
            Sprite_EFFECTON.gameObject.SetActive(true);
            Sprite_EFFECTOFF.gameObject.SetActive(false);
        }
        else
        {
            Sprite_EFFECTON.gameObject.SetActive(false);
            Sprite_EFFECTOFF.gameObject.SetActive(true);
        }
        // Only languages 0 to 4 move the marker; any other stored value leaves the markers as they
        // are set in the scene.
        switch (PlayerPrefs.GetInt("Language"))
        {
            case 0:
                EN_Selected.gameObject.SetActive(true);
                KR_Selected.gameObject.SetActive(false);
                JP_Selected.gameObject.SetActive(false);
                CN_Selected.gameObject.SetActive(false);
                TL_Selected.gameObject.SetActive(false);
                break;
            case 1:
                EN_Selected.gameObject.SetActive(false);
                KR_Selected.gameObject.SetActive(true);
                JP_Selected.gameObject.SetActive(false);
                CN_Selected.gameObject.SetActive(false);
                TL_Selected.gameObject.SetActive(false);
                break;

            case 2:
                EN_Selected.gameObject.SetActive(false);
                KR_Selected.gameObject.SetActive(false);
                JP_Selected.gameObject.SetActive(true);
                CN_Selected.gameObject.SetActive(false);
                TL_Selected.gameObject.SetActive(false);
                break;

            case 3:
                EN_Selected.gameObject.SetActive(false);
                KR_Selected.gameObject.SetActive(false);
                JP_Selected.gameObject.SetActive(false);
                CN_Selected.gameObject.SetActive(true);
                TL_Selected.gameObject.SetActive(false);
                break;
            case 4:
                EN_Selected.gameObject.SetActive(false);
                KR_Selected.gameObject.SetActive(false);
                JP_Selected.gameObject.SetActive(false);
                CN_Selected.gameObject.SetActive(false);
                TL_Selected.gameObject.SetActive(true);
                break;
        }

       
      

    }
    void SetUI_Once()
    {
        // Splits the seconds with integer division: 3725 gives 1 hour, (3725 - 3600) / 60 = 2
        // minutes and 125 - 120 = 5 seconds, shown as 01:02:05. Hours of 100 or more print three
        // digits.
        int Hour = Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME / 3600;
        int Minutes = (Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME - (Hour * 3600)) / 60;
        int Seconds = Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME - (Hour * 3600) - (Minutes * 60);
        string tHour = string.Empty;
        string tMinutes = string.Empty;
        string tSeconds = string.Empty;
        if (Hour < 10)
        {
            tHour = "0" + Hour.ToString();
        }
        else
        {
            tHour = Hour.ToString();
        }
        if (Minutes < 10)
        {
            tMinutes = "0" + Minutes.ToString();
        }
        else
        {
            tMinutes = Minutes.ToString();
        }
        if (Seconds < 10)
        {
            tSeconds = "0" + Seconds.ToString();
        }
        else
        {
            tSeconds = Seconds.ToString();
        }
        Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER;
        Label_PlayTime.text = tHour + ":" + tMinutes + ":" + tSeconds; 
        
        int killedMon = Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER;
        int rank = 0;
        // Kill thresholds are 100/200/300/500/800/1300. Ranks 2..6 request their achievement, and
        // those of the ranks below, on every lobby start. At 1300 and above, rank 6 is shown.
        if (killedMon < 100)
        {
            rank = 1;
        }
        else if (killedMon >= 100 && killedMon < 200)
        {
            rank = 2;
            Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_2", true);
        }
        else if (killedMon >= 200 && killedMon < 300)
        {
            rank = 3;
            Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_3", true);
        }
        else if (killedMon >= 300 && killedMon < 500)
        {
            rank = 4;
            Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_4", true);
        }
        else if (killedMon >= 500 && killedMon < 800)
        {
            rank = 5;
            Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_5", true);
        }
        else if (killedMon >= 800 && killedMon < 1300)
        {
            rank = 6;
            Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_6", true);
        }
        else
        {
            rank = 6;
            Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_RANK_6", true);
        }
        // A player who passed several ranks between two lobby starts gets the lower ones too.
        string[] passedRanks = { "ACHIEVEMENT_ID_RANK_2", "ACHIEVEMENT_ID_RANK_3", "ACHIEVEMENT_ID_RANK_4", "ACHIEVEMENT_ID_RANK_5" };
        // Unlocks every rank from 2 up to the one below the current rank: at 450 kills the rank is
        // 4, so the loop runs twice and covers ranks 2 and 3; for ranks 1 and 2 it does not run.
        for (int i = 0; i < rank - 2; i++)
        {
            Prime31.PlayGameServices.unlockAchievement(passedRanks[i], true);
        }
        // The sprite name is the rank digit, so sprites named 1 to 6 are looked up.
        Sprite_Rank.spriteName = string.Empty + rank;
    }
    void SetUI()
    {
        
        // UI_NORMAL and PLAYEROB stay on in all four states, and at most one of the option, exit
        // and review panels is on; any other state value leaves the panels as they were.
        switch (Lobby_State)
        {
            case 0:
                UI_NORMAL.SetActive(true);
                UI_OPTION.SetActive(false);
                UI_EXIT.SetActive(false);
                PLAYEROB.SetActive(true);
                UI_REVIEW.SetActive(false);
                break;
            case 1:
                UI_NORMAL.SetActive(true);
                UI_OPTION.SetActive(true);
                UI_EXIT.SetActive(false);
                PLAYEROB.SetActive(true);
                UI_REVIEW.SetActive(false);
                break;
            case 2:
                UI_NORMAL.SetActive(true);
                UI_OPTION.SetActive(false);
                UI_EXIT.SetActive(true);
                PLAYEROB.SetActive(true);
                UI_REVIEW.SetActive(false);
                break;
            case 3:
                UI_NORMAL.SetActive(true);
                UI_OPTION.SetActive(false);
                UI_EXIT.SetActive(false);
                PLAYEROB.SetActive(true);
                UI_REVIEW.SetActive(true);
                break;
        }
        
	}
    void tox()
    {
        Lobby_State = 0;
    }
    void tox_review()
    {
        PlayerPrefs.SetInt("REVIEW", 1);
        Lobby_State = 0;
    }
    void toweapon()
    {
        SceneManager.LoadScene("Weapon");
    }
    void tomine()
    {
        // Marks the first mine visit before the scene loads.
        if(PlayerPrefs.GetInt("FirstMine_In") == 0)
        {
            PlayerPrefs.SetInt("FirstMine_In", 1);
        }
        SceneManager.LoadScene("Mine");
    }
    void togameplay()
    {
        SceneManager.LoadScene("MapSelect");
    }
    void tochar()
    {
        SceneManager.LoadScene("Character");
    }
    void tooption()
    {
        Lobby_State = 1;
    }
    void toexit()
    {
        Application.Quit();
    }
    void toShop()
    {
    }
    void BgmBtnOn()
    {
        PlayerPrefs.SetInt("bgmoff", 0);
        // The pref is written before SetBgm is called, and setSprite then reads the same key, so
        // the on and off sprites match the stored choice.
        bgm.instance.SetBgm();
        setSprite();
    }
    void BgmBtnOff()
    {
        PlayerPrefs.SetInt("bgmoff", 1);
        bgm.instance.SetBgm();
        setSprite();
    }
    void EffectBtnOn()
    {
        PlayerPrefs.SetInt("effectoff", 0);
        bgm.instance.SetEffect();
        setSprite();
    }
    void EffectBtnOff()
    {
        PlayerPrefs.SetInt("effectoff", 1);
        bgm.instance.SetEffect();
        setSprite();
    }

    /// <summary>
    /// Reloads the lobby so that Start runs again and setSprite marks the new language.
    /// </summary>
    void SetLanguage(int langnum)
    {
        PlayerPrefs.SetInt("Language", langnum);
        SceneManager.LoadScene("Lobby");
    }

   

    void tomoregames()
    {
        Lobby_State = 0;
    }
    void tocomu()
    {
        Application.OpenURL(CommuURL);
    }
    void toreview()
    {
        PlayerPrefs.SetInt("REVIEW", 1);
        Application.OpenURL(ReviewURL);
        Lobby_State = 0;
    }
}
