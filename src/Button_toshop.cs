/*
 * Stores the chosen shop category as a number under the SHOPTYPE key, then loads the Shop scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Button_toshop : MonoBehaviour
{
    public enum TYPE_SHOP
    {
        GOLD, GEM, MATERIAL,FREE,MINE,STARTERPACK
    }
    public TYPE_SHOP ThisType = TYPE_SHOP.GOLD;
    void OnClick()
    {
        switch(ThisType)
        {
            // FREE has no case, so the stored value stays as it was; MINE stores 3 and STARTERPACK
            // stores 4.
            case TYPE_SHOP.GOLD: PlayerPrefs.SetInt("SHOPTYPE", 0); break;
            case TYPE_SHOP.GEM: PlayerPrefs.SetInt("SHOPTYPE", 1); break;
            case TYPE_SHOP.MATERIAL: PlayerPrefs.SetInt("SHOPTYPE", 2); break;
            case TYPE_SHOP.MINE: PlayerPrefs.SetInt("SHOPTYPE", 3); break;
            case TYPE_SHOP.STARTERPACK: PlayerPrefs.SetInt("SHOPTYPE", 4); break;
        }
        SceneManager.LoadScene("Shop");
    }
}
