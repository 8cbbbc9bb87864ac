/*
 * Ties the Adpopcorn plugin session to the app's lifetime and credits gold to the saved game data.
 * Start names the user by the device identifier and initializes LiveOps. Pausing ends the session,
 * and resuming starts it again and resumes LiveOps. With TestMode on, an on-screen button opens
 * the offerwall.
 */
using UnityEngine;

public class Adpopcon_Test : MonoBehaviour {
    
    public bool TestMode;
    public GameObject UI_GOLDUP;
    public GameObject Gold_Form;
	void Start () {
        
        string deviceKey = SystemInfo.deviceUniqueIdentifier;
        IgaworksUnityPluginAOS.Common.setUserId(deviceKey);
        
        // Initialize Library for Event of Usertype
        IgaworksUnityPluginAOS.LiveOps.initialize();
      
       
   		
	}
    void GetGold(int getgoldint)
    {
        // Reloads before adding so the increment lands on the latest saved value, then saves and
        // refreshes the gold display.
        Singleton<DataManagers>.Instance.LoadData();
        Singleton<DataManagers>.Instance.gameData.GOLD += getgoldint;
        Singleton<DataManagers>.Instance.SaveData();

        Gold_Form.SendMessage("SetUI");
        GameObject GOLDUPPRE = (GameObject)Instantiate(UI_GOLDUP);
        GOLDUPPRE.SendMessage("GOLDUP", getgoldint);
    }
    
    void OnGUI()
    {
        if (TestMode)
        {
            if (GUI.Button(new Rect(0, 0, 100, 100), "AD"))
            {
                ViewFreeShop();
            }
        }
    }

	void ViewFreeShop(){
		IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
	}

	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus == true){
			Debug.Log( "go to Background" );
			IgaworksUnityPluginAOS.Common.endSession();	
		}else{
			Debug.Log( "go to Foreground" );
			IgaworksUnityPluginAOS.Common.startSession();
            IgaworksUnityPluginAOS.LiveOps.resume();
		}
	}
    
}
