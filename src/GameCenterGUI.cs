/*
 * Debug panel that lays out 150x150 buttons on every OnGUI pass and calls each GameCenter binding
 * with fixed sample arguments, logging the login state.
 */
using UnityEngine;

public class GameCenterGUI : MonoBehaviour
{
		
void Start () {
}
		
void Update () {
}
		
void OnGUI()
{
// GUI.Button returns true only on the pass where the click completes, so each native call fires
// once per click.
if (GUI.Button(new Rect(0, 0, 150, 150), "Authenticate Local User"))
{
GameCenter.AuthenticateLocalUser();
}
			
if (GUI.Button(new Rect(0, 150, 150, 150), "Submit Score"))
{
// Sample score of 12000 sent to a fixed leaderboard name.
GameCenter.SubmitScore(12000, "CrocodileWorld");
}
			
if (GUI.Button(new Rect(0, 300, 150, 150), "Report Achievement"))
{
GameCenter.reportAchievementIdentifier(100, "Terminator");
}

if (GUI.Button(new Rect(200, 150, 150, 150), "Show Banner"))
{
GameCenter.showBanner("Your Title","Your Message");
}
			
if (GUI.Button(new Rect(200, 300, 150, 150), "Show GameCenter"))
{
GameCenter.showGameCenter();
}
if (GUI.Button(new Rect(200, 450, 150, 150), "Reset Achievements"))
{
GameCenter.resetAchievements();
}
if (GUI.Button(new Rect(200, 0, 150, 150), "IsLogin"))
{
Debug.Log("IS login "+GameCenter.IsLogin());
}
if (GUI.Button(new Rect(350, 0, 150, 150), "showLeaderboard"))
{
GameCenter.showLeaderboard();
}
if (GUI.Button(new Rect(500, 0, 150, 150), "showAchievements"))
{
GameCenter.showAchievements();
}
		
}
}
