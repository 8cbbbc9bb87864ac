using UnityEngine;
using UnityEngine.SceneManagement;

public class ToBackBtn : MonoBehaviour {
    public string BackScene;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // On Android the Escape key code is the hardware back button.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(BackScene);
        }
	}
}
