/*
 * Moves chat between the network and the shared chat store. Live messages and history batches are
 * decoded and added to chatData, and outgoing messages are built and sent. History entries are
 * rebuilt as W2C_CHAT objects, so chatData receives one message type from both paths.
 */
using System;
using LanveTo;
using System.Collections.Generic;
public class Chatlogic : Singleton<Chatlogic>
{
    public Chatlogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(MessageOpcode.W2C_CHAT, ChatHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(MessageOpcode.W2C_CHAT_HISTORY, ChatHistoryHandel);
    }


    private void ChatHistoryHandel(LanveTo.ByteArray bytes)
    {
        LanveTo.W2C_CHAT_HISTORY history = Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_CHAT_HISTORY>(bytes);
        // Sorting by tm ascending adds the history oldest first; for example, times 30, 10, 20 are
        // added as 10, 20, 30. The received list is reordered in place.
        history.chats.Sort((x, y) => x.tm.CompareTo(y.tm));
        for (int i = 0; i < history.chats.Count; i++)
        {
            INFO_CHAT_MSG msg = history.chats[i];
            // The channel comes from the batch's ctype rather than from the entry, and equips is
            // set to a new empty list instead of being copied.
            LanveTo.W2C_CHAT chat = new W2C_CHAT()
            {
                ctype = history.ctype,
                accId = msg.accId,
                roleName = msg.roleName,
                heroId = msg.heroId,
                sex = msg.sex,
                viplv = msg.viplv,
                lv = msg.lv,
                tm = msg.tm,
                msg = msg.msg,
                equips = new List<INFO_EQUIP>(),
                language = msg.language,
                regenerateLv = msg.regenerateLv
            };
            
            Singleton<GameData>.Instance.chatData.AddChatMsg(chat);
        }
    }

    private void ChatHandel(LanveTo.ByteArray bytes)
    {
        LanveTo.W2C_CHAT chat = Network.Instance.GetMsgReciever().RecvMsg<LanveTo.W2C_CHAT>(bytes);
        Singleton<GameData>.Instance.chatData.AddChatMsg(chat);
    }

    /// <summary>
    /// The language byte is read from the current setting at send time; the equip list is assigned
    /// as given, without copying.
    /// </summary>
    public void SendMessage(byte type, string content, List<INFO_EQUIP> equip)
    {
        C2W_CHAT msg = new C2W_CHAT()
        {
            language = (byte)Singleton<GameData>.Instance.settingData.CurLanguageType,
            ctype = type,
            msg = content,
            equips = equip
        };

        Network.Instance.GetMsgSender().Send(msg);
    }

    public void Init()
    {


    }
}
