/*
 * Pop-up with two tabs listing chat players and shared equipment for the channel in
 * ChatMsgMgr.Chattype. World uses the world lists and every other channel uses the guild lists.
 * Row widgets are pre-built children collected on first use. Each refresh shows one row per entry
 * and hides the rest, so entries beyond the row count are not shown. Show opens the panel on
 * whichever tab is selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatPlayerAndEqPanel : MonoBehaviour
{
    public GameObject playerList;
    public GameObject EquipList;
    public UIToggle PlayTab;
    public UIToggle equipTab;
    public UIButton CloseBtn;
    private List<ChatPlayerItem> chatplayerItemList;
    private List<ChatEquipItem> EquipItemList;
    
    private void Awake()
    {
        CloseBtn.onClick.Add(new EventDelegate(OnClose));
        // Only PlayTab is listened to. Its change event fires when it turns on and when it turns
        // off, which also covers switching to the equipment tab when the two toggles exclude each
        // other.
        PlayTab.onChange.Add(new EventDelegate(OnTabChange));
    }

    private void OnTabChange()
    {
        playerList.SetActive(PlayTab.value);
        EquipList.SetActive(!PlayTab.value);
        if (PlayTab.value)
        {
            ShowPlayerList();
        }
        else
        {
            ShowEquipList();
        }
    }

    private void ShowPlayerList()
    {
        // Rows are gathered once. GetComponentsInChildren skips inactive children by default, so
        // rows that are inactive at that moment are left out of the cache.
        if (null==chatplayerItemList||chatplayerItemList.Count==0)
        {
            chatplayerItemList=new List<ChatPlayerItem>(playerList.GetComponentsInChildren<ChatPlayerItem>());
        }
        for (int i = 0; i < chatplayerItemList.Count; i++)
        {
            List<chatPlayer> list;
            if (ChatMsgMgr.Instance.Chattype==ChatChannel.World)
            {
                list = Singleton<GameData>.Instance.chatData.ChatplayertList_w;
            }
            else
            {
                list = Singleton<GameData>.Instance.chatData.ChatplayertList_g;
            }

            // Rows past the list length are hidden so entries from an earlier refresh do not
            // remain.
            if (i<list.Count)
            {
                chatplayerItemList[i].gameObject.SetActive(true);
                chatplayerItemList[i].Show(list[i]);
            }
            else
            {
                chatplayerItemList[i].gameObject.SetActive(false);
            }
        }
    }

    private void ShowEquipList()
    {
        // Same one-time row caching and fill-then-hide pass as the player list, reading the
        // equipment lists instead.
        if (null == EquipItemList || EquipItemList.Count == 0)
        {
            EquipItemList = new List<ChatEquipItem>(EquipList.GetComponentsInChildren<ChatEquipItem>());
        }
        List<LanveTo.INFO_EQUIP> l;
        if (ChatMsgMgr.Instance.Chattype == ChatChannel.World)
        {
            l = Singleton<GameData>.Instance.chatData.chatEquipList_w;
        }
        else
        {
            l = Singleton<GameData>.Instance.chatData.chatEquipList_g;
        }
        for (int i = 0; i < EquipItemList.Count; i++)
        {
            if (i < l.Count)
            {
                EquipItemList[i].gameObject.SetActive(true);
                EquipItemList[i].Show(l[i]);
            }
            else
            {
                EquipItemList[i].gameObject.SetActive(false);
            }
        }
    }
    private void OnClose()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        if (PlayTab.value)
        {
            ShowPlayerList();
        }
        else
        {
            ShowEquipList();
        }
    }

    public void Hide()
    {
        OnClose();
    }
}
