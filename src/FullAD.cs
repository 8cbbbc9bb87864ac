/*
 * When the saved "InterstitalADMOB" flag is 1, requests an AdMob interstitial on start; if "ad" is
 * 0, a coroutine then checks every frame until it has loaded and shows it.
 */
using UnityEngine;
using System.Collections;

public class FullAD : MonoBehaviour
{
public string InterstitalADMOB = "";
public string InterstitalADMOB_ios = "";

void Start ()
{
Debug.Log("Interstitial - "+PlayerPrefs.GetInt("InterstitalADMOB"));

if(PlayerPrefs.GetInt("InterstitalADMOB")==1)
	{
	Prime31.AdMobAndroid.requestInterstitial(InterstitalADMOB);
	
	if (PlayerPrefs.GetInt("ad") == 0)
		{
		StartCoroutine("ReceiveAD");
		}
	}

}

IEnumerator ReceiveAD () {
	while (!Prime31.AdMobAndroid.isInterstitialReady())
	{
	yield return null;
	}

		Prime31.AdMobAndroid.displayInterstitial();

}
}
