/*
 * Accrues mine gems over time. SetMine restores the pending count from the MineGem pref, marks
 * mining active when that count is nonzero, and derives the interval and cap from the saved mine
 * levels. While mining is active, Update adds elapsed time and, each time it passes GetInterval,
 * adds one gem to both GetGem and the pref until MaxGetGem is reached.
 */
using UnityEngine;

public class MineManager : MonoBehaviour {
    public static MineManager Instance;
    
    public bool TestMode;

    public bool Mine_Active;
    
    
    public float GetInterval;
    public int GetGem;
    public float StreamInterval;

    public int MaxGetGem;
	// Use this for initialization
	void Start () 
    {
        Mine_Active = false;
        Instance = this;
        StreamInterval = 0;
        SetMine();
	}
    void OnGUI()
    {
        if (TestMode)
        {
            GUI.Label(new Rect(0, 0, 300, 100), "GET GEM : " + GetGem);
            GUI.Label(new Rect(0, 100, 300, 100), ": " + StreamInterval + "/" + GetInterval);
        }
    }
    public void SetMine()
    {
        GetGem = PlayerPrefs.GetInt("MineGem");
        if (GetGem != 0)
        {
            Mine_Active = true;
        }
        int SpeedLv = Singleton<DataManagers>.Instance. gameData.Mine_Speed_Lv;
        int maxLv = Singleton<DataManagers>.Instance.gameData.Mine_Max_Lv;
        // Speed level 5 gives 60 - 10 = 50 per gem, and max level 3 gives a cap of 13.
        GetInterval = 60 - (2 * SpeedLv);
        MaxGetGem = 10 + maxLv;
    }
    void Mine_Mining()
    {
        if (Mine_Active)
        {
            StreamInterval += Time.deltaTime;
            if (StreamInterval > GetInterval)
            {
                if (MaxGetGem > GetGem)
                {
                    GetGem++;
                    PlayerPrefs.SetInt("MineGem", PlayerPrefs.GetInt("MineGem") + 1);
                }
                StreamInterval = 0;
            }
        }
    }
	// Update is called once per frame
	void Update () 
    {
        Mine_Mining();
	}
}
