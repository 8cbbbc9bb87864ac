/*
 * Runs the mine scene over the shared MineManager.Instance. The start handler switches mining on,
 * and the collect handler moves pending gems into saved game data and resets the counter. Update
 * refreshes the labels, and which button shows, every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mine_Script : MonoBehaviour {
    public GameObject BTN_START;
    public GameObject BTN_GETGEM;
    public UILabel LABEL_GETGEM;
    public UILabel LABEL_REGENGEM;
    public UILabel LABEL_MAXGEM;
    public Animator MinerAni;
    public Gold_Form Gold_Form;
	// Use this for initialization
	void Start () 
    {
        PlayerPrefs.SetInt("InterstitalADMOB", 0);
        if (MineManager.Instance.Mine_Active)
        {
            MinerAni.SetTrigger("Start_Mine");
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        SetUI();
	}
    void tostart()
    {
        MineManager.Instance.Mine_Active = true;
        MinerAni.SetTrigger("Start_Mine");
    }
    void GetGem()
    {
        // Data is reloaded first so that the addition and SaveData apply to the stored values.
        Singleton<DataManagers>.Instance.LoadData();
        MineManager.Instance.Mine_Active = false;
        // Gems are added only when fewer than 100 are pending; in every case the counter and the
        // MineGem pref are reset to 0 below.
        if (MineManager.Instance.GetGem < 100)
        {
            Singleton<DataManagers>.Instance.gameData.GEM += MineManager.Instance.GetGem;
        }
        Singleton<DataManagers>.Instance.SaveData();
        MineManager.Instance.GetGem = 0;
        PlayerPrefs.SetInt("MineGem", 0);
        MinerAni.SetTrigger("End_Mine");
        Gold_Form.SendMessage("SetUI");
    }
    void SetUI()
    {
        // The count turns red once it reaches the cap, after which no more gems accrue.
        if (MineManager.Instance.MaxGetGem == MineManager.Instance.GetGem)
        {
            LABEL_GETGEM.color = Color.red;
        }
        else
        {
            LABEL_GETGEM.color = Color.white;
        }
        // The casts truncate, so 12.8 of a 50 interval shows as 12 / 50s.
        LABEL_REGENGEM.text = (int)MineManager.Instance.StreamInterval + " / " + (int)MineManager.Instance.GetInterval + "s";
        LABEL_MAXGEM.text = "Max(" + MineManager.Instance.MaxGetGem + ")";
        if (MineManager.Instance.Mine_Active)
        {
            BTN_START.SetActive(false);
            BTN_GETGEM.SetActive(true);
            LABEL_GETGEM.text = string.Empty + MineManager.Instance.GetGem;
        }
        else
        {
            BTN_START.SetActive(true);
            BTN_GETGEM.SetActive(false);
        }
    }
    void tolobby()
    {
        SceneManager.LoadScene("Lobby");
    }
}
