/*
 * Builds the join list and the flag picker when the window wakes, then reacts to two events: a
 * list update refills the grid, and a join event replaces this window with GuildMainWindow.
 * OnAwake registers both handlers before asking the server for the list, and doDestroy unregisters
 * the same two and releases the grid, so the two methods must stay paired. Founding a guild sends
 * the trimmed name with the flag last picked in the toggle group.
 */
using Guilds;
using UnityEngine;

/// <summary>
/// For a player without a guild: the list of guilds to join, and a panel to found one (name and
/// flag). Once joined or founded, the guild screen opens.
/// </summary>
public class GuildApplyWindow : WindowBase
{
    public Transform guildListRoot;
    public GameObject createPanel;
    public UIInput nameInput;
    public Transform flagRoot;

    private GuildListGrid m_cGuildList;
    private GuildFlagToggleGroup m_cFlags;
    /// <summary>
    /// Flag sent when founding. It starts at 1 and is overwritten by the toggle group's callback
    /// each time a flag is picked.
    /// </summary>
    private int m_iFlag = 1;

    public override void OnAwake()
    {
        base.OnAwake();
        m_cGuildList = new GuildListGrid();
        m_cGuildList.OnInit(guildListRoot);
        m_cFlags = new GuildFlagToggleGroup();
        m_cFlags.OnInit(flagRoot, flag => m_iFlag = flag);
        // The found panel starts hidden. Only CreateBtn and CreateCancelBtn show or hide it.
        createPanel.SetActive(false);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildListUpdate, OnGuildList);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildJoined, OnGuildJoined);
        Singleton<GuildLogic>.Instance.SendGuildList(0);
    }

    private void OnGuildList(params object[] par)
    {
        m_cGuildList.SetupData();
    }

    private void OnGuildJoined(params object[] par)
    {
        Singleton<UIManager>.Instance.removeWindow(this);
        // The apply window is removed before the guild screen opens, so the two do not stay up
        // together.
        Singleton<UIManager>.Instance.openWindow<GuildMainWindow>();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "RefreshBtn":
                Singleton<GuildLogic>.Instance.SendGuildList(1);
                break;
            case "CreateBtn":
                createPanel.SetActive(true);
                break;
            case "CreateCancelBtn":
                createPanel.SetActive(false);
                break;
            case "CreateConfirmBtn":
                // Trimmed so that a name of only spaces counts as empty and no request is sent.
                // For example, "  " becomes "" and nothing goes out.
                string name = nameInput.value.Trim();
                if (!string.IsNullOrEmpty(name))
                    Singleton<GuildLogic>.Instance.SendGuildCreate(name, m_iFlag);
                break;
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }

    public override void doDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildListUpdate, OnGuildList);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildJoined, OnGuildJoined);
        m_cGuildList.OnDelete();
        base.doDestroy();
    }
}
