/*
 * Fills the map-select panel for the four equipped weapons. For each slot it shows the weapon
 * sprite, its level, its damage per second rounded down, and up to five grade stars. Equipped ids
 * come from Weapon_Inven in the saved data. Each id indexes its slot's level array, and the id and
 * level together go to the matching DataBaseScript getter, whose returned values feed the DPS
 * label and the star count. Everything is set once, from Start.
 */
using UnityEngine;

public class SelectMap_HaveGun : MonoBehaviour {
    public WeaponCraft DataCraft;
    /// <summary>
    /// Sprite_Gun, Label_GunLv, Label_DPS and Grade are read at indexes 0 to 3, so each needs at
    /// least four entries. Slot n shows weapon type n+1.
    /// </summary>
    public UISprite[] Sprite_Gun;
    public UILabel[] Label_GunLv;
    public UILabel[] Label_DPS;

    /// <summary>
    /// Each entry is the parent of one slot's star sprites.
    /// </summary>
    public GameObject[] Grade;
    // Use this for initialization
    void Start () {
        SetGunUI();
	}

    void SetGunUI()
    {
        // inven holds one equipped weapon id per type, from W1 in slot 0 to W4 in slot 3. Each id
        // picks both the sprite and the level entry.
        int[] inven = Singleton<DataManagers>.Instance.gameData.Weapon_Inven;

        // The sprite name joins the type prefix and the id, so id 2 in slot 0 shows "W1_2". A
        // sprite with that name must exist for the UISprite to draw it.
        Sprite_Gun[0].spriteName = "W1_" + Singleton<DataManagers>.Instance.gameData.Weapon_Inven[0];
        Sprite_Gun[1].spriteName = "W2_" + Singleton<DataManagers>.Instance.gameData.Weapon_Inven[1];
        Sprite_Gun[2].spriteName = "W3_" + Singleton<DataManagers>.Instance.gameData.Weapon_Inven[2];
        Sprite_Gun[3].spriteName = "W4_" + Singleton<DataManagers>.Instance.gameData.Weapon_Inven[3];

        // W1_Lv through W4_Lv are indexed by weapon id, so each must be longer than the largest id
        // stored for that type.
        Label_GunLv[0].text = "Level    " + Singleton<DataManagers>.Instance.gameData.W1_Lv[inven[0]];
        Label_GunLv[1].text = "Level    " + Singleton<DataManagers>.Instance.gameData.W2_Lv[inven[1]];
        Label_GunLv[2].text = "Level    " + Singleton<DataManagers>.Instance.gameData.W3_Lv[inven[2]];
        Label_GunLv[3].text = "Level    " + Singleton<DataManagers>.Instance.gameData.W4_Lv[inven[3]];

        // The value layout differs by type. DPS sits at index 4 for W1 and W2 but at index 3 for
        // W3 and W4. Mathf.Floor drops the fraction, so 37.8 shows as 37.
        Label_DPS[0].text = "DPS   " + Mathf.Floor(DataBaseScript.instance.DataGet_W1(inven[0], Singleton<DataManagers>.Instance.gameData.W1_Lv[inven[0]])[4]);
        Label_DPS[1].text = "DPS   " + Mathf.Floor(DataBaseScript.instance.DataGet_W2(inven[1], Singleton<DataManagers>.Instance.gameData.W2_Lv[inven[1]])[4]);
        Label_DPS[2].text = "DPS   " + Mathf.Floor(DataBaseScript.instance.DataGet_W3(inven[2], Singleton<DataManagers>.Instance.gameData.W3_Lv[inven[2]])[3]);
        Label_DPS[3].text = "DPS   " + Mathf.Floor(DataBaseScript.instance.DataGet_W4(inven[3], Singleton<DataManagers>.Instance.gameData.W4_Lv[inven[3]])[3]);

        // The parameterless GetComponentsInChildren includes the Grade object itself if it carries
        // a UISprite, and it skips inactive objects. It must therefore yield at least five
        // sprites, in hierarchy order, when this runs, or the indexing below throws.
        UISprite[] G1 = Grade[0].GetComponentsInChildren<UISprite>();

        // The grade is taken from index 5 for W1 and W2 and from index 4 for W3 and W4, then
        // floored to an int. A value n from 1 to 5 turns on the first n stars and turns off the
        // rest, so 3 lights stars 0 to 2. Any other value leaves the stars as they were.
        switch (Mathf.FloorToInt(DataBaseScript.instance.DataGet_W1(inven[0], Singleton<DataManagers>.Instance.gameData.W1_Lv[inven[0]])[5]))
        {
            case 1:
                G1[0].gameObject.SetActive(true);
                G1[1].gameObject.SetActive(false);
                G1[2].gameObject.SetActive(false);
                G1[3].gameObject.SetActive(false);
                G1[4].gameObject.SetActive(false);

                break;
            case 2:
                G1[0].gameObject.SetActive(true);
                G1[1].gameObject.SetActive(true);
                G1[2].gameObject.SetActive(false);
                G1[3].gameObject.SetActive(false);
                G1[4].gameObject.SetActive(false);

                break;
            case 3:
                G1[0].gameObject.SetActive(true);
                G1[1].gameObject.SetActive(true);
                G1[2].gameObject.SetActive(true);
                G1[3].gameObject.SetActive(false);
                G1[4].gameObject.SetActive(false);

                break;
            case 4:
                G1[0].gameObject.SetActive(true);
                G1[1].gameObject.SetActive(true);
                G1[2].gameObject.SetActive(true);
                G1[3].gameObject.SetActive(true);
                G1[4].gameObject.SetActive(false);

                break;
            case 5:
                G1[0].gameObject.SetActive(true);
                G1[1].gameObject.SetActive(true);
                G1[2].gameObject.SetActive(true);
                G1[3].gameObject.SetActive(true);
                G1[4].gameObject.SetActive(true);

                break;
        }



        // Slot 1 uses the same star logic and also reads the grade at index 5.
        UISprite[] G2 = Grade[1].GetComponentsInChildren<UISprite>();

        switch (Mathf.FloorToInt(DataBaseScript.instance.DataGet_W2(inven[1], Singleton<DataManagers>.Instance.gameData.W2_Lv[inven[1]])[5]))
        {
            case 1:
                G2[0].gameObject.SetActive(true);
                G2[1].gameObject.SetActive(false);
                G2[2].gameObject.SetActive(false);
                G2[3].gameObject.SetActive(false);
                G2[4].gameObject.SetActive(false);

                break;
            case 2:
                G2[0].gameObject.SetActive(true);
                G2[1].gameObject.SetActive(true);
                G2[2].gameObject.SetActive(false);
                G2[3].gameObject.SetActive(false);
                G2[4].gameObject.SetActive(false);

                break;
            case 3:
                G2[0].gameObject.SetActive(true);
                G2[1].gameObject.SetActive(true);
                G2[2].gameObject.SetActive(true);
                G2[3].gameObject.SetActive(false);
                G2[4].gameObject.SetActive(false);

                break;
            case 4:
                G2[0].gameObject.SetActive(true);
                G2[1].gameObject.SetActive(true);
                G2[2].gameObject.SetActive(true);
                G2[3].gameObject.SetActive(true);
                G2[4].gameObject.SetActive(false);

                break;
            case 5:
                G2[0].gameObject.SetActive(true);
                G2[1].gameObject.SetActive(true);
                G2[2].gameObject.SetActive(true);
                G2[3].gameObject.SetActive(true);
                G2[4].gameObject.SetActive(true);

                break;
        }



        // Slot 2 reads the grade at index 4, one lower than W1 and W2.
        UISprite[] G3 = Grade[2].GetComponentsInChildren<UISprite>();

        switch (Mathf.FloorToInt(DataBaseScript.instance.DataGet_W3(inven[2], Singleton<DataManagers>.Instance.gameData.W3_Lv[inven[2]])[4]))
        {
            case 1:
                G3[0].gameObject.SetActive(true);
                G3[1].gameObject.SetActive(false);
                G3[2].gameObject.SetActive(false);
                G3[3].gameObject.SetActive(false);
                G3[4].gameObject.SetActive(false);

                break;
            case 2:
                G3[0].gameObject.SetActive(true);
                G3[1].gameObject.SetActive(true);
                G3[2].gameObject.SetActive(false);
                G3[3].gameObject.SetActive(false);
                G3[4].gameObject.SetActive(false);

                break;
            case 3:
                G3[0].gameObject.SetActive(true);
                G3[1].gameObject.SetActive(true);
                G3[2].gameObject.SetActive(true);
                G3[3].gameObject.SetActive(false);
                G3[4].gameObject.SetActive(false);

                break;
            case 4:
                G3[0].gameObject.SetActive(true);
                G3[1].gameObject.SetActive(true);
                G3[2].gameObject.SetActive(true);
                G3[3].gameObject.SetActive(true);
                G3[4].gameObject.SetActive(false);

                break;
            case 5:
                G3[0].gameObject.SetActive(true);
                G3[1].gameObject.SetActive(true);
                G3[2].gameObject.SetActive(true);
                G3[3].gameObject.SetActive(true);
                G3[4].gameObject.SetActive(true);

                break;
        }


        // Slot 3 also reads the grade at index 4. Its five cases match the other slots.
        UISprite[] G4 = Grade[3].GetComponentsInChildren<UISprite>();

        switch (Mathf.FloorToInt(DataBaseScript.instance.DataGet_W4(inven[3], Singleton<DataManagers>.Instance.gameData.W4_Lv[inven[3]])[4]))
        {
            case 1:
                G4[0].gameObject.SetActive(true);
                G4[1].gameObject.SetActive(false);
                G4[2].gameObject.SetActive(false);
                G4[3].gameObject.SetActive(false);
                G4[4].gameObject.SetActive(false);

                break;
            case 2:
                G4[0].gameObject.SetActive(true);
                G4[1].gameObject.SetActive(true);
                G4[2].gameObject.SetActive(false);
                G4[3].gameObject.SetActive(false);
                G4[4].gameObject.SetActive(false);

                break;
            case 3:
                G4[0].gameObject.SetActive(true);
                G4[1].gameObject.SetActive(true);
                G4[2].gameObject.SetActive(true);
                G4[3].gameObject.SetActive(false);
                G4[4].gameObject.SetActive(false);

                break;
            case 4:
                G4[0].gameObject.SetActive(true);
                G4[1].gameObject.SetActive(true);
                G4[2].gameObject.SetActive(true);
                G4[3].gameObject.SetActive(true);
                G4[4].gameObject.SetActive(false);
                break;

            case 5:
                G4[0].gameObject.SetActive(true);
                G4[1].gameObject.SetActive(true);
                G4[2].gameObject.SetActive(true);
                G4[3].gameObject.SetActive(true);
                G4[4].gameObject.SetActive(true);
                break;
        }
    }
}
