/*
 * Every half second, updates one weapon slot's lock and selection overlays. WeaponType 1–4 picks
 * the ownership list (W1_Have to W4_Have) and the Weapon_Inven entry at index WeaponType-1, and
 * both are checked against WeaponNum. The lock shows when the weapon is not owned, and the select
 * marker shows when it is the equipped weapon of that type. Because this polls, changes made
 * elsewhere, such as the starter pack setting W1_Have[1], appear without a direct call.
 */
using UnityEngine;

public class Weapon_Inven : MonoBehaviour
{
public int WeaponType;//1 2 3 4
public int WeaponNum = 0;

public GameObject UI_LOCK;
public GameObject UI_SELECT;


void Start () {
InvokeRepeating("SetUI",0, 0.5f);
}

void Update () {

}

void SetUI()
	{
// A WeaponType outside 1–4 matches no case and leaves both overlays as they were.
switch(WeaponType)
	{
	case 1:
	//weapon1
	if(DataManagers.Instance.gameData.W1_Have[WeaponNum]==true)
		{
		UI_LOCK.SetActive(false);
		}
	else
		{
		UI_LOCK.SetActive(true);
		}
	
	if(DataManagers.Instance.gameData.Weapon_Inven[0]==WeaponNum)
		{
		UI_SELECT.SetActive(true);
		}
	else
		{
		UI_SELECT.SetActive(false);
		}
	break;
	
	case 2:
	//weapon2
	if(DataManagers.Instance.gameData.W2_Have[WeaponNum]==true)
		{
		UI_LOCK.SetActive(false);
		}
	else
		{
		UI_LOCK.SetActive(true);
		}
	
	if(DataManagers.Instance.gameData.Weapon_Inven[1]==WeaponNum)
		{
		UI_SELECT.SetActive(true);
		}
	else
		{
		UI_SELECT.SetActive(false);
		}
	break;
	
	
	case 3:
	//weapon3
	if(DataManagers.Instance.gameData.W3_Have[WeaponNum]==true)
		{
		UI_LOCK.SetActive(false);
		}
	else
		{
		UI_LOCK.SetActive(true);
		}
	
	if(DataManagers.Instance.gameData.Weapon_Inven[2]==WeaponNum)
		{
		UI_SELECT.SetActive(true);
		}
	else
		{
		UI_SELECT.SetActive(false);
		}
	break;
	
	
	case 4:
	//weapon4
	if(DataManagers.Instance.gameData.W4_Have[WeaponNum]==true)
		{
		UI_LOCK.SetActive(false);
		}
	else
		{
		UI_LOCK.SetActive(true);
		}
	
	if(DataManagers.Instance.gameData.Weapon_Inven[3]==WeaponNum)
		{
		UI_SELECT.SetActive(true);
		}
	else
		{
		UI_SELECT.SetActive(false);
		}
	break;
	
	}
	
	
	}
}
