/*
 * Drives the chat window: it wires the send, channel and input controls and keeps the wrap panel's
 * index range in step with the current channel's message list. When a message arrives it scrolls
 * to the newest one, unless the user has dragged away from the bottom. Message lists and the
 * current channel live in the shared GameData chat data, which both this class and the list rows
 * read. An equipment link travels as a bracketed name in the input text; it is swapped for a
 * placeholder on send and dropped if the user edits the name out.
 */
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class ChatMsgMgr : MonoBehaviour
{
    public CustomWrapPanel wrappanel;
    public UIScrollView scrollView;
    public UIPanel mpanel;
    public UIInput input;
    public UIButton SendBtn;
    public UIButton ChannelBtn;
    public SpriteSwitch ChannelSprite;
    public ChatPlayerAndEqPanel pleryAndEq;
    public GameObject DragPanel;
    public GameObject ChannelPanel;
    public GameObject CloseChannelBtn;
    public UIToggle Inputtoggle;
    /// <summary>
    /// Backs Chattype, which drives the channel icon and is what ChatPlayerAndEqPanel reads; the
    /// displayed list is chosen by chatData.CurChatChannel, a separate value.
    /// </summary>
    private ChatChannel mChattype;
    /// <summary>
    /// Bracketed display name of the attached equipment as it appears in the input; empty when
    /// nothing is attached.
    /// </summary>
    private string ItemName;

    public ChatChannel Chattype
    {
        get { return mChattype; }
        set
        {
            if (value != mChattype)
            {
                mChattype = value;
                ChannelSprite.ChangeSprite((int) mChattype);
            }
        }
    }

    public static ChatMsgMgr Instance
    {
        get
        {
            // Looked up with FindObjectOfType on first use and cached in the static _instance.
            if (_instance == null)
            {
                _instance = FindObjectOfType<ChatMsgMgr>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        input.defaultText = LanguageRead.TextById("abc1001");
        Chattype = ChatChannel.World;
        SendBtn.onClick.Add(new EventDelegate(OnSendClick));
        ChannelBtn.onClick.Add(new EventDelegate(OnChannelBtnClick));
        input.onChange.Add(new EventDelegate(OnInputValueChange));
        UIEventListener.Get(DragPanel).onClick = OnPanelClick;

        UIEventListener.Get(CloseChannelBtn).onClick = OnCloseChannelClick;
	    // The list channel is set to World here as well, so it starts out matching the icon set
	    // just above.
	    Singleton<GameData>.Instance.chatData.CurChatChannel = ChatChannel.World;
        Inputtoggle.onChange.Add(new EventDelegate(OnValueChange));

    }

    private void OnValueChange()
    {
        if (Inputtoggle.value)
        {
            Inputtoggle.transform.localEulerAngles=new Vector3(0,0,180);
            Inputtoggle.transform.localPosition=new Vector3(0,-95,0);
        }
        else
        {
            Inputtoggle.transform.localEulerAngles = Vector3.zero;
            Inputtoggle.transform.localPosition = new Vector3(0, -50, 0);
        }

    }

    private void OnCloseChannelClick(GameObject go)
    {
        ChannelPanel.SetActive(false);
    }

    private void OnChannelBtnClick()
    {
        ChannelPanel.SetActive(true);
    }

    private void OnPanelClick(GameObject go)
    {
        ShowChatPlayerAndEquipPanel();
    }

    private void OnInputValueChange()
    {
        // If the user has edited the bracketed equipment name out of the input, the attachment is
        // dropped so the next send carries no equipment.
        if (!string.IsNullOrEmpty(ItemName))
        {
            if (!input.value.Contains(ItemName))
            {
                ItemName = string.Empty;
                Singleton<GameData>.Instance.chatData.SetSendEquip(null);
            }
        }
    }

    private void OnSendClick()
    {
        var value = input.value;
        if (string.IsNullOrEmpty(value))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("chat1020"), R2Color.red);
            return;
        }
        var info_equips = new List<LanveTo.INFO_EQUIP>();
        if (!string.IsNullOrEmpty(ItemName))
        {
            if (value.Contains(ItemName))
            {
                // The name is swapped for the [&Equip&] placeholder, which ChatStyle.Show turns
                // back into the item's quality-coloured name. Replace swaps every copy of the
                // name, but only one equipment entry is added.
                value = value.Replace(ItemName, "[&Equip&]");
                info_equips.Add(Singleton<GameData>.Instance.chatData.SendChatEquip);
            }
            else
            {
                OBRANOR.Util.LoggerHelper.Error("错误，不包含装备");
            }
        }
        // The attachment is cleared whether or not it was sent, so a link goes out with at most
        // one message.
        ItemName = string.Empty;
        Singleton<GameData>.Instance.chatData.SetSendEquip(null);
        byte chatType = (byte) Singleton<GameData>.Instance.chatData.CurChatChannel;
        // The country channel is sent with type code 1 instead of its own enum value.
        if (Singleton<GameData>.Instance.chatData.CurChatChannel == ChatChannel.country)
        {
            chatType = 1;
        }
	    Singleton<Chatlogic>.Instance.SendMessage(chatType, value, info_equips);
        input.value = string.Empty;
    }

    private void OnEnable()
    {
        scrollView.onDragStarted += OnDragStareted;
        scrollView.onDragFinished += OnDragFinished;
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateChatPanel, UpdateCChatHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateChatChannel, UpdateChatChannel);
        // On the first enable, Start builds the list instead. Later enables rebuild it here,
        // because chat events are not received while the window is disabled, and then jump to the
        // newest message.
        if (!isfirst)
        {
            GetIndex();
            wrappanel.Init();
            wrappanel.Jumplast();
        }
    }

    /// <summary>
    /// Handles UpdateChatChannel: the icon is set from chatData.CurChatChannel rather than from
    /// Chattype, and the list is rebuilt for that channel.
    /// </summary>
    private void UpdateChatChannel(params object[] par)
    {
        ChannelSprite.ChangeSprite((int) Singleton<GameData>.Instance.chatData.CurChatChannel);
        updateList();
    }

    /// <summary>
    /// GetIndex runs first so that Init works on the current channel's range before the view jumps
    /// to the last item.
    /// </summary>
    private void updateList()
    {
        GetIndex();
        wrappanel.Init();
        wrappanel.Jumplast();
    }

    private void Start()
    {
        if (isfirst)
        {
            isfirst = false;
            GetIndex();
            wrappanel.Init();
            wrappanel.Jumplast();
        }
        // An equipment entry already set in chat data is put into the input as its bracketed name,
        // and the input toggle is switched on.
        if (Singleton<GameData>.Instance.chatData.SendChatEquip != null)
        {
            var item = R2ConfigBase<int, R2CfgItem>.dataMap.Get((int) Singleton<GameData>.Instance.chatData.SendChatEquip.itemId);
            ItemName = "[" + LanguageRead.TextById(item.lanNameID) + "]";
            input.value = ItemName;
            Inputtoggle.value = true;
        }
    }

    /// <summary>
    /// Handles a new message: the index range is always extended, but the view only re-wraps and
    /// follows the bottom when no drag has locked it.
    /// </summary>
    private void UpdateCChatHandel(params object[] par)
    {
        GetIndex();
        if (!IsLock)
        {
            wrappanel.WrapContent();
            scrollView.InvalidateBounds();
            // n is the bottom edge of the clip region (centre y minus half height) and max is the
            // bottom of the content. If the content ends above n there is nothing to scroll.
            // Otherwise the view springs up by n - max: with a clip centre of 0 and height 400, n
            // is -200, so content ending at -260 moves up 60.
            var h = mpanel.finalClipRegion.w;
            var n = mpanel.finalClipRegion.y - (h * 0.5f);
            var max = scrollView.bounds.min.y;
            if (n < max)
                return;
            SpringPanel.Begin(scrollView.gameObject, scrollView.transform.localPosition + new Vector3(0, n - max), 16);
        }
    }

    private void OnDisable()
    {
        scrollView.onDragStarted -= OnDragStareted;
        scrollView.onDragFinished -= OnDragFinished;
        // Removes the listeners added in OnEnable, so a hidden window gets no chat updates.
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateChatPanel, UpdateCChatHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateChatChannel, UpdateChatChannel);
    }

    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateChatPanel, UpdateCChatHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateChatChannel, UpdateChatChannel);
    }

    private static ChatMsgMgr _instance = null;
    /// <summary>
    /// True from the start of a drag until a drag ends with the content's bottom at or above the
    /// panel's bottom-left corner, that is, scrolled to the end. While it is true, new messages do
    /// not move the view.
    /// </summary>
    private bool IsLock;
    /// <summary>
    /// Lets Start do the first list build and OnEnable do every later one.
    /// </summary>
    private bool isfirst = true;

    private void OnDragFinished()
    {
        if (scrollView.bounds.min.y >= mpanel.localCorners[0].y)
        {
            IsLock = false;
        }
    }

    private void OnDragStareted()
    {
        IsLock = true;
    }

    private void GetIndex()
    {
        // An empty channel gives head 0 and tail -1, an empty range. Otherwise the range runs from
        // the first message's index to the last one's, for example 40 to 59.
        int head = 0;
        int tail = -1;
        if (Singleton<GameData>.Instance.chatData.CurChatChannel == ChatChannel.World)
        {
            int count = Singleton<GameData>.Instance.chatData.ChatList_w.Count;
            if (count > 0)
            {
                head = Singleton<GameData>.Instance.chatData.ChatList_w[0].index;
                tail = Singleton<GameData>.Instance.chatData.ChatList_w[count - 1].index;
            }
        }
        else if (Singleton<GameData>.Instance.chatData.CurChatChannel == ChatChannel.Guild)
        {
            int count = Singleton<GameData>.Instance.chatData.ChatList_g.Count;
            if (count > 0)
            {
                head = Singleton<GameData>.Instance.chatData.ChatList_g[0].index;
                tail = Singleton<GameData>.Instance.chatData.ChatList_g[count - 1].index;
            }
        }
        else
        {
            int count = Singleton<GameData>.Instance.chatData.ChatList_c.Count;
            if (count > 0)
            {
                head = Singleton<GameData>.Instance.chatData.ChatList_c[0].index;
                tail = Singleton<GameData>.Instance.chatData.ChatList_c[count - 1].index;
            }
        }
        wrappanel.UpdateIndex(head, tail);
    }

    public void ShowChatPlayerAndEquipPanel()
    {
        pleryAndEq.Show();
    }

    public void HideChatPlayerAndEquipPanel()
    {
        pleryAndEq.Hide();
    }
}
