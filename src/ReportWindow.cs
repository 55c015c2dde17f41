using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Report after the offline idle battle or a rush: where the idle battle goes on. Closing it
/// moves the first-login window sequence on.
/// </summary>
public class ReportWindow : WindowBase
{
    public UILabel mapLabel;

    public override void OnAwake()
    {
        base.OnAwake();
        R2CfgMap map = Singleton<GameData>.Instance.mapdata.CurMap;
        mapLabel.text = map == null ? string.Empty : LanguageRead.TextById(map.lanNameID);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        if (go.name == "CloseBtn")
            Singleton<UIManager>.Instance.removeWindow(this);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<GameData>.Instance.windowData.ReportData = null;
        Singleton<FirstLoginMgr>.Instance.CheckNext();
    }
}
