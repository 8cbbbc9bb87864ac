/*
 * Hides the AdMob banner as soon as this object starts.
 */
using UnityEngine;

public class Hide_Banner : MonoBehaviour
{
void Start () {
Prime31.AdMobAndroid.hideBanner(true);
}
}
