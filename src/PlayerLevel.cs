/*
 * Fills a player-progress screen once when it starts, from the saved kill count and play time held
 * by DataManagers. Start finds the player's level by walking the levelAmount thresholds and shows
 * kills against the next threshold. SetUI_Once then formats the play time as hours, minutes and
 * seconds, picks a rank from fixed kill bands, sets the rank sprite and unlocks achievements
 * through Prime31.PlayGameServices. The level and the rank come from the same kill count but use
 * different cut-offs, and nothing here refreshes the labels after Start.
 */
using UnityEngine;

public class PlayerLevel : MonoBehaviour {

	/// <summary>
	/// Shows kills so far against the total at which the next level begins, or the text Max Level
	/// at level 50.
	/// </summary>
	public UILabel Label_KilledMonster;
	/// <summary>
	/// Shows the saved play time as HH:MM:SS; the hours field grows past two digits instead of
	/// wrapping.
	/// </summary>
	public UILabel Label_PlayTime;
	/// <summary>
	/// Its sprite name is set to the rank number as text, from 1 to 6.
	/// </summary>
	public UISprite Sprite_Rank;

	/// <summary>
	/// Copy of the saved kill count taken in Start; the level search reads it.
	/// </summary>
	int killedMosterCount = 0;

	/// <summary>
	/// Level found in Start, from 1 to 50; it picks which threshold the kill label shows.
	/// </summary>
	int playerLevel = 1;	
	/// <summary>
	/// Kill totals per level: level k means at least levelAmount[k-1] and fewer than levelAmount[k]
	/// kills, for k from 1 to 49. Entry 0 is never compared, and reaching levelAmount[49], 3130,
	/// gives level 50. The first five steps are 10 apart, then each group of four steps grows by
	/// 10, ending at steps of 120.
	/// </summary>
	int[] levelAmount = new int[]{0, 10, 20, 30, 40,
		50, 70, 90, 110, 130,
		160, 190, 220, 250, 290,
		330, 370, 410, 460, 510,
		560, 610, 670, 730, 790,
		850, 920, 990, 1060, 1130,
		1210, 1290, 1370, 1450, 1540,
		1630, 1720, 1810, 1910, 2010,
		2110, 2210, 2320, 2430, 2540,
		2650, 2770, 2890, 3010, 3130};

	

	// Use this for initialization
	void Start () {

		// The count is read once here; kills added later are not shown until this component starts
		// again.
		killedMosterCount = Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER;

		// The chain stops at the first threshold above the count. For example 75 kills fails every
		// test up to levelAmount[6]=70, passes 75 < levelAmount[7]=90, and gives level 7. A
		// negative count also lands here at level 1.
		if(killedMosterCount < levelAmount[1]){
			playerLevel = 1;  

			// Each branch shows kills over the threshold of its own level, the total at which the
			// next level begins; 5 kills shows 5 / 10.
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[2]){
			playerLevel = 2;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[3]){
			playerLevel = 3;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[4]){
			playerLevel = 4;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[5]){
			playerLevel = 5;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[6]){
			playerLevel = 6;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[7]){
			playerLevel = 7;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[8]){
			playerLevel = 8;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[9]){
			playerLevel = 9;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[10]){
			playerLevel = 10;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[11]){
			playerLevel = 11;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[12]){
			playerLevel = 12;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[13]){
			playerLevel = 13;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[14]){
			playerLevel = 14;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[15]){
			playerLevel = 15;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[16]){
			playerLevel = 16;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[17]){
			// With 400 kills the level is 17, since levelAmount[16]=370 <= 400 <
			// levelAmount[17]=410, and the label reads 400 / 410.
			playerLevel = 17;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[18]){
			playerLevel = 18;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[19]){
			playerLevel = 19;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[20]){
			playerLevel = 20;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[21]){
			playerLevel = 21;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[22]){
			playerLevel = 22;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[23]){
			playerLevel = 23;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[24]){
			playerLevel = 24;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[25]){
			playerLevel = 25;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[26]){
			playerLevel = 26;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[27]){
			playerLevel = 27;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[28]){
			playerLevel = 28;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[29]){
			playerLevel = 29;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[30]){
			playerLevel = 30;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[31]){
			playerLevel = 31;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[32]){
			playerLevel = 32;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[33]){
			playerLevel = 33;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[34]){
			playerLevel = 34;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[35]){
			playerLevel = 35;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[36]){
			playerLevel = 36;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[37]){
			playerLevel = 37;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[38]){
			playerLevel = 38;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[39]){
			playerLevel = 39;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[40]){
			playerLevel = 40;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[41]){
			playerLevel = 41;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[42]){
			playerLevel = 42;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[43]){
			playerLevel = 43;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[44]){
			playerLevel = 44;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[45]){
			playerLevel = 45;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[46]){
			playerLevel = 46;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[47]){
			playerLevel = 47;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[48]){
			playerLevel = 48;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount < levelAmount[49]){
			// From 3010 to 3129 kills the level is 49, and the label reads for example 3050 /
			// 3130.
			playerLevel = 49;  
			
			Label_KilledMonster.text = string.Empty + Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER + " / " +  levelAmount[playerLevel];
		}else if(killedMosterCount >= levelAmount[49]){
			playerLevel = 50;  
			
			// At level 50 there is no higher threshold to show, since levelAmount has no index 50.
			Label_KilledMonster.text = "Max Level";
		}

		// Runs after the level label is set and reads the saved data again on its own.
		SetUI_Once();
	}

