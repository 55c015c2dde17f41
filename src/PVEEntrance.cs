/*
 * Entry screen for the PvE modes. It shows the current hell progress and maps button clicks, by
 * object name, to opening the hell, expedition or guild stage windows.
 */
using UnityEngine;

public class PVEEntrance : WindowBase
{
    public UILabel curHellProgressLabel;

    public override void OnStart()
    {
        base.OnStart();
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.PVEEntrance);
    }

    /// <summary>
    /// Each case first calls GameLogic.ShowFuncEnableTip with a feature id; if that returns true,
    /// the method returns before anything opens and this window stays. Otherwise, including for an
    /// unknown name, the window removes itself at the end.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        switch (go.name)
        {
            case "HellButton":
                if (GameLogic.ShowFuncEnableTip(13001, false)) return;
                Singleton<UIManager>.Instance.openWindow<HellWindow>();
                break;

            case "ExploreButton":
                if (GameLogic.ShowFuncEnableTip(17001, false)) return;
                // The expedition window is given a CloseAction that reopens this entrance;
                // ExploreWindow runs it from doDestroy.
                Singleton<UIManager>.Instance.openWindow<ExploreWindow>(c =>
                {
                    c.CloseAction = ()=> Singleton<UIManager>.Instance.openWindow<PVEEntrance>();
                });
                break;
            case "EnterStageBtn":
                if (GameLogic.ShowFuncEnableTip(1070, false)) return;

                int iGuildId = Singleton<GameData>.Instance.playerData.iGuildId;
                // A guild id of 0 opens the apply dialog. Any other id opens the guild stage
                // window with ShowUI(2).
                if (iGuildId == 0)
                {
                    Singleton<UIManager>.Instance.openDialogWindow<GuildApplyWindow>();
                }
                else
                {
                    Singleton<UIManager>.Instance.openWindow<GuildStageMainWindow>(c => c.ShowUI(2));
                }
                break;
            default:
                break;
        }

        Singleton<UIManager>.Instance.removeWindow<PVEEntrance>();
    }

    public override void OnWindowOpened()
    {
        base.OnWindowOpened();
        UpdateHellEntrance();
    }

    private void UpdateHellEntrance()
    {
        // The progress label shows hellData.curHellProgress in the hell1002 text.
        curHellProgressLabel.text = LanguageRead.TextById("hell1002", Singleton<GameData>.Instance.hellData.curHellProgress.ToString());
    }
}
