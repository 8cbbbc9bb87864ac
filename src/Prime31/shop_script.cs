/*
 * Google Play in-app purchases for gem packs. Start initializes billing and queries five product
 * IDs, purchase_inapp maps a button index from 0 to 4 to one product, and BuySuccess credits the
 * reward for the same index. BuySuccess adds gems, or for index 4 gems, gold and two weapons. It
 * then spawns popups that show the amount, saves through DataManagers and refreshes the currency
 * display by message.
 */
using UnityEngine;

namespace Prime31
{
public class shop_script : MonoBehaviour
{
public GameObject UI_GEMUP;
public GameObject UI_GOLDUP;

public GameObject GoldUIForm;

void Start () 
	{
	string androidKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";	
	GoogleIAB.init( androidKey);

	// The order of this array matches the 0–4 indices used by purchase_inapp and BuySuccess.
	string[] skus = 
	new string[] {"com.evmetia.pixelfps.100gem", "com.evmetia.pixelfps.500gem", "com.evmetia.pixelfps.1000gem","com.evmetia.pixelfps.5000gem","com.evmetia.pixelfps.starterpack"};
	GoogleIAB.queryInventory( skus );

	
	}

void purchase_inapp(int i)
{
	// An index outside 0–4 matches no case, so no purchase starts.
	switch(i)
		{
		case 0:
		GoogleIAB.purchaseProduct( "com.evmetia.pixelfps.100gem" );
		break;
		
		case 1:
		GoogleIAB.purchaseProduct( "com.evmetia.pixelfps.500gem" );
		break;
		
		case 2:
		GoogleIAB.purchaseProduct( "com.evmetia.pixelfps.1000gem" );
		break;
		
		case 3:
		GoogleIAB.purchaseProduct( "com.evmetia.pixelfps.5000gem" );
		break;
		
		case 4:
		GoogleIAB.purchaseProduct( "com.evmetia.pixelfps.starterpack" );
		break;
		}
}

void BuySuccess(int itemnum)
	{

switch(itemnum)
	{
	case 0:
	DataManagers.Instance.gameData.GEM=DataManagers.Instance.gameData.GEM+100; 
	GameObject ob0 = Instantiate(UI_GEMUP) as GameObject;
	ob0.SendMessage("GOLDUP",100);

	break;
	
	case 1:
	DataManagers.Instance.gameData.GEM=DataManagers.Instance.gameData.GEM+500; 
	GameObject ob1 = Instantiate(UI_GEMUP) as GameObject;
	ob1.SendMessage("GOLDUP",500);

	break;
	
	case 2:
	// Index 2 credits 1100 gems and index 3 credits 6000, more than the 1000 and 5000 in their
	// product IDs.
	DataManagers.Instance.gameData.GEM=DataManagers.Instance.gameData.GEM+1100; 
	GameObject ob2 = Instantiate(UI_GEMUP) as GameObject;
	ob2.SendMessage("GOLDUP",1100);

	break;
	
	case 3:
	DataManagers.Instance.gameData.GEM=DataManagers.Instance.gameData.GEM+6000; 
	GameObject ob3 = Instantiate(UI_GEMUP) as GameObject;
	ob3.SendMessage("GOLDUP",6000);

	break;
	
	case 4:
	DataManagers.Instance.gameData.GEM=DataManagers.Instance.gameData.GEM+500; 

	DataManagers.Instance.gameData.GOLD=DataManagers.Instance.gameData.GOLD+3000;
	// Marks W1_Have[1] and W4_Have[2] as owned; Weapon_Inven polls these lists and drops the lock
	// overlay for those weapons.
	DataManagers.Instance.gameData.W1_Have[1] = true;
	DataManagers.Instance.gameData.W4_Have[2] = true;
	GameObject ob5 = Instantiate(UI_GEMUP) as GameObject;
	ob5.SendMessage("GOLDUP",500);
	GameObject ob6 = Instantiate(UI_GOLDUP) as GameObject;
	ob6.SendMessage("GOLDUP",3000);
	
	// Stores the starter-pack purchase in PlayerPrefs.
	PlayerPrefs.SetInt("INAPP_STARTERKIT",1);
	break;
	}

// Runs after every case, including an unknown index, so the save and the display refresh happen
// even when nothing was credited.
DataManagers.Instance.SaveData();
GoldUIForm.SendMessage("SetUI");
	}
}
}
