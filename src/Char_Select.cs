/*
 * Shows only the player object at the saved Skin index, which is 0 when none is saved.
 */
using UnityEngine;

public class Char_Select : MonoBehaviour {

    public GameObject[] PlayerOb;

    void Start()
    {
        int a = PlayerPrefs.GetInt("Skin");
        for (int i = 0; i < PlayerOb.Length; i++)
            PlayerOb[i].SetActive(false);

        PlayerOb[a].SetActive(true);
    }
}
