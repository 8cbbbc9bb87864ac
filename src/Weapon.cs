using UnityEngine;

/// <summary>
/// The weapon prefabs of each slot, W1_n at index n of Weapon1 and so on. GetSelectedWeapon gives
/// the four equipped ones in slot order: primary, secondary, melee, grenade.
/// </summary>
public class Weapon : MonoBehaviour
{
    public GameObject[] Weapon1;
    public GameObject[] Weapon2;
    public GameObject[] Weapon3;
    public GameObject[] Weapon4;

    public GameObject[] GetSelectedWeapon()
    {
        int[] inven = Singleton<DataManagers>.Instance.gameData.Weapon_Inven;
        return new GameObject[] { Weapon1[inven[0]], Weapon2[inven[1]], Weapon3[inven[2]], Weapon4[inven[3]] };
    }
}
