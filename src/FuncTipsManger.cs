using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the tip marks sent with the ShowFuncTips event (funcEnum, bool) and shows them on the town's
/// and the bottom bar's buttons, and plays the level-up effect on the main window.
/// </summary>
public class FuncTipsManger : Singleton<FuncTipsManger>
{
    public FuncTipsList cache = new FuncTipsList();

    /// <summary>Each mark below the UI root ("Tips" on a button) and the functions whose tip shows it.</summary>
    private static readonly Dictionary<string, funcEnum[]> marks = new Dictionary<string, funcEnum[]>
    {
        { "MainTownWindow/Buttons/Bulletln/Tips", new[] { funcEnum.Mail } },
        { "MainTownWindow/Buttons/Mehr/Tips", new[] { funcEnum.Friend } },
        { "MainTownWindow/Buttons/Aufgabe/Tips", new[] { funcEnum.TaskGrowth, funcEnum.TaskDaily } },
        { "MainWindow/Common/PackBtn/Tips", new[] { funcEnum.Pack } },
        { "MainWindow/Common/MercBtn/Tips", new[] { funcEnum.Mercenary } },
        { "MainWindow/Common/SkillBtn/Tips", new[] { funcEnum.Skill_Boss, funcEnum.Skill_PVP_A, funcEnum.Skill_PVP_D, funcEnum.Skill_GVG } },
    };

    /// <summary>Shows each mark of an open window while one of its functions has its tip on; windows call it when they open.</summary>
    public void ShowMarks()
    {
        GameObject root = Singleton<UIManager>.Instance.UIScaleRoot;
        if (root == null)
            return;
        foreach (KeyValuePair<string, funcEnum[]> mark in marks)
        {
            Transform t = root.transform.Find(mark.Key);
            if (t != null)
                t.gameObject.SetActive(cache.TipsList.Exists(tips => tips.show && System.Array.IndexOf(mark.Value, tips.func) >= 0));
        }
    }

    public FuncTipsManger()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ShowFuncTips, OnShowFuncTips);
    }

    void OnShowFuncTips(params object[] par)
    {
        if (par == null || par.Length < 2)
            return;
        funcEnum func = (funcEnum)par[0];
        FuncTips tips = cache.TipsList.Find(t => t.func == func);
        if (tips == null)
        {
            tips = new FuncTips { func = func };
            cache.TipsList.Add(tips);
        }
        tips.show = (bool)par[1];
        ShowMarks();
    }

    public void ClearCatch()
    {
        cache.TipsList.Clear();
        cache.EffEnable = false;
    }

    /// <summary>Shows the main window's level-up effect with the new level until its tween ends.</summary>
    public void ShowLevelUpEffect()
    {
        MainWindow win = Singleton<UIManager>.Instance.getWindow<MainWindow>();
        if (win == null || win.levelUpEffect == null)
            return;
        cache.EffEnable = true;
        GameObject effect = win.levelUpEffect;
        effect.SetActive(true);
        Transform lvNum = effect.transform.Find("LvNum");
        UILabel label = lvNum.GetComponent<UILabel>();
        if (label != null)
            label.text = Singleton<GameData>.Instance.playerData.iLv.ToString();
        effect.transform.Find("Figure").GetComponent<UISpriteAnimation>().Play();
        UITweener tw = lvNum.GetComponent<UITweener>();
        tw.onFinished.Clear();
        EventDelegate.Add(tw.onFinished, () =>
        {
            cache.EffEnable = false;
            win.HideLeveUpEffect();
        });
        tw.ResetToBeginning();
        tw.PlayForward();
    }
}
