/*
 * Unity Ads rewarded video on the map-select screen. Start initializes ads and, two seconds later,
 * shows the free-gold button only if an ad is ready. ViewViedeo plays the "rewardedVideo"
 * placement. When a view finishes, HandleShowResult either sets the double-mission-gold flag (if
 * missionGoldUpAD is set) or grants GiveGold, saves, refreshes the gold display and checks
 * readiness again. A skipped or failed view only checks the button again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class UnityAds_CymelixMapSelect : MonoBehaviour
{
public string AD_ID = "";

public int GiveGold;
public GameObject FREEGOLDOB;
public GameObject UI_GOLDUP;
public GameObject Gold_Form;

public bool missionGoldUpAD = false;
public GameObject missionGoldUpPopup;
public SelectMap_Script smc;

void Start() {
// The second argument turns on test mode.
Advertisement.Initialize(AD_ID, true);
	StartCoroutine(CheckADStatus());
}

public bool isADReady()
{
return Advertisement.IsReady();
}

IEnumerator CheckADStatus()
	{
	// The single two-second wait gives initialization time; each run of this coroutine checks
	// readiness only once and does not keep polling.
	yield return new WaitForSeconds(2);
	if(Advertisement.IsReady() == true)
		{
		FREEGOLDOB.SetActive(true);
		yield return null;
		}
	else
		{
		FREEGOLDOB.SetActive(false);
		yield return null;
		}
	
	
	}


public void ViewViedeo () {
    ShowOptions options = new ShowOptions();
    options.resultCallback = HandleShowResult;
// If this placement is not ready, nothing is shown and no result callback runs.
if (Advertisement.IsReady("rewardedVideo")) {
        Advertisement.Show("rewardedVideo", options);
    }
     
}

void HandleShowResult (ShowResult result)
{
	switch(result) {
	case ShowResult.Finished:
	
	//MissionClearGold Add 2 ================================
	if(missionGoldUpAD)
		{
		// Sets the PlayerPrefs flag and has SelectMap_Script re-check the selected map;
		// missionGoldUpAD is cleared so the next finished view grants gold instead.
		PlayerPrefs.SetInt("DOUBLEGOLDBYAD",1);
		missionGoldUpAD = false;
		smc.checkSelectedMap();
		}
	//MissionClearGold Add 2 END  ================================
	else
		{
	FREEGOLDOB.SetActive(false);
	// Reloads saved data before adding the gold, so the grant builds on the stored values that
	// SaveData then writes back.
	DataManagers.Instance.LoadData();
	DataManagers.Instance.gameData.GOLD+=GiveGold;
DataManagers.Instance.SaveData();
Gold_Form.SendMessage("SetUI");
GameObject ob = Instantiate(UI_GOLDUP) as GameObject;
			ob.SendMessage("GOLDUP",GiveGold);
	StartCoroutine(CheckADStatus());
		}
		break;
	case ShowResult.Skipped:
		StartCoroutine(CheckADStatus());
		Debug.Log("The ad was skipped before reaching the end.");
		break;
	case ShowResult.Failed:
		StartCoroutine(CheckADStatus());
		Debug.LogError("The ad failed to be shown.");
		break;
	
	}
}
}
