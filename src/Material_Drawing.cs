/*
 * Sells material draws for gold or for gems. Each draw checks the balance, rolls a grade index
 * from 0 to 2 out of two percentage weights, spawns the matching GETMATUI prefab, takes the price,
 * saves, and tells GoldUIForm to run SetUI. Start writes both prices into their labels. If the
 * balance is too low, the error sound plays and nothing changes.
 */
using UnityEngine;

public class Material_Drawing : MonoBehaviour
{
    public GameObject GoldUIForm;

    public GameObject[] GETMATUI;

    
    public int GEM_PS_3;
    public int GEM_PS_2;

    public int GOLD_PS_3;
    public int GOLD_PS_2;

    public int Price_Gem;
    public int Price_Gold;

    public UILabel Label_Price_Gem;
    public UILabel Label_Price_Gold;

    public AudioClip SFX_CLICK;
    public AudioClip SFX_BUY;
    public AudioClip SFX_ERROR;

    // Use this for initialization
    void Start()
    {
        Label_Price_Gem.text = string.Empty + Price_Gem;
        Label_Price_Gold.text = string.Empty + Price_Gold;
    }

    /// <summary>
    /// Gold draw: it is allowed only when GOLD is at least Price_Gold. The gold is taken after the
    /// prefab is spawned and before SaveData, so the saved data holds the reduced balance.
    /// </summary>
    void Drawing_MatPack1()
    {

        if (Singleton<DataManagers>.Instance.gameData.GOLD >= Price_Gold)
        {
            int what_Grade = 0;
            // randomper runs 0 to 100. With GOLD_PS_2 at 20 and GOLD_PS_3 at 5, the values 0..74
            // give index 0, 75..94 give index 1, and 95..100 give index 2. The top band therefore
            // holds one more value than its percentage.
            int randomper = Random.Range(0, 101);
            if (randomper < 100 - GOLD_PS_2 - GOLD_PS_3)
            {
                what_Grade = 0;
            }
            else if (randomper >= 100 - GOLD_PS_2 - GOLD_PS_3 && randomper < 100 - GOLD_PS_3)
            {
                what_Grade = 1;
            }
            else if (randomper >= 100 - GOLD_PS_3)
            {
                what_Grade = 2;
            }
            Debug.Log("Gold Drawing");
            Debug.Log((what_Grade + 1)+"Grade Material");
            // GETMATUI needs at least three entries, one for each index.
            Instantiate(GETMATUI[what_Grade]);
            Singleton<DataManagers>.Instance.gameData.GOLD -= Price_Gold;
            Singleton<DataManagers>.Instance.SaveData();
            GoldUIForm.SendMessage("SetUI");
            GetComponent<AudioSource>().PlayOneShot(SFX_BUY);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(SFX_ERROR);
        }
    }

    /// <summary>
    /// The gem draw works the same way as the gold draw, but it checks and takes GEM and bands the
    /// roll with the GEM_PS weights.
    /// </summary>
    void Drawing_MatPack2()
    {
        
        if (Singleton<DataManagers>.Instance.gameData.GEM >= Price_Gem)
        {
            int what_Grade = 0;
            int randomper = Random.Range(0, 101);
            if (randomper < 100 - GEM_PS_2 - GEM_PS_3)
            {
                what_Grade = 0;
            }
            else if (randomper >= 100 - GEM_PS_2 - GEM_PS_3 && randomper < 100 - GEM_PS_3)
            {
                what_Grade = 1;
            }
            else if (randomper >= 100 - GEM_PS_3)
            {
                what_Grade = 2;
            }
            Debug.Log("Gem Drawing");
            Debug.Log((what_Grade + 1) + "Grade Material");
            Instantiate(GETMATUI[what_Grade]);
            Singleton<DataManagers>.Instance.gameData.GEM -= Price_Gem;
            Singleton<DataManagers>.Instance.SaveData();
            GoldUIForm.SendMessage("SetUI");
            GetComponent<AudioSource>().PlayOneShot(SFX_BUY);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(SFX_ERROR);
        }
    }
}
