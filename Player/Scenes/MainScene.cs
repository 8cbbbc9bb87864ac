using UnityEngine;
using static Build;

/// <summary>
/// The first scene: the objects kept for the whole run (DataManagers, bgm, MineManager,
/// DataBaseScript, GameCenter), the start scripts (Play Games sign-in among them) and a fade to the
/// loading scene.
/// </summary>
public static class MainScene
{
    /// <summary>The save's shape as the inspector sets it: one entry per weapon, material, map.</summary>
    public static DataManagers.GameData NewGameData()
    {
        DataManagers.GameData d = new DataManagers.GameData();
        d.W1_Have = new bool[12];
        d.W2_Have = new bool[8];
        d.W3_Have = new bool[6];
        d.W4_Have = new bool[4];
        d.W1_Have[0] = d.W2_Have[0] = d.W3_Have[0] = d.W4_Have[0] = true;
        d.W1_Lv = new int[12];
        d.W2_Lv = new int[8];
        d.W3_Lv = new int[6];
        d.W4_Lv = new int[4];
        d.MAT_Have = new int[30];
        d.Weapon_Inven = new int[4];
        d.StageClear = new int[9];
        return d;
    }

    public static void Build()
    {
        GameObject data = Obj("DataManagers");
        Add<DataManagers>(data, d => { d.NextScene = "Loading"; d.gameData = NewGameData(); });
        Add<Main_DontDes>(data);

        GameObject music = Obj("bgm");
        Add<bgm>(music, b => { b.BGM = Audio(music); b.EFFECT = Audio(music); });
        Add<Main_DontDes>(music);

        GameObject mine = Obj("MineManager");
        Add<MineManager>(mine);
        Add<Main_DontDes>(mine);

        GameObject db = Obj("DataBaseScript");
        Add<DataBaseScript>(db);
        Add<Main_DontDes>(db);

        GameObject main = Obj("Main");
        Add<Main_Script>(main);
        Add<FPS60>(main, f => f.FrameRate = 60);

        GameObject ui = UIRoot();
        UISprite fade = Sprite(ui, "Fade", "black");
        fade.color = new Color(0, 0, 0, 0);
        Add<NextScene_Alpha>(fade.gameObject, n => { n.ThisType = NextScene_Alpha.TYPE.FadeIn; n.TransTime = 1f; n.NextScne = "Loading"; });

        GameObject admob = Obj("Admob");
        Add<Admob_Main>(admob, a => a.BannerAdmob = "YOUR_ADMOB_BANNER_ID");

        // Play Games: a silent sign-in at start, unless TestMode.
        Add<Google_Login>(Obj("Google_Login"));
        Add<UnityAnalyticsIntegration>(main);

        // Game Center, kept for the whole run: its events, and its test panel of nine buttons,
        // off until switched on (`set GameCenter GameCenterGUI.enabled true`).
        GameObject gameCenter = Obj("GameCenter");
        Add<GameCenterEvents>(gameCenter);
        Add<GameCenter_Main_>(gameCenter);
        Add<gameceneter>(gameCenter);
        Add<GameCenterGUI>(gameCenter, g => g.enabled = false);
        Add<Main_DontDes>(gameCenter);
    }
}
