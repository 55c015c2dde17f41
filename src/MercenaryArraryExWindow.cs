/*
 * Confirmation dialog for expanding the mercenary team list. It shows the remaining times and, on
 * confirm, sends the extend request if the player has at least 50 diamonds, or else shows the
 * not-enough-diamonds tip.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;

/// <summary>
/// 兵团扩充提示界面
/// </summary>
public class MercenaryArraryExWindow : WindowBase
{
    public CustomLabel hintLabel;
    private static Dictionary<string, int> list_sortItem;
    public void InitHint(int leftTimes)
    {
        hintLabel.text = LanguageRead.TextById("mercenaryteam1004", leftTimes);
    }

    // 按钮点击
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        switch(go.name)
        {
            // 关闭界面
            case "CloseButton":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
            // 取消
            case "CancelButton":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
            // 确认
            case "ConfirmButton":
                Singleton<UIManager>.Instance.removeWindow(this);

                // The window is removed before this check, so it closes in both branches. The
                // 50-diamond threshold is checked locally.
                if(Singleton<GameData>.Instance.playerData.iDiamond >= 50)
                {
                    Singleton<MercLogic>.Instance.SendExtendQue();
                }
                else
                {
                    Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                }
                break;
        }
    }
}
