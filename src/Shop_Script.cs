/*
 * Drives the shop screen. A tab state chooses which of five panels is visible, gems are exchanged
 * for gold, and another handler loads the Lobby scene. Start clears the interstitial flag, shows
 * or hides the event badges according to eventOn, restores the last tab from the "SHOPTYPE" key,
 * and opens the starter-kit panel on the first visit only. The tab handlers set Shop_State and
 * then call SetUI. None of these private handlers is called here, so they are reached by name, for
 * example through UI messages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Shop_Script : MonoBehaviour
{
public bool eventOn = false;
public GameObject[] eventSprite;
public GameObject UI_GOLD;
public GameObject UI_GEM;
public GameObject UI_MATERIAL;
public GameObject UI_MINE;
public GameObject UI_STARTERKIT;
private int Shop_State = 0;
public GameObject GoldUIForm;
public int PerSent_StarterPack;
public GameObject UI_GOLDUP;

public AudioClip SFX_CLICK;
public AudioClip SFX_BUY;
public AudioClip SFX_ERROR;


public GameObject[] selectedButton;
public UILabel[] selectedLabel;


void Start () {
// Setting this to zero keeps FullAD from requesting an interstitial, because FullAD only does so
// when the key reads 1.
PlayerPrefs.SetInt("InterstitalADMOB",0);

// Event sprites are visible exactly when eventOn is true; the same flag raises the payouts in
// GetGold.
if(eventOn==true)
	{
	for(int i=0;i<eventSprite.Length;i++)
		{
		eventSprite[i].SetActive(true);
		}
	}
else
	{
	for(int i=0;i<eventSprite.Length;i++)
		{
		eventSprite[i].SetActive(false);
		}
	}



// A missing key reads as 0, so the gold tab opens by default.
Shop_State = PlayerPrefs.GetInt("SHOPTYPE");
SetUI();	
// This runs after SetUI, so the starter-kit panel that SetUI has just hidden can be reopened on
// the first visit.
SetStarterKit();	
}
void SetStarterKit()
	{
	// The flag is set right after the panel is shown and persists in PlayerPrefs, so the panel
	// pops up only once across sessions.
	if(PlayerPrefs.GetInt("INAPP_STARTERKIT2")==0)
	 	{
	  	UI_STARTERKIT.SetActive(true);
	  	PlayerPrefs.SetInt("INAPP_STARTERKIT2",1);
	 	}
	}
void Update () {
}

void SetUI()
	{
	// Each case turns on one panel and turns off the other four; a state outside 0–4 leaves the
	// panels as they were.
	switch(Shop_State)
		{
		 case 0:
		 //gold
		 UI_GOLD.SetActive(true);
		 UI_GEM.SetActive(false);
		 UI_MATERIAL.SetActive(false);
		 UI_MINE.SetActive(false);
		 UI_STARTERKIT.SetActive(false);
		 break;
		 
		 case 1:
		 //gem
		 UI_GOLD.SetActive(false);
		 UI_GEM.SetActive(true);
		 UI_MATERIAL.SetActive(false);
		 UI_MINE.SetActive(false);
		 UI_STARTERKIT.SetActive(false);
		 break;
		 
		 case 2:
		 //material
		 UI_GOLD.SetActive(false);
		 UI_GEM.SetActive(false);
		 UI_MATERIAL.SetActive(true);
		 UI_MINE.SetActive(false);
		 UI_STARTERKIT.SetActive(false);
		 break;
		 
		 case 3:
		 //mine
		 UI_GOLD.SetActive(false);
		 UI_GEM.SetActive(false);
		 UI_MATERIAL.SetActive(false);
		 UI_MINE.SetActive(true);
		 UI_STARTERKIT.SetActive(false);
		 break;
		 
		 case 4:
		 //free
		 UI_GOLD.SetActive(false);
		 UI_GEM.SetActive(false);
		 UI_MATERIAL.SetActive(false);
		 UI_MINE.SetActive(false);
		 UI_STARTERKIT.SetActive(true);
		 break;
		}	
		
	// Grays out and deselects all five tab buttons, then highlights the current one; for example,
	// state 2 shows selectedButton[2] and whitens selectedLabel[2]. Both arrays need at least five
	// entries, and Shop_State must be a valid index into them.
	if(Shop_State!=5)
		{
		//not starterpack
			
			
		for(int i=0;i<5;i++)
		{
		selectedButton[i].SetActive(false);
		selectedLabel[i].color = Color.gray;
		}
		
		selectedButton[Shop_State].SetActive(true);
		selectedLabel[Shop_State].color = Color.white;
		}

	}

/// <summary>
/// The tab handlers use these state numbers: gold 0, gem 1, material 2, mine 3 and free 4, matching
/// the cases in SetUI.
/// </summary>
void togold()
	{
	Shop_State = 0;
	SetUI();
	}
	
void togem()
	{
	Shop_State = 1;
	SetUI();
	}

void tomaterial()
	{
	Shop_State = 2;
	SetUI();	
	}
	
	void tofree()
	{
	Shop_State = 4;
	SetUI();	
	}

void tomine()
	{
	Shop_State = 3;
	SetUI();	
	}

	

/// <summary>
/// Indices 0–3 are gem-to-gold packs: 100 gems give 1000 gold (2500 during events), 500 give 5000
/// (12500), 1000 give 10000 (27500) and 5000 give 50000 (150000). The player must hold at least the
/// gem price; otherwise only the error sound plays and nothing changes.
/// </summary>
void GetGold(int gold_num)
	{
	
	switch(gold_num)
		{
		case 0:
		if(DataManagers.Instance.gameData.GEM>=100)
			{
			// The popup receives the gold amount through its GOLDUP message, and SaveData then
			// stores the gem deduction and the gold gain together.
			GameObject ob = Instantiate(UI_GOLDUP) as GameObject;
			DataManagers.Instance.gameData.GEM-=100;
			if(eventOn==true)
				{
				ob.SendMessage("GOLDUP",2500);
				DataManagers.Instance.gameData.GOLD+=2500;	
				}
			else
				{
				ob.SendMessage("GOLDUP",1000);
				DataManagers.Instance.gameData.GOLD+=1000;	
				}
			DataManagers.Instance.SaveData();
			GetComponent<AudioSource>().PlayOneShot(SFX_BUY);
			}
		else
			{
			GetComponent<AudioSource>().PlayOneShot(SFX_ERROR);
			}
		break;
		
		case 1:
		if(DataManagers.Instance.gameData.GEM>=500)
			{
			GameObject ob1 = Instantiate(UI_GOLDUP) as GameObject;
			DataManagers.Instance.gameData.GEM-=500;
			if(eventOn==true)
				{
				ob1.SendMessage("GOLDUP",12500);
				DataManagers.Instance.gameData.GOLD+=12500;	
				}
			else
				{
				ob1.SendMessage("GOLDUP",5000);
				DataManagers.Instance.gameData.GOLD+=5000;	
				}
			
			DataManagers.Instance.SaveData();
			GetComponent<AudioSource>().PlayOneShot(SFX_BUY);
			}
		else
			{
			GetComponent<AudioSource>().PlayOneShot(SFX_ERROR);
			}
		break;
		
		case 2:
		if(DataManagers.Instance.gameData.GEM>=1000)
			{
			GameObject ob2 = Instantiate(UI_GOLDUP) as GameObject;
			DataManagers.Instance.gameData.GEM-=1000;
			if(eventOn==true)
				{
				ob2.SendMessage("GOLDUP",27500);
				DataManagers.Instance.gameData.GOLD+=27500;	
				}
			else
				{
				ob2.SendMessage("GOLDUP",10000);
				DataManagers.Instance.gameData.GOLD+=10000;	
				}
			DataManagers.Instance.SaveData();
			GetComponent<AudioSource>().PlayOneShot(SFX_BUY);
			}
		else
			{
			GetComponent<AudioSource>().PlayOneShot(SFX_ERROR);
			}		
		break;
		
		case 3:
		if(DataManagers.Instance.gameData.GEM>=5000)
			{
			GameObject ob3 = Instantiate(UI_GOLDUP) as GameObject;
			DataManagers.Instance.gameData.GEM-=5000;
			if(eventOn==true)
				{
				ob3.SendMessage("GOLDUP",150000);
				DataManagers.Instance.gameData.GOLD+=150000;	
				}
			else
				{
				ob3.SendMessage("GOLDUP",50000);
				DataManagers.Instance.gameData.GOLD+=50000;	
				}
			
			DataManagers.Instance.SaveData();
			GetComponent<AudioSource>().PlayOneShot(SFX_BUY);
			}
		else
			{
			GetComponent<AudioSource>().PlayOneShot(SFX_ERROR);
			}		
		break;
		}
	
	// Refreshes the currency labels on every call, whether or not anything was bought.
	GoldUIForm.SendMessage("SetUI");
	
	}

void tolobby()
	{
	SceneManager.LoadScene("Lobby");
	}

/// <summary>
/// Closing the starter kit returns to the gold tab; the show-once flag stays set, so the panel does
/// not reopen on later visits.
/// </summary>
void tocancelstarterkit()
	{
	UI_STARTERKIT.SetActive(false);
	Shop_State = 0;
	SetUI();
	}
}
