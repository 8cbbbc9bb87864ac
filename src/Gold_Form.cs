/*
 * Writes the saved gold and gem totals into two labels; other shop scripts call SetUI by message
 * after they change either currency.
 */
using UnityEngine;

public class Gold_Form : MonoBehaviour
{
public UILabel Label_Gold;
public UILabel Label_Gem;

void Start () {
SetUI();
}

public void SetUI()
	{
	int gold_num = DataManagers.Instance.gameData.GOLD;
	int gem_num = DataManagers.Instance.gameData.GEM;
	
	Label_Gold.text =""+gold_num;
	Label_Gem.text =""+gem_num;
	}
}
