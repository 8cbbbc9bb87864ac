/*
 * Runs the map-select screen as two states: 0 shows the map list, and 1 also shows the chosen
 * map's details. Picking a map stores it in Mapnum and the "S_STAGE" pref, then fills the name,
 * image, drops and difficulty; the arrow handlers step Difficulty within a limit that depends on
 * the map. Starting writes Difficulty to prefs and counts plays. On every tenth play it offers a
 * double-gold popup when an ad is ready and difficulty is not 3; otherwise it loads the loading
 * scene. Escape backs out of the details, or from the list goes to the lobby.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SelectMap_Script : MonoBehaviour
{
    public UnityAds_CymelixMapSelect UNITYAD;
    public GameObject UI_NORMAL;
    public GameObject UI_SELECTED;
    public GameObject UI_DOUBLEGOLD;
    /// <summary>
    /// Read only by SetUI and the Escape handler: 0 means the list alone, 1 means the list plus the
    /// details.
    /// </summary>
    int SelectMap_State;
    /// <summary>
    /// Static, so it keeps its value across scene loads. Start resets it to 0.
    /// </summary>
    public static int Mapnum;

    public UILabel LABEL_STAGENAME;
    public UILabel LABEL_DIFFICULTY;
    public UISprite[] SPRITE_DROPITEM;
    public UISprite SPRITE_MAPIMG;

    public Stage_Manger StageManager;
    public static int Difficulty;
    public UILabel infinityModeLabel;
    public GameObject diffObject;
    public GameObject minusButton;
    public GameObject plusButton;
    public UILabel defenceLabel;
    public GameObject lootObject;
    /// <summary>
    /// Holds the "PLAYCOUNT" pref. It is loaded in Start and written back on each start.
    /// </summary>
    int playCount;


    // Use this for initialization
    void Start()
    {
        // A timeScale of exactly 0 is reset to 1. Any other scale is kept.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        playCount = PlayerPrefs.GetInt("PLAYCOUNT");
        Mapnum = 0;
        Difficulty = 0;
        SelectMap_State = 0;
        SetUI();
    }


    void SetUI()
    {
        switch (SelectMap_State)
        {
            case 0:
                UI_NORMAL.SetActive(true);
                UI_SELECTED.SetActive(false);
                break;
            case 1:
                UI_NORMAL.SetActive(true);
                UI_SELECTED.SetActive(true);
                break;
        }
    }



    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(SelectMap_State == 0)
            {
                // Leaving from the list goes straight to the lobby without SaveData, unlike
                // tolobby.
                SceneManager.LoadScene("Lobby");
            }
            else
            {
                tox();
            }
        }
    }

    void tolobby()
    {
        Singleton<DataManagers>.Instance.SaveData();
        SceneManager.LoadScene("Lobby");
    }

    void tox()
    {
        SelectMap_State = 0;
        SetUI();
    }

    /// <summary>
    /// Difficulty is reset first. For ordinary maps, SetMapInformation may raise it from the clear
    /// records and calls SetDiffi itself. The SetDiffi call after it covers stages 5 and 6, which
    /// skip that step.
    /// </summary>
    void toselect(int i)
    {

        Debug.Log(i);
        Difficulty = 0;
        Mapnum = i;
        PlayerPrefs.SetInt("S_STAGE", Mapnum);
        SelectMap_State = 1;
        SetUI();
        SetMapInformation();
        SetDiffi();
    }

    void tostart()
    {
        PlayerPrefs.SetInt("Difficulty", Difficulty);
        playCount++;
        PlayerPrefs.SetInt("PLAYCOUNT", playCount);
        Debug.Log("PlayCount - " + playCount);
        // playCount is already incremented here, so the check passes on the 1st, 11th, 21st start
        // and so on; for example, 11 % 10 == 1.
        if (playCount % 10 == 1)
        {
            // The Difficulty pref was written just above, so on difficulty 3 the popup is skipped
            // and the game starts directly.
            if (UNITYAD.isADReady() && PlayerPrefs.GetInt("Difficulty") != 3)
            {
                // 유니티 광고 시작
                Debug.Log("READY");
                PopDoubleGoldPopUp();
            }
            else
            {
                // 유니티 광고 시작 X
                Debug.Log("NOT READY");
                checkSelectedMap();
            }
        }
        else
        {
            checkSelectedMap();
        }

    }

    void PopDoubleGoldPopUp()
    {
        //골드 광고 팝업창을 활성화시킴
        UI_DOUBLEGOLD.SetActive(true);
    }

    public void SetDoubleGold()
    {
        //골드 2배 활성화시킴
        UNITYAD.missionGoldUpAD = true;
        UNITYAD.ViewViedeo();

    }

    /// <summary>
    /// Only logs the chosen stage and difficulty prefs, then loads the loading scene, which reads
    /// them.
    /// </summary>
    public void checkSelectedMap()
    {

        Debug.Log("STARTED");
        Debug.Log("난이도 : " + PlayerPrefs.GetInt("Difficulty"));
        Debug.Log("스테이지 : " + PlayerPrefs.GetInt("S_STAGE"));
        Debug.Log("게임시작.");

        SceneManager.LoadScene("Loading_togame");
    }

    void SetMapInformation()
    {
        // S_Information is indexed by Mapnum and the image number adds one, so map 0 shows
        // "map_1".
        LABEL_STAGENAME.text = string.Empty + StageManager.S_Information[Mapnum].Map_Name;
        SPRITE_MAPIMG.spriteName = "map_" + (Mapnum + 1);
        // Reads the pref rather than Mapnum; toselect stores the same value just before. Stage 5
        // shows three drops and the infinity label and hides the difficulty selector. Stage 6
        // hides the drops and shows the selector and the defence label.
        if (PlayerPrefs.GetInt("S_STAGE") == 5)
        {
            lootObject.SetActive(true);
            SPRITE_DROPITEM[0].spriteName = "m" + StageManager.S_Information[Mapnum].Item1;
            SPRITE_DROPITEM[1].spriteName = "m" + StageManager.S_Information[Mapnum].Item2;
            SPRITE_DROPITEM[2].spriteName = "m" + StageManager.S_Information[Mapnum].Item3;
            SPRITE_DROPITEM[3].gameObject.SetActive(false);
            SPRITE_DROPITEM[4].gameObject.SetActive(false);
            diffObject.SetActive(false);
            infinityModeLabel.gameObject.SetActive(true);
            defenceLabel.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("S_STAGE") == 6)
        {
            lootObject.SetActive(false);
            diffObject.SetActive(true);
            infinityModeLabel.gameObject.SetActive(false);
            defenceLabel.gameObject.SetActive(true);
        }
        else
        {
            lootObject.SetActive(true);
            SPRITE_DROPITEM[0].spriteName = "m" + StageManager.S_Information[Mapnum].Item1;
            SPRITE_DROPITEM[1].spriteName = "m" + StageManager.S_Information[Mapnum].Item2;
            SPRITE_DROPITEM[2].spriteName = "m" + StageManager.S_Information[Mapnum].Item3;
            SPRITE_DROPITEM[3].gameObject.SetActive(true);
            SPRITE_DROPITEM[4].gameObject.SetActive(true);
            SPRITE_DROPITEM[3].spriteName = "m" + StageManager.S_Information[Mapnum].Item4;
            SPRITE_DROPITEM[4].spriteName = "m" + StageManager.S_Information[Mapnum].Item5;
            diffObject.SetActive(true);
            infinityModeLabel.gameObject.SetActive(false);
            defenceLabel.gameObject.SetActive(false);

            // Preselects a difficulty from the clear records. An uncleared map stays at 0;
            // otherwise the first true flag among easy, normal and hard gives 1, 2 or 3. If none
            // is true, Difficulty keeps the 0 that toselect set.
            if (Singleton<DataManagers>.Instance.gameData.StageClear[Mapnum] == 0)
            {
                Difficulty = 0;
            }
            else if (Singleton<DataManagers>.Instance.gameData.easy[Mapnum] == true)
            {
                Difficulty = 1;
            }
            else if (Singleton<DataManagers>.Instance.gameData.normal[Mapnum] == true)
            {
                Difficulty = 2;
            }
            else if (Singleton<DataManagers>.Instance.gameData.hard[Mapnum] == true)
            {
                Difficulty = 3;
            }

            SetDiffi();
        }
    }

    /// <summary>
    /// limit is the highest value the right arrow may reach: 5 on map 6, which uses numbered
    /// levels, and 3 on the maps that run from Easy to Extreme.
    /// </summary>
    void Rightbtn_Dif()
    {
        int limit = 0;
        if (Mapnum == 6)
        {
            limit = 5;
        }
        else
        {
            limit = 3;
        }

        if (Difficulty < limit){
            Difficulty++;
            SetDiffi();
            
        }
    }

    void Leftbtn_Dif()
    {
        if (Difficulty > 0)
        {
            Difficulty--;
            SetDiffi();
        }
    }

    /// <summary>
    /// Maps Difficulty to a label and to arrow visibility. At 0 the minus button is hidden. The
    /// plus button is hidden at 3 (Extreme) on ordinary maps and at 4 on map 6, where the label
    /// reads "Level" and the value plus one. Values outside 0 to 4 change nothing.
    /// </summary>
    void SetDiffi()
    {
        switch (Difficulty)
        {
            case 0:
                minusButton.SetActive(false);
                plusButton.SetActive(true);
                if(Mapnum == 6)
                {
                    LABEL_DIFFICULTY.text = "Level 1";
                }
                else
                {
                    LABEL_DIFFICULTY.text = "Easy";
                }
                break;
            case 1:
                minusButton.SetActive(true);
                plusButton.SetActive(true);
                if (Mapnum == 6)
                {
                    LABEL_DIFFICULTY.text = "Level 2";
                }
                else
                {
                    LABEL_DIFFICULTY.text = "Normal";
                }
                break;
            case 2:
                minusButton.SetActive(true);
                plusButton.SetActive(true);
                if (Mapnum == 6)
                {
                    LABEL_DIFFICULTY.text = "Level 3";
                }
                else
                {
                    LABEL_DIFFICULTY.text = "Hard";
                }
                break;
            case 3:
                minusButton.SetActive(true);
                if (Mapnum == 6)
                {
                    plusButton.SetActive(true);
                    LABEL_DIFFICULTY.text = "Level 4";
                }
                else
                {
                    plusButton.SetActive(false);
                    LABEL_DIFFICULTY.text = "Extreme";
                }
                break;
            case 4:
                minusButton.SetActive(true);
                plusButton.SetActive(false);
                LABEL_DIFFICULTY.text = "Level 5";
                break;
        }
    }
}
