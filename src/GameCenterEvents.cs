/*
 * Logs Game Center sign-in outcomes; both handlers are private and not called here, so they can be
 * reached only by name, such as through Unity's messaging.
 */
using UnityEngine;

public class GameCenterEvents : MonoBehaviour
{	
private void AuthenticationChanged_player_authenticated()
{
Debug.Log("AuthenticationChanged_player_authenticated");
}

private void AuthenticationChanged_player_not_authenticated()
{
Debug.Log("AuthenticationChanged_player_not_authenticated");
}

}
