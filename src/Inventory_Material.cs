/*
 * Every half second, shows the owned count of the material chosen by ThisMaterialNum and sets the
 * sprite to "m" plus that index; for example, index 3 uses sprite m3.
 */
using UnityEngine;

public class Inventory_Material : MonoBehaviour
{
public UILabel Label_Number;
public UISprite Sprite_This;
public int ThisMaterialNum = 0;

void Start () {
InvokeRepeating("SetNumber",0,0.5f);
}

void SetNumber()
	{
	var m_num = DataManagers.Instance.gameData.MAT_Have[ThisMaterialNum];
	Label_Number.text =""+m_num;
	Sprite_This.spriteName = "m"+ThisMaterialNum;
	
	}
}
