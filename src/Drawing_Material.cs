/*
 * Draws one material when the object starts, shows it as sprite "m" plus its number and as a
 * label, adds one to the saved count for that number and saves. Grade picks a band: 1 gives 0 or
 * 1..MAX_G1, 2 gives 10 or 11..MAX_G2, 3 gives 20 or 21..MAX_G3.
 */
using UnityEngine;

public class Drawing_Material : MonoBehaviour
{
    public int Grade;
    
    public int Normal_PS;
    public int MAX_G1;
    public int MAX_G2;
    public int MAX_G3;

    public UISprite Sprite_Mat;
    public UILabel Label_Matname;

    // Use this for initialization
    void Start()
    {
        GetMaterial();
    }

    void GetMaterial()
    {
        // a runs 0 to 100, so Normal_PS 70 leaves 30 rolls (71..100) out of 101 that pick from the
        // band's range.
        int a = Random.Range(0, 101);
        int random = 0;
        switch (Grade)
        {
            case 1:
                if (a > Normal_PS)
                {
                    // The +1 makes MAX_G1 reachable, because the int overload excludes its upper
                    // bound.
                    random = Random.Range(1, MAX_G1+1);
                }
                else
                {
                    random = 0;
                }
                break;

            case 2:
                if (a > Normal_PS)
                {
                    random = Random.Range(11, MAX_G2+1);
                }
                else
                {
                    random = 10;
                }
                break;

            case 3:
                if (a > Normal_PS)
                {
                    random = Random.Range(21, MAX_G3+1);
                }
                else
                {
                    random = 20;
                }
                break;
        }
        Sprite_Mat.spriteName = "m" + random;
        Label_Matname.text = "Material " + random;
        // The drawn number indexes MAT_Have, so the array must be longer than the largest MAX_G
        // value.
        Singleton<DataManagers>.Instance.gameData.MAT_Have[random]++;
        Singleton<DataManagers>.Instance.SaveData();
        Debug.Log("m" + random);
    }
}