	/// <summary>
	/// Fills the play-time label and the rank sprite, and unlocks the achievements for the current
	/// rank band and those below it.
	/// </summary>
	void SetUI_Once(){
		//timer

		int playTimeSeconds = Singleton<DataManagers>.Instance.gameData.USER_PLAYTIME;
		// Whole hours by integer division; 3725 seconds gives 1.
		int temp = playTimeSeconds / 3600;
		// Minutes left after the hours; 3725 - 3600 = 125, and 125 / 60 gives 2.
		int temp2 = (playTimeSeconds - temp * 3600)/60;
		// Seconds left after hours and minutes; 3725 - 3600 - 120 gives 5, so the label reads
		// 01:02:05.
		int temp3 = playTimeSeconds - temp * 3600 - temp2 * 60;

		string HourString = string.Empty;
		string MinString = string.Empty;
		string SecString = string.Empty;

		// Pads single digits with one zero so each field has at least two characters; 360000
		// seconds gives 100:00:00.
		if(temp < 10){
			HourString = "0"+temp.ToString();
		}else{
			HourString = temp.ToString();
		}

		if(temp2 < 10){
			MinString = "0"+temp2.ToString();
		}else{
			MinString = temp2.ToString();
		}

		if(temp3 < 10){
			SecString = "0"+temp3.ToString();
		}else{
			SecString = temp3.ToString();
		}

		Label_PlayTime.text = HourString +":"+ MinString +":"+SecString;
	
		// The rank bands use their own cut-offs, 100, 200, 300, 500, 800 and 1300, independent of
		// levelAmount.
		int killCount = Singleton<DataManagers>.Instance.gameData.USER_KILLEDMONSTER;

		// Every branch below assigns this, so the 0 never reaches the sprite.
		int rankLevel = 0;

		// Below 100 kills, a negative count included, the rank is 1 and no achievement is
		// unlocked.
		if(killCount < 100){
			rankLevel = 1;
		}else if(killCount >= 100 && killCount < 200){
			// 100 to 199 kills gives rank 2.
			rankLevel = 2;

			// Each band unlocks its own achievement here, and the bands below it are unlocked
			// after this chain; the calls repeat every time this screen starts.
			Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_1", true);
		}else if(killCount >= 200 && killCount < 300){
			// 200 to 299 kills gives rank 3 and the second achievement; the loop after the chain
			// adds the first.
			rankLevel = 3;

			Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_2", true);
		}else if(killCount >= 300 && killCount < 500){
			rankLevel = 4;

			Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_3", true);
		}else if(killCount >= 500 && killCount < 800){
			rankLevel = 5;
			
			Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_4", true);
		}else if(killCount >= 800 && killCount < 1300){
			rankLevel = 6;
			// 800 to 1299 kills gives rank 6 with the fifth achievement.
			Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_5", true);
		}else{
			// At 1300 kills and above the rank stays 6, with the fifth achievement.
			rankLevel = 6;
			Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_5", true);
		}

		// The bands passed below the current one, for a player who skipped them between two visits.
		string[] passedBands = { "YOUR_ACHIEVEMENT_ID_1", "YOUR_ACHIEVEMENT_ID_2", "YOUR_ACHIEVEMENT_ID_3", "YOUR_ACHIEVEMENT_ID_4" };
		// Runs rankLevel - 2 times and unlocks the achievement of every band below the current
		// one: ranks 1 and 2 run it zero times, rank 4 unlocks the first two, rank 6 all four, so
		// the index never passes the array's last entry.
		for(int i = 0; i < rankLevel - 2; i++){
			Prime31.PlayGameServices.unlockAchievement(passedBands[i], true);
		}

		// Concatenating with string.Empty only converts the number, so the sprite name is one of 1
		// to 6.
		Sprite_Rank.spriteName = string.Empty + rankLevel.ToString();
	}
}
