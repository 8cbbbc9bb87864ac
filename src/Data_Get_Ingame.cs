using UnityEngine;

/// <summary>
/// Stats of the four equipped weapons at their saved levels, as DataBaseScript gives them. Filled in
/// Awake, before the guns' Start reads them.
/// </summary>
public class Data_Get_Ingame : MonoBehaviour
{
    public float[] Weapon1_GetData;
    public float[] Weapon2_GetData;
    public float[] Weapon3_GetData;
    public float[] Weapon4_GetData;

    void Awake()
    {
        DataManagers.GameData data = Singleton<DataManagers>.Instance.gameData;
        int[] inven = data.Weapon_Inven;

        Weapon1_GetData = DataBaseScript.instance.DataGet_W1(inven[0], data.W1_Lv[inven[0]]);
        Weapon2_GetData = DataBaseScript.instance.DataGet_W2(inven[1], data.W2_Lv[inven[1]]);
        Weapon3_GetData = DataBaseScript.instance.DataGet_W3(inven[2], data.W3_Lv[inven[2]]);
        Weapon4_GetData = DataBaseScript.instance.DataGet_W4(inven[3], data.W4_Lv[inven[3]]);
    }
}
