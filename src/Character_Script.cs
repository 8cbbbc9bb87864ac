/*
 * Runs the character screen. A preview index chooses which model and description are shown, gold
 * buys that character, and selecting it saves it as the Skin. Each action calls SetUI to redraw
 * the buttons and price.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Character_Script : MonoBehaviour {


    /// <summary>
    /// The character being previewed; it differs from the saved Skin until toselect stores it.
    /// </summary>
    private int SelectChar;

    public GameObject[] PlayerOb;
    public GameObject[] CharDesc;
    public GameObject BTN_BUY;
    public GameObject BTN_SELECT;
    public int[] Price_Char;
    public UILabel Label_Price;
    public AudioClip SFX_CLICK;
    public AudioClip SFX_ERROR;
    public AudioClip SFX_BUY;

    public Gold_Form GoldUI;



    void Start()
    {
        PlayerPrefs.SetInt("InterstitalADMOB", 0);
        SelectChar = PlayerPrefs.GetInt("Skin");
        SetUI();
    }

    void SetUI()
    {
        // PlayerOb and CharDesc are parallel, so CharDesc needs at least as many entries as
        // PlayerOb, and Price_Char and Char_Have must cover every index.
        for(int i = 0; i<PlayerOb.Length; i++)
        {
            PlayerOb[i].SetActive(false);
            CharDesc[i].SetActive(false);
        }
        PlayerOb[SelectChar].SetActive(true);
        CharDesc[SelectChar].SetActive(true);

        // An owned character hides the buy button and shows select unless it is already the
        // current skin; an unowned one shows only buy.
        if (Singleton<DataManagers>.Instance.gameData.Char_Have[SelectChar])
        {  
            BTN_BUY.SetActive(false);
            if (PlayerPrefs.GetInt("Skin") == SelectChar)
                BTN_SELECT.SetActive(false);
            else
                BTN_SELECT.SetActive(true);
        }
        else
        {
            BTN_BUY.SetActive(true);
            BTN_SELECT.SetActive(false);
        }
        Label_Price.text = string.Empty + Price_Char[SelectChar];
    }

    void SelectCharacter(int i)
    {
        SelectChar = i;
        SetUI();
    }

    void tolobby()
    {
        SceneManager.LoadScene("Lobby");
    }

    void tobuy()
    {
        // With 500 gold and a price of 300, gold drops to 200 and the character becomes owned. The
        // data is saved before the gold label and this screen refresh.
        if(Singleton<DataManagers>.Instance.gameData.GOLD >= Price_Char[SelectChar])
        {
            Singleton<DataManagers>.Instance.gameData.GOLD -= Price_Char[SelectChar];
            Singleton<DataManagers>.Instance.gameData.Char_Have[SelectChar] = true;
            Singleton<DataManagers>.Instance.SaveData();
            GoldUI.SetUI();
            SetUI();
            GetComponent<AudioSource>().PlayOneShot(SFX_BUY);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(SFX_ERROR);
        }
    }

    void toselect()
    {
        Debug.Log("Character = " + SelectChar);
        PlayerPrefs.SetInt("Skin", SelectChar);
        SetUI();
        GetComponent<AudioSource>().PlayOneShot(SFX_CLICK);
    }
}
