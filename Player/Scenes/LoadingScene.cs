using UnityEngine;
using static Build;

/// <summary>
/// A loading screen: its bar fills over Time_Next seconds, then it opens the next scene, or the
/// tutorial when it was never finished. It shows an interstitial, and hides the banner before a game,
/// and a tip in the saved language.
/// </summary>
public static class LoadingScene
{
    public static void Build(string next)
    {
        GameObject ui = UIRoot();
        GameObject loading = Obj("Loading", ui);
        Add<loading_toLobby>(loading, l =>
        {
            l.Time_Next = 3;
            l.NextScene = next;
            l.TutorialScene = "Tutorial";
            l.persent_bar = Slider(loading, "Bar");
        });
        // After loading_toLobby, whose Start turns the interstitial on for this screen.
        GameObject ad = Obj("FullAD");
        Add<FullAD>(ad, f => f.InterstitalADMOB = "YOUR_ADMOB_INTERSTITIAL_ID");
        if (next == "Game") Add<Hide_Banner>(ad);
        else Add<Out_Banner>(ad);

        // A tip in the saved language, on a panel that slides in (UI_MOVE plays its clip).
        GameObject tip = Obj("Tip", ui);
        Add<Animation>(tip);
        Add<UI_MOVE>(tip, m => m.Animation_Move = new AnimationClip("Tip_SlideIn"));
        Add<Tip_Script>(tip, t =>
        {
            t.Label_Tip = Label(tip, "Label_Tip");
            t.UIFONT = new[] { new Font("font_EN"), new Font("font_KR"), new Font("font_JP"), new Font("font_CN"), new Font("font_TH") };
            t.MaxTipNum = 3;
            t.Tip_EN = Tips[0];
            t.Tip_KR = Tips[1];
            t.Tip_JP = Tips[2];
            t.Tip_CA = Tips[3];
            t.Tip_TH = Tips[4];
        });
    }

    /// <summary>The tips by language (Language 0..4: English, Korean, Japanese, Chinese, Thai).</summary>
    public static readonly string[][] Tips =
    {
        new[] { "Aim for the head: a headshot hurts twice as much.", "Reload before the next wave comes.", "Upgrade your weapons to clear the harder stages." },
        new[] { "머리를 노리세요: 헤드샷은 두 배의 피해를 줍니다.", "다음 웨이브가 오기 전에 재장전하세요.", "어려운 스테이지를 깨려면 무기를 강화하세요." },
        new[] { "頭を狙え：ヘッドショットは2倍のダメージ。", "次の波が来る前にリロードしよう。", "難しいステージには武器を強化しよう。" },
        new[] { "瞄准头部：爆头造成双倍伤害。", "在下一波到来之前装弹。", "强化武器以通关更难的关卡。" },
        new[] { "เล็งที่หัว: ยิงหัวสร้างความเสียหายสองเท่า", "บรรจุกระสุนก่อนคลื่นถัดไปจะมา", "อัปเกรดอาวุธเพื่อผ่านด่านที่ยากขึ้น" },
    };
}
