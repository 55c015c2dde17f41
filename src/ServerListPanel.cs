/*
 * Builds the server-choice panel from the groups ServerListManager downloaded. Show destroys the
 * group rows it made before, adds one GroupItem per group, and shows the servers of the first
 * group. Clicking a group redraws the server grid from GroupItem.SelectedItem. Clicking a server
 * stores it in ServerListManager.CurServer and as GameData.curSeverID, then returns to the first
 * login panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Server choice: the groups of the server list (GroupItem rows) and the servers of the selected
/// group. Picking a server makes it the current one and goes back to the first login panel.
/// </summary>
public class ServerListPanel : MonoBehaviour
{
    public UIGrid groupGrid;
    public GroupItem groupPrefab;
    public UIGrid serverGrid;
    public GameObject serverPrefab;

    private List<GameObject> rows = new List<GameObject>();

    void Awake()
    {
        // Both prefabs stay hidden as templates for the rows that are cloned from them.
        groupPrefab.gameObject.SetActive(false);
        serverPrefab.SetActive(false);
    }

    /// <summary>
    /// Ids are compared as strings, so "7" matches server id 7. An unknown id, or an empty list,
    /// gives back the id itself as the name.
    /// </summary>
    public static string ServerName(string serverId)
    {
        foreach (ServerGroup group in ServerListManager.Instance.Groups)
            foreach (ServerGroup.Server server in group.servers)
                if (server.id.ToString() == serverId)
                    return server.name;
        return serverId;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // The previous group rows are destroyed first so that reopening the panel does not
        // duplicate groups.
        foreach (GameObject row in rows)
            Destroy(row);
        rows.Clear();
        GroupItem first = null;
        foreach (ServerGroup group in ServerListManager.Instance.Groups)
        {
            GroupItem item = NGUITools.AddChild(groupGrid.gameObject, groupPrefab.gameObject).GetComponent<GroupItem>();
            item.gameObject.SetActive(true);
            item.UpdateItem(group);
            item.CallBack = OnGroupClick;
            rows.Add(item.gameObject);
            if (first == null)
                first = item;
        }
        groupGrid.Reposition();
        // With no groups this is null and the server grid is left as it was.
        GroupItem.SelectedItem = first;
        if (first != null)
            ShowServers(first.mgroup);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void OnGroupClick(GroupItem item)
    {
        if (GroupItem.SelectedItem != null)
            ShowServers(GroupItem.SelectedItem.mgroup);
    }

    private void ShowServers(ServerGroup group)
    {
        // Clears the earlier servers but skips the serverPrefab template in case it is a child of
        // this grid.
        for (int i = serverGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = serverGrid.transform.GetChild(i).gameObject;
            if (child != serverPrefab)
                Destroy(child);
        }
        foreach (ServerGroup.Server server in group.servers)
        {
            GameObject go = NGUITools.AddChild(serverGrid.gameObject, serverPrefab);
            go.SetActive(true);
            go.transform.Find("Name").GetComponent<UILabel>().text = server.name;
            // Copied to a local so that each click handler keeps its own server.
            ServerGroup.Server chosen = server;
            UIEventListener.Get(go).onClick = g => OnServerClick(chosen);
        }
        serverGrid.Reposition();
    }

    /// <summary>The chosen server is the one SysLogin connects to.</summary>
    private void OnServerClick(ServerGroup.Server server)
    {
        ServerListManager.Instance.CurServer = server;
        // SdkLoginPanel.Show passes this string to ServerName to label the chosen server.
        Singleton<GameData>.Instance.curSeverID = server.id.ToString();
        Singleton<UIManager>.Instance.getWindow<LoginWindow>().ShowSdkLoginPanel();
    }
}
