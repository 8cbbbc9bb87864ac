/*
 * Fades the attached UISprite's alpha over TransTime seconds, then loads NextScne. FadeIn raises
 * alpha from 0 and loads as soon as it reaches 1. FadeOut lowers alpha from 1, then GOnext waits
 * WaitTime before loading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class NextScene_Alpha : MonoBehaviour {

	public enum TYPE
	{
		FadeIn,
		FadeOut,
		R3,
		R4,
		
	}
	UISprite ThisSprite;
	public float TransTime;
	public float WaitTime;

	public string NextScne;
	public TYPE ThisType = TYPE.FadeIn;
	Color ThisColor;
	float AlphaFloat;
	bool UseIt;
	void Start () {
		ThisSprite = GetComponent<UISprite>();
		
		ThisColor = ThisSprite.color ;
		UseIt = false;
		switch (ThisType)
		{
		case TYPE.FadeIn:
			AlphaFloat = 0 ;
			break;
		case TYPE.FadeOut:
			AlphaFloat = 1 ;
			break;
		}
	}
	IEnumerator GOnext()
	{	
		// Switching to R3 stops Update from calling either fade function, so alpha holds during
		// the wait.
		ThisType = TYPE.R3;
		yield return new WaitForSeconds (WaitTime);
		SceneManager.LoadScene(NextScne);
	}

	void Update () {
		switch (ThisType)
		{
		case TYPE.FadeIn:
			FadeIn_Funtion();
			break;
		case TYPE.FadeOut:
			FadeOut_Funtion();
			break;	
		case TYPE.R3  :
			break;	
	
		}
		ThisColor.a = AlphaFloat ;
		ThisSprite.color = ThisColor;
		

	
	}
	void FadeIn_Funtion()
	{
		if (!UseIt) {
			// With TransTime 2 at 60 fps, each frame adds about 0.0083, so alpha reaches 1 after
			// about 2 seconds. UseIt stops a second load.
			AlphaFloat += Time.deltaTime / TransTime;
				if (AlphaFloat >= 1) {
			     Debug.Log ("페이드인 끝.");
				  SceneManager.LoadScene (NextScne);
				    UseIt = true;
			  }
		 }
		
	}
	void FadeOut_Funtion()
	{
		if (!UseIt) {
			AlphaFloat -= Time.deltaTime / TransTime;
				if (AlphaFloat <= 0) {
			  Debug.Log("페이드아웃 끝.");
				  StartCoroutine ("GOnext");
				UseIt = true;
			  }
		 }
		
	}
}
