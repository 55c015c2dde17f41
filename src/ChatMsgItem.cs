/*
 * Fills one row of the chat scroll list. It maps the row's index onto the current channel's
 * message list and lets each of the three bubble styles decide whether to show. It then reports
 * the row's height back to the wrap panel.
 */
using UnityEngine;

public class ChatMsgItem : CustomWrapPanelItemBase
{
    public ChatStyle OtherStyle;
    public ChatStyle mystyle;
    public ChatStyle systemStyle;
    [HideInInspector]
    public Transform mtrans;
    private void Awake()
    {
        mtrans = transform;
    }

    public override void UpdateItem(int index)
    {
        mtrans.name = index.ToString();
        base.UpdateItem(index);
        ChatMsg cm = null;
        if (Singleton<GameData>.Instance.chatData.CurChatChannel == ChatChannel.World)
        {
            // An empty list returns before itemsize is set, so the row keeps its previous size.
            if (Singleton<GameData>.Instance.chatData.ChatList_w.Count == 0)
            {
                return;
            }
            // A row index becomes a list position by subtracting the first entry's index: if the
            // first entry has index 40, row 43 reads element 3.
            int local = index - Singleton<GameData>.Instance.chatData.ChatList_w[0].index;
            cm = Singleton<GameData>.Instance.chatData.ChatList_w[local];
        }
        else if (Singleton<GameData>.Instance.chatData.CurChatChannel == ChatChannel.Guild)
        {
            if (Singleton<GameData>.Instance.chatData.ChatList_g.Count == 0)
            {
                return;
            }
            int local = index - Singleton<GameData>.Instance.chatData.ChatList_g[0].index;
            cm = Singleton<GameData>.Instance.chatData.ChatList_g[local];
        }
        else
        {
            if (Singleton<GameData>.Instance.chatData.ChatList_c.Count == 0)
            {
                return;
            }
            int local = index - Singleton<GameData>.Instance.chatData.ChatList_c[0].index;
            cm = Singleton<GameData>.Instance.chatData.ChatList_c[local];
        }

        bool ismy = cm.uid == Singleton<GameData>.Instance.playerData.iAccId;
        // Each style shows or hides itself from ismy and the message, so when the three fields
        // carry the three different curstyle values only the matching one stays visible.
        mystyle.Show(ismy, cm);
        OtherStyle.Show(ismy, cm);
        systemStyle.Show(ismy, cm);
        // The height of what is visible, plus 10, becomes the row size used by the wrap panel.
        itemsize = (int)NGUIMath.CalculateRelativeWidgetBounds(mtrans).size.y + 10;
    }
}
