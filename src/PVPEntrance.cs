/*
 * Entry screen for the PvP-side features: button clicks are matched by object name to the arena,
 * valley battlefield, mine warfare or suit compose windows.
 */
using LanveTo;
using Assets.Scripts.R2Core;
using UnityEngine;

public class PVPEntrance : WindowBase
{
    bool m_requestInfo = false;

    /// <summary>
    /// The guide is started from Unity's Start message rather than from an OnStart override.
    /// </summary>
    void Start()
    {
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.PVPEntrance);
    }

    /// <summary>
    /// As in PVEEntrance, a true result from ShowFuncEnableTip returns early and keeps this window
    /// open. Every other path, including an unmatched name, removes it. The arena opens by WindowID
    /// through OpenUIWindow, while the others open by type.
    /// </summary>
    public override void buttonEventBase( GameObject go )
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "Arena":
                {
                    if (GameLogic.ShowFuncEnableTip(1012, false)) return;
                    Singleton<UIManager>.Instance.OpenUIWindow(UIManager.WindowID.ArenaWindow);
                }
                break;
            case "Valley":
                {
                    if (GameLogic.ShowFuncEnableTip(11001, false)) return;
                    Singleton<UIManager>.Instance.openWindow<ValleyBattleField>();
                }
                break;
            case "Mine":
                {
                    if (GameLogic.ShowFuncEnableTip(10001, false)) return;
                    Singleton<UIManager>.Instance.openWindow<MineWarfareWindow>();
                }
                break;
            case "suit":
                {
                    if (GameLogic.ShowFuncEnableTip(9003, false)) return;
                    Singleton<UIManager>.Instance.openWindow<SuitComposeWindow>();
                }
                break;
        }
        Singleton<UIManager>.Instance.removeWindow<PVPEntrance>();
    }
}
