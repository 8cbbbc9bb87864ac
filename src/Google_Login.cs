/*
 * Unless TestMode is set, tries a silent Play Games sign-in on start when the player is not
 * already signed in.
 */
using UnityEngine;

public class Google_Login : MonoBehaviour
{
public bool TestMode = false;

void Start ()
{
if(TestMode==false)
	{
	if(!Prime31.PlayGameServices.isSignedIn ())
			{
			Prime31.PlayGameServices.attemptSilentAuthentication();
			}
	}
}
}
