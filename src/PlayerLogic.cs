/*
 * Keeps the client's copy of the local player's account, role attributes, currencies, experience
 * and rebirth state in step with the server. The constructor binds server message ids to handler
 * methods on the MessageDispatcher singleton, so none of these handlers can run until this
 * singleton has been created. Most handlers decode the payload with the network receiver, write
 * the decoded values into GameData, may show a change tip, and raise an EventManager event that
 * the UI reacts to. The account info handler also sends the first batch of requests to many other
 * logic singletons. The Send methods build request messages whose replies come back through the
 * matching handlers here.
 */
using Assets.Scripts.Common;
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Util;
using LanveTo;
using UnityEngine;

public class PlayerLogic : Singleton<PlayerLogic> {
    /// <summary>
    /// Registration happens here rather than in Init, which is empty, so creating the singleton is
    /// enough to start receiving these messages.
    /// </summary>
    public PlayerLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_ACCOUNT_INFO, RecvAccountInfoCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_ROLE_ATTR_INIT, RecvRoleAttrInitCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_ROLE_ATTR, RecvRoleAttrCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_GOLD_UPDATE, RecvGoldUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_DIAMOND_UPDATE, RecvDiamondUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_HELL_COIN_UPDATE, RecvHellCoinUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_HONOR_UPDATE, RecvHonoUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_MELT_UPDATE, RecvMeltUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_PRESTIGE_UPDATE, RecvPrestigeUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_GUILDGOLD_UPDATE, RecvGuildGoldUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_EXPR_UPDATE, RecvExprUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_VIP_EXPR_UPDATE, RecvVipExprUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_SKILL_EXPR_UPDATE, RecvSkillExp);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_ROLE_INFO_RET, RecvRoleInfoReqCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_ROLE_SET_SIGN, RecvRoleSetSignCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_RENAME, RecvRenameCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_BUFF_INFO, RecvBuffInfoCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_REGENERATE_TASK, RecvRegenerateTaskCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_REGENERATE, RecvRegenerateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_EXPGOLDRATE, RecvExpGoldRateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)Message.W2C_LOADED_COMPLETED, RecvLoadedCompleted);
    }

    /// <summary>
    /// Stores the balance directly; unlike the other balance handlers, it shows no tip and raises
    /// no event.
    /// </summary>
    private void RecvSkillExp(ByteArray bytes) {
        W2C_SKILL_EXPR_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SKILL_EXPR_UPDATE>(bytes);
        Singleton<GameData>.Instance.playerData.SkillExp = msg.balance;
    }
    //  初始化
    public void Init()
    {
    }

    //重生
    private void RecvRegenerateCallback(ByteArray bytes)
    {
        W2C_REGENERATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_REGENERATE>(bytes);
        // A result of 1 closes RegenerateWindow before opening the animation window. Any other
        // value leaves the window open and shows the same unfinished-task tip that SendRegenerate
        // uses.
        if (msg.result == 1)
        {
            Singleton<UIManager>.Instance.removeWindow<RegenerateWindow>();
            Singleton<UIManager>.Instance.openWindow<RegenerateAniWindow>();
        }
        else
        {
            // 您的转生任务未完成，请完成所有转生任务后再转生
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err3916"), R2Color.C15);
        }
    }

    //GP FB转生任务
    private void RecvRegenerateTaskCallback(ByteArray bytes)
    {
        W2C_REGENERATE_TASK msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_REGENERATE_TASK>(bytes);
        // The whole message object is kept because SendRegenerate later reads its done field.
        // Until this reply arrives, regenerateTaskInfo stays null and SendRegenerate returns
        // without sending.
        Singleton<GameData>.Instance.playerData.regenerateTaskInfo = msg;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.RegenerateTaskUpdate);
    }

    //BUFF信息
    private void RecvBuffInfoCallback(ByteArray bytes)
    {
        W2C_BUFF_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_BUFF_INFO>(bytes);
        // Stored as received, with no event raised, so readers must pull buffInfo themselves.
        Singleton<GameData>.Instance.playerData.buffInfo = msg;
    }

    //接收包
    public void RecvAccountInfoCallback(ByteArray bytes)
    {
        // Handles the login bootstrap. It first stores the account state, then sends the initial
        // requests to the other systems, then reports analytics and the support campaign data.
        W2C_ACCOUNT_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ACCOUNT_INFO>(bytes);
        Debug.Log("zz recv accountInfo data");
        // Stored as a string because the analytics call further down reads curSeverID back from
        // GameData.
        Singleton<GameData>.Instance.curSeverID = msg.serverid.ToString();

        Singleton<GameData>.Instance.playerData.DataParse(msg);
        Singleton<GameData>.Instance.mapdata.CurMapID = msg.curMapId;
        Singleton<GameData>.Instance.mapdata.LatestMapID = msg.maxMapId;
        Singleton<GameData>.Instance.mapdata.SetMaxStay(msg.maxStay);
        // InitMap runs only after the current map, latest map and max stay have been written from
        // this message.
        BattleLogic.Instance.InitMap();
        GameManager.Instance.RequestInfo();

        Singleton<GameData>.Instance.skillData.Init();

        Singleton<SearchLogic>.Instance.ReqBaseInfo();

        Singleton<PackLogic>.Instance.SendEquipBag();
        Singleton<PackLogic>.Instance.SendConsumeItemBag();
        FriendLogic.ReqFriendReqList();
        FriendLogic.ReqFriendList();
        Singleton<WingLogic>.Instance.SendRequestList();
        Singleton<WingLogic>.Instance.SendReplyList();
        Singleton<ShopLogic>.Instance.SendInitShop(ShopType.Common);
        Singleton<ValleyLogic>.Instance.RequestValleyInfo();
        ExploreLogic.ReqMerExploreInfo();
        // 请求银苹果购买信息
        EXPAppleLogic.ReqAppleInfo();

        Singleton<ActivityLogic>.Instance.SendActivity();

        //  请求挖矿信息
        if (GameLogic.CheckFuncEnable((int)FunctionEnableType.WAKUANG, true))
        {
            Singleton<MineWarfareLogic>.Instance.ReqMineInfo();
        }
 
		// Wrapped so that an exception from analytics is only logged and does not stop the
		// UpdatePackEquip event and the campaign call that follow.
		try {
			GoogleAnalyticsObject.Instance.LoginServerEvent(Singleton<GameData>.Instance.curSeverID);	
		} catch(System.Exception e) {
			UnityEngine.Debug.LogError(e.Message + "\n" + e.StackTrace);
		}

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);

        int playerLv = msg.lv;
        int playerVipLv = msg.viplv;
        string playerVip = string.Empty;
        // Any nonzero VIP level maps to the label "vip", and 0 maps to "non-vip". For example,
        // viplv 3 sends "vip" along with level 3.
        if (playerVipLv == 0)
        {
            playerVip = "non-vip";
        }
        else
        {
            playerVip = "vip";
        }
        // Taken from the current UTC clock when this message arrives, not from any field of the
        // message.
        string registerDate = string.Format("{0}", System.DateTime.UtcNow);

        SplusSDK.Instance.doHelpshiftCamPaigns(playerLv, playerVip, playerVipLv, registerDate);
    }

    public void RecvRoleAttrInitCallback(ByteArray bytes)
    {
        try
        {
            W2C_ROLE_ATTR_INIT msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ROLE_ATTR_INIT>(bytes);
            Debug.Log("zz recv roleAttr init data");
            Singleton<GameData>.Instance.roleData.InitParse(msg);
 
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
        }
        catch (System.Exception e)
        {
            // Any exception from decoding or InitParse is rethrown as a plain System.Exception
            // that carries only the original message text.
            throw new System.Exception(e.Message);
        }
    }

    /// <summary>
    /// 服务器返回角色属性
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvRoleAttrCallback(ByteArray bytes)
    {
        W2C_ROLE_ATTR msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ROLE_ATTR>(bytes);
        Debug.Log("zz recv roleAttr update data");

        // The stored score is read before UpdateParse overwrites it further down, so this diff and
        // the attribute diffs must stay above that call. For example, a stored 1200 and an
        // incoming 1350 give a tip ending in "+150" with C16. A stored 1350 and an incoming 1300
        // give "-50" with C15, where the minus sign comes from the integer itself.
        int btScore = Singleton<GameData>.Instance.roleData.iBtScore;
        int score = msg.btScore - btScore;
        if (score != 0)
        {
            string str = string.Empty;
            if (score > 0)
            {
                str = LanguageRead.TextById("Basic_202") + "  " + "+" + score;
                TipsManager.Instance.ShowTips(str, R2Color.C16);
            }
            else
            {
                str = LanguageRead.TextById("Basic_202") + " " + score;
                TipsManager.Instance.ShowTips(str, R2Color.C15);
            }


        }
        List<INFO_ATTR> infoAttrList = msg.attrs;
        // Each incoming attribute is compared with the value roleData still holds. For example, an
        // old value of 40 and a new value of 45 show a tip with an offset of 5, and attributes
        // that did not change show nothing.
        for (int i = 0; i < infoAttrList.Count; i++)
        {
            INFO_ATTR infoAttr = infoAttrList[i];
            byte attrId = infoAttr.attrId;
            int attrVal = infoAttr.attrVal;
            int oldVal = Singleton<GameData>.Instance.roleData.GetAttrValById(attrId);
            int offset = attrVal - oldVal;
            if (offset != 0)// 过滤
			{
				TipsManager.Instance.ShowTips((AttrEnum)attrId, offset);
			}
        }

        // Writes the new attributes only after every diff has been computed from the old ones.
        Singleton<GameData>.Instance.roleData.UpdateParse(msg);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }
    /// <summary>
    /// 服务器返回游戏币更新包
    /// </summary>
    public void RecvGoldUpdateCallback(ByteArray bytes)
    {
        W2C_GOLD_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GOLD_UPDATE>(bytes);
        LoggerHelper.Debug("zz recv gold update data", false);
        // Currency handlers follow one pattern: val is the change, balance is the new total, and
        // op is checked against GameData.opType to suppress the tip. A val of 0 shows no tip, but
        // the balance is still written. The first ShowTips argument is a fixed number that differs
        // between currencies.
        if (msg.val != 0 && !GameData.opType.Contains(msg.op))
        {
            TipsManager.Instance.ShowTips(1, msg.val);
        }
        Singleton<GameData>.Instance.playerData.iGold = msg.balance;


        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePlayerBaseData);
    }
    /// <summary>
    /// 服务器返回元宝包
    /// </summary>
    /// <param name="bytes"></param>

    public void RecvDiamondUpdateCallback(ByteArray bytes)
    {
        W2C_DIAMOND_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_DIAMOND_UPDATE>(bytes);
        Debug.Log("zz recv diamond update data");

        if (msg.val != 0 && !GameData.opType.Contains(msg.op))
        {
            TipsManager.Instance.ShowTips(2, msg.val);
        }
        Singleton<GameData>.Instance.playerData.iDiamond = msg.balance;


        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePlayerBaseData);
    }
    /// <summary>
    /// 服务器返回恶魔币包
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvHellCoinUpdateCallback(ByteArray bytes)
    {
        W2C_HELL_COIN_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_HELL_COIN_UPDATE>(bytes);

        // The tip condition ends up the same as in the gold handler: val must be nonzero and op
        // must not be in opType.
        if (!GameData.opType.Contains(msg.op))
        {
            if(msg.val != 0 && !GameData.opType.Contains(msg.op))
            {
                TipsManager.Instance.ShowTips(12, msg.val);
            }            
        }
        Singleton<GameData>.Instance.playerData.iHellCoin = msg.balance;


        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePlayerBaseData);
    }
    /// <summary>
    /// 服务器返回荣誉
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvHonoUpdateCallback(ByteArray bytes)
    {
        W2C_HONOR_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_HONOR_UPDATE>(bytes);
        Debug.Log("zz recv honor update data");

        if (msg.val != 0 && !GameData.opType.Contains(msg.op))
        {
            TipsManager.Instance.ShowTips(3, msg.val);
        }
        // Honor raises no event after storing, unlike gold, diamond and hell coin.
        Singleton<GameData>.Instance.playerData.iHonor = msg.balance;
    }
    /// <summary>
    /// 服务器返回熔炼值
    /// </summary>
    public void RecvMeltUpdateCallback(ByteArray bytes)
    {
        W2C_MELT_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MELT_UPDATE>(bytes);
        Debug.Log("zz recv melt update data");
        if (msg.val != 0 && !GameData.opType.Contains(msg.op))
        {
           TipsManager.Instance.ShowTips(4, msg.val);
        }
        Singleton<GameData>.Instance.playerData.iMelt = msg.balance;

        // Melt raises UpdateSmeltNum instead of UpdatePlayerBaseData.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSmeltNum);
    }

    /// <summary>
    /// 服务器返回声望
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvPrestigeUpdateCallback(ByteArray bytes)
    {
        W2C_PRESTIGE_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_PRESTIGE_UPDATE>(bytes);
        Debug.Log("zz recv prestige update data");
        if (msg.val != 0 && !GameData.opType.Contains(msg.op))
        {
            TipsManager.Instance.ShowTips(5, msg.val);
        }
        // Prestige is stored without raising an event.
        Singleton<GameData>.Instance.playerData.iPrestige = msg.balance;
    }
    /// <summary>
    /// 服务器返回GuildGold
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvGuildGoldUpdateCallback(ByteArray bytes)
    {
        W2C_GUILDGOLD_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILDGOLD_UPDATE>(bytes);
        Debug.Log("zz recv guildGold update data");

        // Guild gold never shows a tip; the balance goes into iGuideGold.
        Singleton<GameData>.Instance.playerData.iGuideGold = msg.balance;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePlayerBaseData);
    }
    /// <summary>
    /// 服务器返回Expr
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvExprUpdateCallback(ByteArray bytes)
    {
        W2C_EXPR_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_EXPR_UPDATE>(bytes);
        Debug.Log("zz recv expr update data");
        if (msg.val != 0 && !GameData.opType.Contains(msg.op))
        {
            TipsManager.Instance.ShowTips(7, msg.val);
        }
        //升级判断
        if (Singleton<GameData>.Instance.playerData.iLv != msg.lv)
        {
            // Checks guides for every level crossed. For example, going from an old level of 4 to
            // a new level of 7 checks levels 5, 6 and 7. If msg.lv is lower than the stored level,
            // the loop runs zero times.
            for(int i = Singleton<GameData>.Instance.playerData.iLv + 1; i <= msg.lv; i++)
            {
                if (GuideManager.HasLevelTriggerGuide(i, (int)PlayerData.Data.accInfo.regenerateLv))
                {
                    Singleton<GuideManager>.Instance.CheckGuideToShow(GuideManager.TriggerType.LeveUp, i);
                }
               
            }

            //升级提示
            bool levelUp = false;
            int lv = Singleton<GameData>.Instance.playerData.iLv;

            // A stored level of 0, or a new level that is not higher, does not count as a
            // level-up, so no sounds play and OnLvChange is not raised.
            if (lv != 0 && lv < msg.lv)
            {
                AudioManager.Instance.PlayAudio(ConfigAudio.EAudio._levelup);
                levelUp = true;
            }

            Singleton<GameData>.Instance.playerData.iLv = msg.lv;

            //升级拆份
            if (levelUp)
            {
                AudioManager.Instance.PlayAudioByName("ui1004");

                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.OnLvChange);
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFuncEnable);
                // Tracking fires only when the new level equals exactly 5, 14, 20 or 30. For
                // example, a jump from level 4 to level 6 sends no level-5 event.
                if (msg.lv == 5)
                {
                    PlatformSdkLogin.SdkTrackEvent(PlatformSdkLogin.SdkTrackEventType.adjust_mapID, 13);
                }
                else if (msg.lv == 14)
                {
                    PlatformSdkLogin.SdkTrackEvent(PlatformSdkLogin.SdkTrackEventType.adjust_mapID, 14);
                }
                else if (msg.lv == 20)
                {
                    PlatformSdkLogin.SdkTrackEvent(PlatformSdkLogin.SdkTrackEventType.adjust_mapID, 15);
                }
                else if (msg.lv == 30)
                {
                    PlatformSdkLogin.SdkTrackEvent(PlatformSdkLogin.SdkTrackEventType.adjust_mapID, 16);
                }
            }
        }
        // Experience is stored, and both events are raised, whether or not the level changed.
        Singleton<GameData>.Instance.playerData.iExpr = msg.expr;

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ExpChange);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePlayerBaseData);
    }

    /// <summary>
    /// 服务器返回VIPExpr
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvVipExprUpdateCallback(ByteArray bytes)
    {
        W2C_VIP_EXPR_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_VIP_EXPR_UPDATE>(bytes);
        Debug.Log("zz recv vipExpr update data");

        // Stores the level and experience, then raises UpdateFuncEnable along with UpdateVIPLevel.
        Singleton<GameData>.Instance.playerData.iVipLv = (byte)msg.viplv;
        Singleton<GameData>.Instance.playerData.iVipExp = msg.vipexpr;

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateVIPLevel);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFuncEnable);
    }



    /// <summary>
    /// The reply arrives in RecvRoleInfoReqCallback, which stores it in friendData and passes the
    /// message itself as the argument of UpdateFriendInfo.
    /// </summary>
    public void SendRoleInfoReq(int pid)
	{
        C2W_ROLE_INFO_REQ req = new C2W_ROLE_INFO_REQ();
        req.pid = pid;
        Network.Instance.GetMsgSender().Send<C2W_ROLE_INFO_REQ>(req);
        Debug.Log("zz send roleInfo req");
    }

    public void RecvRoleInfoReqCallback(ByteArray bytes)
    {
        W2C_ROLE_INFO_RET msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ROLE_INFO_RET>(bytes);
        Debug.Log("zz recv roleInfo req");

        Singleton<GameData>.Instance.friendData.InitData(msg);


        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFriendInfo, msg);
    }


    public void SendRoleSetSign(string sign)
    {
        C2W_ROLE_SET_SIGN msg = new C2W_ROLE_SET_SIGN();
        msg.sign = sign;

        Network.Instance.GetMsgSender().Send<C2W_ROLE_SET_SIGN>(msg);
        Debug.Log("zz send role setSign");
    }

    /// <summary>
    /// The payload is not decoded; any arrival of this message shows the tip and raises UpdateSign.
    /// </summary>
    public void RecvRoleSetSignCallback(ByteArray bytes)
    {
        Debug.Log("zz recv role setSign");

        TipsManager.Instance.ShowTips(LanguageRead.TextById("personal10"), R2Color.C15);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSign);
    }


    /// <summary>
    /// The server's answer arrives in RecvRenameCallback.
    /// </summary>
    public void SendRename(short itemId, string name)
    {
        C2W_RENAME msg = new C2W_RENAME();
        msg.itemId = itemId;
        msg.name = name;

        Network.Instance.GetMsgSender().Send<C2W_RENAME>(msg);
        Debug.Log("zz send rename");
    }

    public void RecvRenameCallback(ByteArray bytes)
    {
        W2C_RENAME msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_RENAME>(bytes);
        Debug.Log("zz recv rename");

        string name = msg.name;
        byte success = msg.success;
        // The returned name is written regardless of success. A success of 1 or 0 picks a tip, any
        // other value shows none, and both events are raised in every case.
        Singleton<GameData>.Instance.playerData.strRoleName = name;
        if (success == 1)
        {
            // 更名成功
            TipsManager.Instance.ShowTips(LanguageRead.TextById("name1005"), R2Color.C15);
        }
        else if (success == 0)
        {
            // 取名相关的道具
            TipsManager.Instance.ShowTips(LanguageRead.TextById("name1006"), R2Color.C15);
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSign);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePlayerBaseData);
    }

    public void RecvLoadedCompleted(ByteArray bytes)
    {
        // The payload is ignored; nothing in this class sets the flag back to false.
        Singleton<GameData>.Instance.bDataLoaded = true;
    }
    /// <summary>
    /// Sends the current regenerateLv. The reply is stored by RecvRegenerateTaskCallback.
    /// </summary>
    public static void SendGetRegenerateTask()
    {
        C2W_REGENERATE_TASK msg = new C2W_REGENERATE_TASK();
        msg.regenerateLv = Singleton<GameData>.Instance.playerData.accInfo.regenerateLv;
        Network.Instance.GetMsgSender().Send<C2W_REGENERATE_TASK>(msg);
    }
    /// <summary>
    /// Acts as a client-side gate. With no task info it returns silently; with done equal to 0 it
    /// shows the tip and returns. Only otherwise is the request sent, and RecvRegenerateCallback
    /// can still show the same tip if the server refuses.
    /// </summary>
    public static void SendRegenerate()
    {
        if (PlayerData.Data.regenerateTaskInfo == null)
        {
            return;
        }
        if(PlayerData.Data.regenerateTaskInfo.done == 0)
        {
            // 您的转生任务未完成，请完成所有转生任务后再转生
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err3916"), R2Color.C15);
            return;
        }
        C2W_REGENERATE msg = new C2W_REGENERATE();
        msg.regenerateLv = Singleton<GameData>.Instance.playerData.accInfo.regenerateLv;
        Network.Instance.GetMsgSender().Send<C2W_REGENERATE>(msg);
    }

    /// <summary>
    /// The request carries no fields; the reply is stored whole in PlayerData by
    /// RecvExpGoldRateCallback.
    /// </summary>
    public static void SendGetExpGoldRate()
    {
        C2W_EXPGOLDRATE msg = new C2W_EXPGOLDRATE();
        Network.Instance.GetMsgSender().Send<C2W_EXPGOLDRATE>(msg);
    }
    private void RecvExpGoldRateCallback(ByteArray bytes)
    {
        W2C_EXPGOLDRATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_EXPGOLDRATE>(bytes);
        PlayerData.Data.expgoldRate = msg;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ExpGoldRateUpdate);
    }
}
