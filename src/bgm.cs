using UnityEngine;

/// <summary>
/// Music and effect sources kept from the first scene. SetBgm and SetEffect mute them when the
/// "bgmoff" or "effectoff" pref is 1.
/// </summary>
public class bgm : MonoBehaviour
{
    public static bgm instance;

    public AudioSource BGM;
    public AudioSource EFFECT;

    void Awake()
    {
        instance = this;
    }

    public void SetBgm()
    {
        BGM.mute = PlayerPrefs.GetInt("bgmoff") == 1;
    }

    public void SetEffect()
    {
        EFFECT.mute = PlayerPrefs.GetInt("effectoff") == 1;
    }
}
