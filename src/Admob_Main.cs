/*
 * Creates a bottom-center 320x50 AdMob banner on start unless the saved "ad" flag is nonzero.
 */
using UnityEngine;
using Prime31;

public class Admob_Main : MonoBehaviour
{
public string BannerAdmob = "";
public string BannerAdmob_IOS = "";

void Start () {

if (PlayerPrefs.GetInt("ad") == 0)
{
Prime31.AdMobAndroid.createBanner( BannerAdmob, AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomCenter );

}

}
}
