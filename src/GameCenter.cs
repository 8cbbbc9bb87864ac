/*
 * Static bindings to native Game Center functions linked into the iOS player ("__Internal"),
 * covering sign-in, score and achievement reporting, the built-in leaderboard and achievement
 * views, a banner, achievement reset and a login check. Each call goes straight to native code
 * with no managed checks in between.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GameCenter
{	
[DllImport("__Internal")]
public static extern void AuthenticateLocalUser();
		
[DllImport("__Internal")]
public static extern void SubmitScore(float score, string GameCenterName);
		
[DllImport("__Internal")]
public static extern void reportAchievementIdentifier(float percentComplete, string identifier);
		
[DllImport("__Internal")]
public static extern void showGameCenter();

[DllImport("__Internal")]
public static extern void showLeaderboard();
		
[DllImport("__Internal")]
public static extern void showAchievements();
		
[DllImport("__Internal")]
public static extern void showBanner(string title, string message);
		
[DllImport("__Internal")]
public static extern void resetAchievements();
		
[DllImport("__Internal")]
public static extern bool IsLogin();
}
