/*
 * Passes false to hideBanner on start, which brings the AdMob banner back into view.
 */
using UnityEngine;

public class Out_Banner : MonoBehaviour
{
void Start () {
Prime31.AdMobAndroid.hideBanner(false);
}
}
