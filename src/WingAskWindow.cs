/*
 * Opening asks for the request list, and ShowUI fills the rows from
 * FriendLogicData.RequestFeatherList minus the friends in asked. Rows are pooled clones of the
 * hidden prefab, and a row's position in items matches the friend at the same index of Friends().
 * Each ask sends the request, records the pid, asks for the list again and redraws. The UpdateWing
 * event refreshes the count label.
 */
using System.Collections.Generic;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Asks friends for a feather: lists the friends not asked yet (FriendLogicData.RequestFeatherList)
/// with an AskBtn each, and shows how many requests are used today. An ask goes out through
/// WingLogic and takes the friend off the list.
/// </summary>
public class WingAskWindow : WindowBase
{
    public UISprite featherIcon;
    public UILabel featherName;
    public UILabel timesLabel;
    public UIGrid grid;
    public FriendItemBase itemPrefab;

    private List<FriendItemBase> items = new List<FriendItemBase>();
    /// <summary>
    /// Pids asked during this window's life. They are kept only here, so a reopened window starts
    /// with none.
    /// </summary>
    private List<int> asked = new List<int>();

    public override void OnAwake()
    {
        base.OnAwake();
        // The prefab stays hidden as a template, and every visible row is a clone of it.
        itemPrefab.gameObject.SetActive(false);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateWing, OnUpdateWing);
        Singleton<WingLogic>.Instance.SendRequestList();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateWing, OnUpdateWing);
    }

    public void ShowUI(int featherId)
    {
        // The feather id is stored in WingData so Ask and the redraw after it reuse it.
        WingData.Data.featherId = featherId;
        R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap.Get(featherId);
        if (item != null)
        {
            featherIcon.spriteName = item.icon;
            featherName.text = LanguageRead.TextById(item.lanNameID);
        }
        List<FriendInfo> friends = Friends();
        for (int i = 0; i < friends.Count; i++)
        {
            if (i >= items.Count)
            {
                FriendItemBase row = GameObjectTools.InstantiateToPoint(itemPrefab.gameObject, grid.transform).GetComponent<FriendItemBase>();
                // The handler captures the row, not an index, so Ask looks the index up at tap
                // time. Rows keep this handler when they are reused for other friends.
                UIEventListener.Get(row.transform.Find("AskBtn").gameObject).onClick = go => Ask(row);
                items.Add(row);
            }
            items[i].gameObject.SetActive(true);
            items[i].UpdateItem(friends[i], i);
        }
        for (int i = friends.Count; i < items.Count; i++)
            items[i].gameObject.SetActive(false);
        grid.Reposition();
        OnUpdateWing();
    }

    void Ask(FriendItemBase row)
    {
        // With a request source set, a spent request limit blocks the ask. With no source, the
        // check is skipped.
        if (WingData.Data.featherRequestSource != null && !WingData.CanRequestFeather)
            return;
        // The row's index in items equals the friend's index in Friends() only while the list and
        // asked are unchanged since the last ShowUI.
        FriendInfo friend = Friends()[items.IndexOf(row)];
        Singleton<WingLogic>.Instance.SendRequestFeather(friend.item.pid, WingData.Data.featherId);
        asked.Add(friend.item.pid);
        Singleton<WingLogic>.Instance.SendRequestList();
        // The redraw drops the friend just added to asked from the rows.
        ShowUI(WingData.Data.featherId);
    }

    /// <summary>The friends to ask, less those asked while this window is open.</summary>
    List<FriendInfo> Friends()
    {
        return FriendLogicData.RequestFeatherList.FindAll(f => !asked.Contains(f.item.pid));
    }

    void OnUpdateWing(params object[] par)
    {
        // With no request source, the count label is left blank.
        if (WingData.Data.featherRequestSource == null)
            timesLabel.text = string.Empty;
        else
            timesLabel.text = WingData.RequestFeatherTimes + "/" + WingData.RequestFeatherMax;
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        if (go.name == "CloseBtn")
            Singleton<UIManager>.Instance.removeWindow(this);
    }
}
