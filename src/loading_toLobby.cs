/*
 * Runs a timed loading screen. Start resets the time scale and music flags and marks the first
 * launch. Update fills the progress bar, and once Time_Next seconds pass it loads the tutorial
 * scene while the Tutorial flag is 0, and NextScene otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loading_toLobby : MonoBehaviour
{
    public int Time_Next;
    public string NextScene;
    public string TutorialScene;
    public UISlider persent_bar;
    private float streamtime;

    private bool boolscene;
    // Use this for initialization
    void Start()
	{
        PlayerPrefs.SetInt("InterstitalADMOB", 1);
        // The screen into a stage keeps the double-gold mark that the map select's video set.
        if (NextScene != "Game") PlayerPrefs.SetInt("DOUBLEGOLDBYAD", 0);

        Time.timeScale = 1f;
        PlayerPrefs.SetInt("bgm", 0);
		// GameBGM 0 clears bgmoff and 1 sets it, and each then reapplies the music; any other
		// value leaves bgmoff unchanged.
		if(PlayerPrefs.GetInt("GameBGM")==0)
        {
            PlayerPrefs.SetInt("bgmoff", 0);
            bgm.instance.SetBgm();
        }
        else if (PlayerPrefs.GetInt("GameBGM") == 1)
        {
            PlayerPrefs.SetInt("bgmoff", 1);
            bgm.instance.SetBgm();
        }
        streamtime = 0;
        boolscene = true;
        
        // A missing FIRST_START reads as 0, so the starter kit flag is granted only on the first
        // run.
        if (PlayerPrefs.GetInt("FIRST_START") == 0)
        {
            PlayerPrefs.SetInt("FIRST_START", 1);
            PlayerPrefs.SetInt("INAPP_STARTERKIT1", 1);
        }
    }

    // Update is called once per frame
    void Update()
	{
        streamtime += Time.deltaTime;

        if (streamtime >= Time_Next &&boolscene)
        {
            if (PlayerPrefs.GetInt("Tutorial") == 0)
            {
                SceneManager.LoadScene(TutorialScene);
            }
            else
            {
                SceneManager.LoadScene(NextScene);
                boolscene = false;
            }
            
        }
		// With Time_Next 4, the bar shows 0.25 after one second.
		persent_bar.value =streamtime/Time_Next;
	}
}
