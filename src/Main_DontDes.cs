using UnityEngine;

public class Main_DontDes : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Passing the component keeps its whole GameObject alive across scene loads.
        DontDestroyOnLoad(this);
	}
}
