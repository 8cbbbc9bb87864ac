/*
 * Loads the scene named by NextScene when the button is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Button_to : MonoBehaviour {
    public string NextScene;
    void OnClick()
    {
        SceneManager.LoadScene(NextScene);
    }
}
