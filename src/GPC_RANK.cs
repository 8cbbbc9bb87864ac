/*
 * Shows Play Games leaderboards if the player is signed in, and otherwise starts sign-in instead.
 */
using UnityEngine;

public class GPC_RANK : MonoBehaviour
{

void Start () {

}

void worldscore () 
	{
	if(Prime31.PlayGameServices.isSignedIn())
		{
		Prime31.PlayGameServices.showLeaderboards();
		}
	else
		{
		Prime31.PlayGameServices.authenticate();
		}
	}
}
