/*
 * Holds the player's save data as one GameData object and moves it to and from PlayerPrefsPro2
 * under the "gameData" key. Awake sets up the store; Start then either loads the stored record and
 * repairs it, or builds and writes a new one, but only in the scene named "Main". Other scripts
 * read the data through DataManagers.Instance.gameData, and SaveData must be called after changing
 * fields for the change to be written. A TestMode panel in OnGUI offers save, load, delete and
 * scene-switch buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DataManagers : Singleton<DataManagers> {
	public string NextScene;
	public bool TestMode;
	public GameData gameData = new GameData();
	void Awake()
	{
		// Runs in Awake because Unity calls every Awake in a loaded scene before any Start, so the
		// store is ready when Start reads it.
		PlayerPrefsPro2.Init("DFS3");
		
	}

	void Start () {

		
		if (PlayerPrefsPro2.HasKey("gameData"))
		{
			Debug.Log ("Data Load : 기존데이터");
			gameData = PlayerPrefsPro2.GetClass<GameData>("gameData");
			// Each check repairs a stored record and saves at once: character 0 is marked owned,
			// and stages 0, 5 and 6 get a clear value of 1 if they hold 0. For example, a save
			// with StageClear[5] == 0 gets 1 and one SaveData call.
			if(!gameData.Char_Have[0]){
				gameData.Char_Have[0] = true;
				SaveData();}
			if(gameData.StageClear[0] == 0){
				gameData.StageClear[0] = 1;
				SaveData();}
			if(gameData.StageClear[5] == 0){
				gameData.StageClear[5] = 1;
				SaveData();}
			if(gameData.StageClear[6] == 0){
				gameData.StageClear[6] = 1;
				SaveData();}
		}
		else
		{
			// In any scene other than "Main", nothing is written and gameData stays the in-memory
			// default.
			if (SceneManager.GetActiveScene().name == "Main") {
				CheckLanguage ();
				Debug.Log("NotFound : gameData Key");
				Debug.Log("Data Create : 데이터 생성");
				//첫부팅
				gameData.playerName = SystemInfo.deviceUniqueIdentifier.Substring(0,6) + "Player";
				//첫 캐릭터 수령.
				if(!gameData.Char_Have[0]){
					gameData.Char_Have[0] = true;}
				if(gameData.StageClear[0] == 0){
					gameData.StageClear[0] = 1;}
				if(gameData.StageClear[5] == 0){
					gameData.StageClear[5] = 1;}
				if(gameData.StageClear[6] == 0){
					gameData.StageClear[6] = 1;}
				// Same call as SaveData, writing the new record once after all defaults are set.
				PlayerPrefsPro2.SetClass("gameData", gameData);
			} else {
				Debug.Log("메인씬이 아닌곳에서는 생성되지 않습니다.");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (gameData == null) {
			return;
		}
		
	}
	
	/// <summary>
	/// Writes the whole gameData object, so callers must invoke this after each change they want
	/// kept.
	/// </summary>
	public void SaveData()
	{
		PlayerPrefsPro2.SetClass("gameData", gameData);
	}
	
	/// <summary>
	/// If the key is missing, the current in-memory gameData stays as it is and only a log line is
	/// written.
	/// </summary>
	public void LoadData()
	{
		if (PlayerPrefsPro2.HasKey("gameData"))
		{
			gameData = PlayerPrefsPro2.GetClass<GameData>("gameData");
		}
		else
		{
			Debug.Log("NotFound : gameData Key");
		}
	}

	void SetSound()
	{
		PlayerPrefs.SetInt ("bgmoff",1);
		PlayerPrefs.SetInt ("effectoff",1);
		PlayerPrefs.SetInt ("Shadow",0);
	}

	void CheckLanguage(){
	
		
		// Mapping: English 0, Korean 1, Japanese 2, any Chinese variant 3, Thai 4, any other
		// language 0. For example, German gives 0.
		int NUM = 0;
		// Concatenating with "" turns the SystemLanguage enum into its name, so
		// StartsWith("Chinese") matches every Chinese variant.
		string str = Application .systemLanguage + "";
		if( str == "English"){
			NUM = 0;
		}else if(str == "Korean"){
			NUM = 1;
		}else if(str == "Japanese"){
			NUM = 2;
		}else if(str.StartsWith("Chinese")){
			NUM = 3;
		}else if(str == "Thai"){
			NUM = 4;
		}else{
			NUM = 0;
		}
		// Stored in Unity PlayerPrefs under "Language", apart from the gameData record.
		PlayerPrefs.SetInt ("Language",NUM);
		Debug.Log (Application .systemLanguage );
	}
	//------------------------------------------------------------------------------
	//여기서부터 데이타 클래스 영역 입니다.
	[System.Serializable]
	public class GameData
	{
		public string playerName;
		
	
		public int GOLD;
		public int GEM;
		
		public bool[] W1_Have;
		public bool[] W2_Have;
		public bool[] W3_Have;
		public bool[] W4_Have;
		
		public int[] W1_Lv;
		public int[] W2_Lv;
		public int[] W3_Lv;
		public int[] W4_Lv;
		
		public int[] MAT_Have;
		public int[] Weapon_Inven;
		/// <summary>
		/// A zero entry means the stage is locked, as read by LevelLockManager and MapLevelManager.
		/// </summary>
		public int[] StageClear;
		public int Max_StageClear;
		
		public int Mine_Speed_Lv;
		public int Mine_Max_Lv;
		

		public int USER_KILLEDMONSTER;
		public int USER_PLAYTIME;
		//-----캐릭터 관련
		public bool[] Char_Have = new bool[50];
		/// <summary>
		/// Per-stage clear flags for each difficulty, indexed by map or stage number.
		/// </summary>
		public bool[] easy = new bool[300];
		public bool[] normal = new bool[300];
		public bool[] hard = new bool[300];
		
	}

	//------------------------------------------데이타 
	void OnGUI()
	{
		// Delete wipes PlayerPrefsPro2 but leaves gameData in memory, so a later SaveData writes
		// it back.
		if (TestMode) {
			if (GUI.Button (new Rect (100, 10, 100, 100), "SaveData")) {
				PlayerPrefsPro2.SetClass ("gameData", gameData);
			}
			if (GUI.Button (new Rect (210, 10, 100, 100), "LoadData")) {
				if (PlayerPrefsPro2.HasKey ("gameData")) {
					gameData = PlayerPrefsPro2.GetClass<GameData> ("gameData");
				} else {
					Debug.Log ("NotFound : gameData Key");
				}
			}
			if (GUI.Button (new Rect (110, 210, 100, 100), "Delete")) {
				PlayerPrefsPro2.DeleteAll ();
				Debug.Log ("데이터 삭제.");
			}
			if (GUI.Button (new Rect (210, 210, 100, 100), "NextScene")) {
				SceneManager.LoadScene(NextScene);
			}
		}
	}


}
