/*
 * Keeps the client-side battle log and chat history in memory. Server chat packets come in through
 * AddChatMsg. Each packet is checked against the masked-user list, then appended to per-channel
 * lists of messages, senders and linked items, each trimmed from the front once full. World
 * messages also go to the _c lists when their language byte matches the current language setting.
 * Guild messages can raise a guild-chat tip, which setting CurChatChannel to Guild clears again.
 * After each packet an event tells the chat panel to refresh, and ChatMsg.handledMsg turns a
 * stored message into display text.
 */
using System;
using System.Collections.Generic;
using OBRANOR;
using LanveTo;

public class ChatData
{
    //聊天频道
    private ChatChannel curChatChannel;

    //战况信息
    public int BattleMsgMaxCount = 200;
    public List<BattleMsg> ContentList = new List<BattleMsg>();

    //聊天信息
    public int ChatMaxCount = 100; //世界聊天频道最大会话长度
    public List<ChatMsg> ChatList_w = new List<ChatMsg>();
    public List<chatPlayer> ChatplayertList_w = new List<chatPlayer>();
    public List<LanveTo.INFO_EQUIP> chatEquipList_w = new List<LanveTo.INFO_EQUIP>();
    public List<ChatMsg> ChatList_g = new List<ChatMsg>();
    public List<chatPlayer> ChatplayertList_g = new List<chatPlayer>();
    public List<LanveTo.INFO_EQUIP> chatEquipList_g = new List<LanveTo.INFO_EQUIP>();
    public List<ChatMsg> ChatList_c = new List<ChatMsg>();
    public List<chatPlayer> ChatplayertList_c = new List<chatPlayer>();
    public List<LanveTo.INFO_EQUIP> chatEquipList_c = new List<LanveTo.INFO_EQUIP>();

    //屏蔽的玩家
    List<int> maskUserId = new List<int>();

    //-------------------------------------------------------------
    //属性
    //发送的装备
    public LanveTo.INFO_EQUIP SendChatEquip { get; private set; }
    #region
    public void SetSendEquip(LanveTo.INFO_EQUIP equip)
    {
        SendChatEquip = equip;
    }
    #endregion

    //-------------------------------------------------------------
    //战况信息
    #region
    public void AddBattMsg(string text)
    {
        // Trimming happens before the index is computed, so the list never exceeds
        // BattleMsgMaxCount and the oldest entry is the one dropped.
        if (ContentList.Count >= BattleMsgMaxCount)
        {
            ContentList.RemoveAt(0);
        }
        int count = ContentList.Count;
        // The index equals the position while the list is short, then becomes the last index plus
        // one, so it keeps rising after trimming. With the cap at 200 and 199 entries ending at
        // index 250, the new entry gets 251. ClearBattleMsg restarts it at 0.
        int index = count < BattleMsgMaxCount - 1 ? count : ContentList[count - 1].index + 1;
        ContentList.Add(new BattleMsg()
        {
            MessageText = text,
            index = index,
        });
    }
    public void ClearBattleMsg()
    {
        ContentList.Clear();
    }
    #endregion

