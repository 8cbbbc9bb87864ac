/*
 * Keeps one character slot's lock and selection markers current by polling every half second. It
 * reads ownership from the saved game data and the selected skin from PlayerPrefs.
 */
using UnityEngine;

public class CharacterInven : MonoBehaviour {

    public int CharacterNumber = 0;
    public GameObject lockObject;
    public GameObject selectObject;

    // Use this for initialization
    void Start () {
        // Starts immediately and repeats, so a purchase or selection made elsewhere shows up
        // within half a second without notifying this component.
        InvokeRepeating("SetUI", 0.0f, 0.5f);
    }

    private void SetUI()
    {
        // Every case runs the same checks with CharacterNumber as the index; numbers outside 0 to
        // 4 leave both markers untouched.
        switch (CharacterNumber)
        {
            case 0:
                // The lock marker is hidden exactly when the character is owned.
                if (Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterNumber]) { lockObject.SetActive(false); }
                else { lockObject.SetActive(true); }

                // The select marker shows only on the slot whose number matches the saved Skin, so
                // among slots with distinct numbers at most one is marked.
                if (PlayerPrefs.GetInt("Skin") == CharacterNumber) { selectObject.SetActive(true); }
                else { selectObject.SetActive(false); }
                break;
            case 1:
                if (Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterNumber]) { lockObject.SetActive(false); }
                else { lockObject.SetActive(true); }
                
                if (PlayerPrefs.GetInt("Skin") == CharacterNumber) { selectObject.SetActive(true); }
                else { selectObject.SetActive(false); }
                break;
            case 2:
                if (Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterNumber]) { lockObject.SetActive(false); }
                else { lockObject.SetActive(true); }
                
                if (PlayerPrefs.GetInt("Skin") == CharacterNumber) { selectObject.SetActive(true); }
                else { selectObject.SetActive(false); }
                break;
            case 3:
                if (Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterNumber]) { lockObject.SetActive(false); }
                else { lockObject.SetActive(true); }
                
                if (PlayerPrefs.GetInt("Skin") == CharacterNumber) { selectObject.SetActive(true); }
                else { selectObject.SetActive(false); }
                break;
            case 4:
                if (Singleton<DataManagers>.Instance.gameData.Char_Have[CharacterNumber]) { lockObject.SetActive(false); }
                else { lockObject.SetActive(true); }

                if (PlayerPrefs.GetInt("Skin") == CharacterNumber) { selectObject.SetActive(true); }
                else { selectObject.SetActive(false); }
                break;
        }
    }
}
