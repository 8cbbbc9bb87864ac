/*
 * Mirrors the mine in the lobby: the gem panel is shown only if MineManager.Instance was mining at
 * Start, and its label copies GetGem every frame.
 */
using UnityEngine;

public class Lobby_Script2 : MonoBehaviour {
    public UILabel LABEL_GETGEM;
    public GameObject UI_GETGEM;
	// Use this for initialization
	void Start () 
    {
        if (MineManager.Instance.Mine_Active)
        {
            UI_GETGEM.SetActive(true);
        }
        else
        {
            UI_GETGEM.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        SetUI();
	}
    void SetUI()
    {
        LABEL_GETGEM.text = string.Empty + MineManager.Instance.GetGem;
         
    }
}
