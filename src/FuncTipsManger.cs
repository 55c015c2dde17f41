using UnityEngine;

/// <summary>
/// Keeps the tip marks sent with the ShowFuncTips event (funcEnum, bool) and plays the level-up
/// effect on the main window.
/// </summary>
public class FuncTipsManger : Singleton<FuncTipsManger>
{
    public FuncTipsList cache = new FuncTipsList();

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
