using LanveTo;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Report after the offline idle battle or a rush (windowData.ReportData): where the idle battle
/// goes on, the time the report covers and the gold and experience earned in it. Closing it (the
/// shared CloseBtn) moves the first-login window sequence on.
/// </summary>
public class ReportWindow : WindowBase
{
    public UILabel mapLabel;
    public UILabel timeLabel;
    public UILabel goldLabel;
    public UILabel expLabel;

    public override void OnAwake()
    {
        base.OnAwake();
        R2CfgMap map = Singleton<GameData>.Instance.mapdata.CurMap;
        mapLabel.text = map == null ? string.Empty : LanguageRead.TextById(map.lanNameID);
        W2C_IDLE_OFFLINE report = Singleton<GameData>.Instance.windowData.ReportData;
        if (report == null)
            return;
        timeLabel.text = TimeKit.TimeTransformHMS(report.offTime);
        goldLabel.text = "+" + report.gold;
        expLabel.text = "+" + report.expr;
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<GameData>.Instance.windowData.ReportData = null;
        Singleton<FirstLoginMgr>.Instance.CheckNext();
    }
}