    //-------------------------------------------------------------
    //聊天信息
    #region
    public ChatChannel CurChatChannel
    {
        get
        {
            return curChatChannel;
        }
        set
        {
            curChatChannel = value;
            // Opening the guild channel hides the guild-chat tip that AddChatMsg raises.
            if (value == ChatChannel.Guild)
            {
                //检查是否有公会聊天
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.GuildChat, false);
            }
        }
    }
    public void AddChatMsg(LanveTo.W2C_CHAT msg)
    {
        if (msg.ctype == 1) //世界聊天
        {
            ChatMsg chatMsg = AddChat(ChatList_w, ChatplayertList_w, chatEquipList_w, msg);
            // The same packet is also added to the _c lists when its language byte equals the
            // current language setting, and masking applies there too.
            if (msg.language == (byte)Singleton<GameData>.Instance.settingData.CurLanguageType)
            {
                AddChat(ChatList_c, ChatplayertList_c, chatEquipList_c, msg);
            }
            // A null result means the sender is masked, so nothing is shown. The UpdateMsgUI event
            // is also skipped while MessageLogic.bShowSign is set.
            if (chatMsg != null && !Singleton<MessageLogic>.Instance.bShowSign)
            {
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType .UpdateMsgUI,chatMsg.handledMsg );   
            }
        }
        else if (msg.ctype == 2) //公会聊天
        {
            AddChat(ChatList_g, ChatplayertList_g, chatEquipList_g, msg);
            // The tip is raised only when the guild channel is not open and the message time is
            // later than playerData.iTmServer. Messages stamped at or before that time raise no
            // tip.
            if (CurChatChannel != ChatChannel.Guild && msg.tm > Singleton<GameData>.Instance.playerData.iTmServer)
            {
                //有公会好友聊天信息
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.GuildChat, true);
            }
        }
        
        // Fires for every packet, including masked ones and ctype values other than 1 and 2, with
        // ctype cast straight to ChatChannel.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateChatPanel, (ChatChannel)msg.ctype);
    }

    /// <summary>
    /// Returns null without touching any list when the sender is masked. Otherwise it records the
    /// sender and the first linked item, then appends a ChatMsg built from the packet.
    /// </summary>
    ChatMsg AddChat(List<ChatMsg> chatlist, List<chatPlayer> playerlist, List<LanveTo.INFO_EQUIP> equiplist, LanveTo.W2C_CHAT msg)
    {
        //是否在屏蔽列表中
        for (int i = 0; i < maskUserId.Count; i++)
        {
            if (msg.accId == maskUserId[i])
            {
                return null;
            }
        }

        //是否已添加
        if (msg.accId != Singleton<GameData>.Instance.playerData.iAccId && !playerlist.R2Container((c) =>
        {
            return c.playerID == msg.accId; //类unique字段 
        }))
        {
            // The sender list holds at most 10 entries. The oldest is removed before the sex
            // check, so even a system message can drop one.
            if (playerlist.Count >= 10)
            {
                playerlist.RemoveAt(0);
            }

            // sex 2 marks a system message, as built by AddChatBroadcastMsg, which has no sender
            // to list.
            if (msg.sex != 2)//系统频道
            {
                playerlist.Add(new chatPlayer()
                {
                    playerID = msg.accId,
                    caceer = msg.heroId,
                    Name = msg.roleName,
                    sex = msg.sex,
                    lv = msg.lv,
                    regenerateLv = msg.regenerateLv,
                });
            }
        }

        // Only the first item of a packet is kept, in a list capped at 10 like the sender list.
        if (msg.equips.Count > 0)
        {
            if (equiplist.Count >= 10)
            {
                equiplist.RemoveAt(0);
            }
            equiplist.Add(msg.equips[0]);
        }

        if (chatlist.Count >= ChatMaxCount)
        {
            chatlist.RemoveAt(0);
        }



        int count = chatlist.Count;
        // Same index scheme as AddBattMsg, with ChatMaxCount as the cap.
        int index = count < ChatMaxCount - 1 ? count : chatlist[count - 1].index + 1;
        // EquipID is set only when exactly one item is linked. With two or more, the first still
        // goes to the item list but EquipID stays 0, so handledMsg shows no item name.
        ChatMsg chatMsg = new ChatMsg()
        {
            uid = msg.accId,
            index = index,
            Name = msg.roleName,
            viplv = msg.viplv,
            sex = msg.sex,
            Value = msg.msg,
            EquipID = msg.equips.Count == 1 ? msg.equips[0].itemId : 0,
        };
        chatlist.Add(chatMsg);

        return chatMsg;
    }

    public void AddChatBroadcastMsg(string text)
    {
        // A synthetic packet with sex 2 is run through AddChat so it skips the sender list. It
        // goes to the world lists only, not the _c ones, and still passes the mask check with
        // accId left at its default.
        LanveTo.W2C_CHAT msg = new LanveTo.W2C_CHAT();
        msg.msg = text;
        msg.sex = 2;

        AddChat(ChatList_w, ChatplayertList_w, chatEquipList_w, msg);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateChatPanel, ChatChannel.World);
    }

    public void ClearChatMsg()
    {
        ChatList_w.Clear();
        ChatplayertList_w.Clear();
        chatEquipList_w.Clear();
        ChatList_g.Clear();
        ChatplayertList_g.Clear();
        chatEquipList_g.Clear();
        ChatList_c.Clear();
        ChatplayertList_c.Clear();
        chatEquipList_c.Clear();
    }

    /// <summary> 设置 用户屏蔽信息 </summary>
    public void SetMaskUserId(int userId,bool set)
    {
        // Add does not check for duplicates and List.Remove removes only the first match, so
        // masking an id twice and unmasking it once leaves it masked.
        if(set)
        {
            maskUserId.Add(userId);
        }
        else
        {
            maskUserId.Remove(userId);
        }
    }

    public bool GetMaskUserById(int id)
    {
        for (int i = 0; i < maskUserId.Count; i++)
        {
            if(maskUserId[i]==id)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}

public class BattleMsg
{
    public int index;
    public string MessageText;
}

public class ChatMsg
{
    public int uid;
    public int index;
    public string guild;
    public int viplv;
    public int sex;
    public string Name; //玩家名
    public string Value;
    public string Time; //时间
    public int EquipID; //链接装备id
    public string handledMsg
    {
        get
        {
            // The item name is substituted only when EquipID is non-zero, the item config exists
            // and Value contains the [&Equip&] marker. In every other case the plain "Name :
            // Value" form is returned.
            if (EquipID != 0)
            {
                OBRANOR.Config.R2CfgItem equipConfig = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(EquipID);
                if (equipConfig != null)
                {
                    string formatEquip = "[&Equip&]";
                    string equipName = ColorUtil.SetTextColorByQuality
                    (
                         LanguageRead.TextById(equipConfig.lanNameID),
                         equipConfig.quality
                    );
                    if (Value.Contains(formatEquip))
                    {
                        // Replace swaps every occurrence of the marker for the quality-coloured
                        // localized item name.
                        return Name + " : " + Value.Replace(formatEquip, equipName);
                    }
                }
            }
            return Name + " : " + Value;
        }
    }
}

public class chatPlayer
{
    public int playerID;
    public int caceer;
    public int sex;
    public int lv;
    public string Name;
    public int regenerateLv;
}

public class ChatEquip
{
    public int itemID;
    public int[] Gems;
    public int strengthLv;
}
