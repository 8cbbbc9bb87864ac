/*
 * Shows either a go button or a lock button with a reason label for the currently selected map and
 * difficulty. It reads the static selections SelectMap_Script.Mapnum and Difficulty, the "S_STAGE"
 * PlayerPrefs int, and the clear data in DataManagers.Instance.gameData. A map whose StageClear
 * entry is zero is locked at every difficulty; otherwise the difficulty decides which clear flag
 * must be set. S_STAGE 5 opens everything, and S_STAGE 6 changes the label wording and adds an
 * extra requirement for difficulty 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLockManager : MonoBehaviour
{
    public GameObject UI_GOBTN;
    public GameObject UI_LOCKBTN;
    public Stage_Manger stageManager;
    public UILabel Label_NeedKill;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so the buttons follow selection changes without any event, at the cost
        // of PlayerPrefs reads each frame.
        SetBtn();
    }

    void SetBtn()
    {
        // S_STAGE 5 skips every check and always shows the go button.
        if (PlayerPrefs.GetInt("S_STAGE") == 5)
        {
            UI_GOBTN.SetActive(true);
            UI_LOCKBTN.SetActive(false);
        }
        else
        {
            if (DataManagers.Instance.gameData.StageClear[SelectMap_Script.Mapnum] == 0)
            {
                UI_GOBTN.SetActive(false);
                UI_LOCKBTN.SetActive(true);
                // Only maps 1–4, 7 and 8 set a reason; for map 0 or any other map the label keeps
                // whatever text it held before.
                switch (SelectMap_Script.Mapnum)
                {
                case 0:
                    break;
                
                case 1:
                    Label_NeedKill.text = "You need to clear 'Hospital'";
                    break;
                
                case 2:
                    Label_NeedKill.text = "You need to clear 'Military'";
                    break;
                
                case 3:
                    Label_NeedKill.text = "You need to clear 'Desert'";
                    break;
                
                case 4:
                    Label_NeedKill.text = "You need to clear 'Warehouse'";
                    break;
                
                case 7:
                    Label_NeedKill.text = "You need to clear 'Blockade City'";
                    break;
                
                case 8:
                    Label_NeedKill.text = "You need to clear 'Factory'";
                    break;
                }
            }
            else
            {
                // Difficulty n needs the clear flag of the level below it on the same map: 1
                // checks easy, 2 normal and 3 hard. For example, Difficulty 2 on map 3 opens only
                // if normal[3] is true. For a difficulty outside 0–4, the buttons keep their state
                // from the previous frame.
                switch (SelectMap_Script.Difficulty)
                {
                case 0:
                    // Difficulty 0 is always open, except under S_STAGE 6, where it needs hard[7].
                    // That is flag 7 whatever map is selected.
                    if (PlayerPrefs.GetInt("S_STAGE") == 6)
                    {
                        if (DataManagers.Instance.gameData.hard[7])
                        {
                            UI_GOBTN.SetActive(true);
                            UI_LOCKBTN.SetActive(false);
                        }
                        else
                        {
                            UI_GOBTN.SetActive(false);
                            UI_LOCKBTN.SetActive(true);
                            Label_NeedKill.text = "You need to clear 'Factory' Hard Level";
                        }
                    }
                    else
                    {
                        UI_GOBTN.SetActive(true);
                        UI_LOCKBTN.SetActive(false);
                    }
                    break;

                case 1:
                    if (DataManagers.Instance.gameData.easy[SelectMap_Script.Mapnum])
                    {
                        UI_GOBTN.SetActive(true);
                        UI_LOCKBTN.SetActive(false);
                    }
                    else
                    {
                        UI_GOBTN.SetActive(false);
                        UI_LOCKBTN.SetActive(true);
                        // Under S_STAGE 6 the label names levels by number; elsewhere it names the
                        // mode.
                        if (PlayerPrefs.GetInt("S_STAGE") == 6)
                       Label_NeedKill.text = "You need to clear 'Level 1'";
                        else
                       Label_NeedKill.text = "You need to clear 'Easy Mode'";
                    }
                    break;

                case 2:
                    if (DataManagers.Instance.gameData.normal[SelectMap_Script.Mapnum])
                    {
                        UI_GOBTN.SetActive(true);
                        UI_LOCKBTN.SetActive(false);
                    }
                    else
                    {
                        UI_GOBTN.SetActive(false);
                        UI_LOCKBTN.SetActive(true);
                        if (PlayerPrefs.GetInt("S_STAGE") == 6)
                        Label_NeedKill.text = "You need to clear 'Level 2'";
                        else
                        Label_NeedKill.text = "You need to clear 'Normal Mode'";
                    }
                    break;

                case 3:
                    if (DataManagers.Instance.gameData.hard[SelectMap_Script.Mapnum])
                    {
                        UI_GOBTN.SetActive(true);
                        UI_LOCKBTN.SetActive(false);
                    }
                    else
                    {
                        UI_GOBTN.SetActive(false);
                        UI_LOCKBTN.SetActive(true);
                        if (PlayerPrefs.GetInt("S_STAGE") == 6)
                        Label_NeedKill.text = "You need to clear 'Level 3'";
                        else
                        Label_NeedKill.text = "You need to clear 'Hard Mode'";
                    }
                    break;

                // Difficulty 4 depends on the PlayerPrefs int "DefenceModeLevel5" rather than
                // gameData. The lock is shown first, and a nonzero value then flips both buttons
                // back to open.
                case 4:
                    UI_GOBTN.SetActive(false);
                    UI_LOCKBTN.SetActive(true);
                    if(PlayerPrefs.GetInt("DefenceModeLevel5") == 0)
                    Label_NeedKill.text = "You need to clear 'Level 4'";
                    else
                    {
                         UI_GOBTN.SetActive(true);
                         UI_LOCKBTN.SetActive(false);
                    }
                    break;
                }
            }
        }
    }
}
