using UnityEngine;

public class Main_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
       
        // Clears the "UNITYADS" flag every time this object starts.
        PlayerPrefs.SetInt("UNITYADS", 0);
      
	}
}
