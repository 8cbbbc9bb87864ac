/*
 * Shows one random tip on start in the saved language. The "Language" PlayerPrefs index, 0 to 4
 * for the EN, KR, JP, CA and TH arrays, picks both the label font and the tip array.
 */
using UnityEngine;

public class Tip_Script : MonoBehaviour
{
public UILabel Label_Tip;

private string TipText;
public Font[] UIFONT;
public int MaxTipNum;
private int LanguageNum;

public string[] Tip_EN;
public string[] Tip_KR;
public string[] Tip_JP;
public string[] Tip_CA;
public string[] Tip_TH;

void Start () {

LanguageNum = PlayerPrefs.GetInt("Language");
SetTip();
}

void SetTip()
	{
	// The integer Random.Range excludes its upper bound, so rn runs from 0 to MaxTipNum-1, and
	// each tip array needs at least MaxTipNum entries.
	int rn = Random.Range(0,MaxTipNum);
	
	Label_Tip.trueTypeFont = UIFONT[LanguageNum];
	switch(LanguageNum)
		{
		case 0:
		TipText = Tip_EN[rn];
		break;
		
		case 1:
		TipText = Tip_KR[rn];
		break;
		
		case 2:
		TipText = Tip_JP[rn];
		break;
		
		case 3:
		TipText = Tip_CA[rn];
		break;
		case 4:
		TipText = Tip_TH[rn];
		break;	
		}
	
	Label_Tip.text = ""+ TipText;
	}
}
