/*
 * Fills a grid with recipient rows, rebuilt from scratch on each Show. A guild row comes first
 * when the guild data allows guild mail, then one row per friend. A tap on a row passes that
 * friend, or null for the guild row, to WriteMailPanel.UpdateReciver and hides the picker.
 */
using System.Collections.Generic;
using LanveTo;
using UnityEngine;

/// <summary>
/// Recipient picker of WriteMailPanel: the friends, and the guild for a master or admin. A tap
/// on a row sets the recipient and closes the picker.
/// </summary>
public class MailFriendsListPanel : MonoBehaviour
{
    public WriteMailPanel writeMailPanel;
    public UIGrid grid;
    public GameObject itemPrefab;
    public UIButton CloseBtn;

    private List<GameObject> rows = new List<GameObject>();

    void Awake()
    {
        // The prefab stays hidden as a template; AddRow activates each clone it makes.
        itemPrefab.SetActive(false);
        if (CloseBtn != null)
            EventDelegate.Add(CloseBtn.onClick, () => gameObject.SetActive(false));
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Earlier rows are destroyed first so that repeated Show calls don't stack duplicates.
        foreach (GameObject row in rows)
            Destroy(row);
        rows.Clear();
        if (Singleton<GameData>.Instance.guildData.CanSentGuildMail())
            AddRow(LanguageRead.TextById("mail1032"), null);
        foreach (FriendInfo info in Singleton<GameData>.Instance.friendLogicData.friendRealInfos)
            AddRow(info.item.name, info.item);
        grid.Reposition();
    }

    private void AddRow(string label, INFO_FRIEND_ITEM friend)
    {
        GameObject go = NGUITools.AddChild(grid.gameObject, itemPrefab);
        go.SetActive(true);
        go.transform.Find("Name").GetComponent<UILabel>().text = label;
        // The lambda captures this row's friend, which is null for the guild row.
        UIEventListener.Get(go).onClick = g =>
        {
            writeMailPanel.UpdateReciver(friend);
            gameObject.SetActive(false);
        };
        rows.Add(go);
    }
}
