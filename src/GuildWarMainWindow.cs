/*
 * Draws the guild war summary from GameData.guildWarData. One handler serves three events and the
 * first draw in OnAwake, so any of those replies redraws the whole panel. Nothing is drawn while
 * battleState is null, and the tree and cheer buttons do nothing until their data has arrived.
 * OnAwake asks for the battle state only after registering, so the reply reaches the handler.
 */
using UnityEngine;

/// <summary>
/// The guild war: whether a battle is on (State, the server's battleState.state), the sign-up
/// close, the pairing of the current battle and the cheer boost. TreeBtn opens the bracket,
/// CheerBtn cheers for diamonds. Redraws on each battle state and record reply.
/// </summary>
public class GuildWarMainWindow : WindowBase
{
    /// <summary>
    /// The values match the numbers in battleState.state. Only inBattle shows the battle mark.
    /// </summary>
    public enum State { notInBattle = 0, inBattle = 1 }

    public GameObject inBattleMark;
    public UILabel versusLabel;
    public UILabel boostLabel;
    public UILabel startTimeLabel;

    public override void OnAwake()
    {
        base.OnAwake();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildWarBattleStateUpdate, OnWarUpdate);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildWarDataUpdate, OnWarUpdate);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildWarBattleRecordUpdate, OnWarUpdate);
        OnWarUpdate();
        GuildWarLogic.SendReqBattleState();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildWarBattleStateUpdate, OnWarUpdate);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildWarDataUpdate, OnWarUpdate);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildWarBattleRecordUpdate, OnWarUpdate);
    }

    void OnWarUpdate(params object[] par)
    {
        GuildWarData data = Singleton<GameData>.Instance.guildWarData;
        // Until the first state reply arrives, the labels keep whatever they held before.
        if (data.battleState == null)
            return;
        inBattleMark.SetActive(data.battleState.state == (int)State.inBattle);
        // startTime is a server stamp that TimeManager turns into a DateTime. It is shown as year,
        // month, day, hour and minute.
        startTimeLabel.text = Singleton<TimeManager>.Instance.StampToDateTime(data.battleState.startTime).ToString("yyyy-MM-dd HH:mm");
        boostLabel.text = data.battleState.attrBoost.ToString();
        // The pairing text shows only once a bracket (battleTree) has arrived. Until then it is
        // blank.
        versusLabel.text = data.battleTree == null ? string.Empty : data.guildVersusString;
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "TreeBtn":
                if (Singleton<GameData>.Instance.guildWarData.battleTree != null)
                    Singleton<UIManager>.Instance.openDialogWindow<GuildWarTreeWindow>();
                break;
            case "CheerBtn":
                if (Singleton<GameData>.Instance.guildWarData.battleState != null)
                    GuildWarLogic.SendReqCheer();
                break;
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }
}
