/*
 * Initializes Tapjoy and turns earned points into gold. GetGold spends that many Tapjoy points,
 * adds them to the saved gold, refreshes the display and spawns a gain popup, and ShowTapjoy opens
 * the offer list.
 */
using UnityEngine;

public class Tapjoy_Script : MonoBehaviour {

    public GameObject goldformob;
    public GameObject UI_GOLDUP;
    
	void Start () {
        //Application Key 
        TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY");
	}
    void GetGold(int getpoint) {
        Debug.Log("Get Point" + getpoint.ToString());
        TapjoyAndroid.spendTapPoints(getpoint);
        Singleton<DataManagers>.Instance.gameData.GOLD += getpoint;
        Singleton<DataManagers>.Instance.SaveData();
        goldformob.SendMessage("SetUI");
        GameObject GOLDUPPRE = (GameObject)Instantiate(UI_GOLDUP);
        GOLDUPPRE.SendMessage("GOLDUP", getpoint);
    }
    void ShowTapjoy() {
        TapjoyAndroid.showOffers();
    }
}
