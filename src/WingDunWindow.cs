using UnityEngine;

/// <summary>
/// The heaven dungeon of the wing screen: today's free and diamond runs used of their totals and
/// the diamonds gained. Go_Button, enabled while a run is left, runs it (WingLogic.SendHeavenFeather) and shows the feathers in
/// WingRwdWindow; the counts redraw on UpdateWing.
/// </summary>
public class WingDunWindow : WindowBase
{
    public UILabel freeLabel;
    public UILabel diamondTimesLabel;
    public UILabel diamondLabel;
    public UIButton goButton;

    public override void OnAwake()
    {
        base.OnAwake();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateWing, OnUpdateWing);
        ShowUI();
        WingLogic.Instance.SendHeavenInfo();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateWing, OnUpdateWing);
    }

    void OnUpdateWing(params object[] par)
    {
        ShowUI();
    }

    void ShowUI()
    {
        WingData wd = WingData.Data;
        freeLabel.text = wd.heavenFree + "/" + wd.totalFree;
        diamondTimesLabel.text = wd.heavenDiamond + "/" + wd.totalDiamond;
        diamondLabel.text = wd.diamond.ToString();
        goButton.isEnabled = wd.heavenFree < wd.totalFree || wd.heavenDiamond < wd.totalDiamond;
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "Go_Button":
                if (!goButton.isEnabled)
                    break;
                WingLogic.Instance.SendHeavenFeather();
                UIManager.Instance.openDialogWindow<WingRwdWindow>();
                break;
            case "Close_Button":
                UIManager.Instance.removeWindow(this);
                break;
        }
    }
}
