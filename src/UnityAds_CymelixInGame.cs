/*
 * Shows Unity rewarded video ads and passes the outcome to the GameManager, which grants bullets
 * or gold or cancels.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Advertisements;

public class UnityAds_CymelixInGame : MonoBehaviour {

	public GameManager mgr;


	[SerializeField]
	public string AD_ID = "YOUR_UNITY_ADS_GAME_ID";
	// Use this for initialization
	void Start () {
		// The second argument turns on test mode.
		Advertisement.Initialize (AD_ID, true);
	}
		

	public bool isADReady()
	{
		return Advertisement.IsReady();
	}

	public void ViewViedeo()
	{
		// If no rewarded video is ready, nothing is shown and no callback runs.
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions
			{
				resultCallback = result => {
					// Skipped or failed results fall through here; only a bullet request is then
					// cancelled.
					if( result.ToString()=="Finished" )
					{
						if (mgr.adBulletFlag) {
							mgr.AddBulletByAD();
						}else{
							mgr.UpdateGoldCount ();
						}
					}else if (mgr.adBulletFlag)
					{
						mgr.CancelAD ();
					} 
				}
			};
			Advertisement.Show("rewardedVideo",options );
		}
	}
		
}
