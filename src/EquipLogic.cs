/*
 * Handles the client side of equipment operations: wearing and removing gear, strengthening,
 * re-rolling random attributes, socketing gems, opening holes, soul gear and sealing. The
 * constructor registers a handler for each server reply with the MessageDispatcher. The Send/Req
 * methods only build and send a request, sometimes after a local resource check, and never change
 * local data themselves. The callbacks decode the reply, write it into GameData's equipBagListData
 * or equipSoulListData, and then refresh the TransformWindow or fire an EventManager event so the
 * UI redraws. The attribute re-roll takes two round trips: the refresh reply is only held as
 * temporary data on the window until the save reply commits the item.
 */
using OBRANOR;
using System;
using System.Collections.Generic;
using UnityEngine;
using LanveTo;

/// <summary>
/// 装备相关的逻辑管理
/// </summary>
public class EquipLogic : Singleton<EquipLogic>
{

    /// <summary>
    /// Every server reply this class reacts to is wired up here, so the handlers exist only once an
    /// instance has been built; Init does nothing, and touching Instance is what triggers the
    /// registration.
    /// </summary>
    public EquipLogic()
    {
        // Each registration maps one W2C message id to the callback that decodes that exact
        // message type; pairing an id with the wrong callback would make RecvMsg parse the bytes
        // as the wrong structure.
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_WEAR_EQUIP, RecvWareEquipCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_TAKEOFF_EQUIP, RecvTakeoffEquipCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_STRENGTHEN_EQUIP, RecvStrengthenEquipCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_REFRESH_ATTR, RecvRefreshAttrCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_SAVE_REFRESH_ATTR, RecvSaveRefreshAttrCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_GEM_ON, RecvGemOnCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_GEM_OFF, RecvGemOffCallback);

        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_EQUIP_OPEN_HOLE, RecvEquipOpenHoleCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_SOUL_GET, RecvSoulGetCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_SOUL_UPDATE, RecvSoulUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_SOUL_ADVANCE, RecvSoulAdvanceCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(Msg.W2C_SOUL_RESET, RecvSoulResetCallback);
    }
    public void Init()
    {

    }
    #region 佩戴装备
    /// <summary>
    /// uId is sent as the item guid; local ownership changes only when RecvWareEquipCallback runs.
    /// </summary>
    public void SendWareEquip(int roleId, int uId)
    {
        C2W_WEAR_EQUIP msg = new C2W_WEAR_EQUIP();
        msg.roleId = roleId;
        msg.itemGuid = uId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send ware equip");
    }
    /// <summary>
    /// 单件装备独立穿戴
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvWareEquipCallback(ByteArray bytes)
    {
        //播放音效
        AudioManager.Instance.PlayAudio((int)SoundVC.DAOJU);

        // The reply names the item put on and, when a slot was occupied, the item it displaced.
        W2C_WEAR_EQUIP msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_WEAR_EQUIP>(bytes);
        Debug.Log("zz recv ware equip data");
        int roleId = msg.roleId;
        int itemGuidOn = msg.itemGuidOn;

        int itemGuidOff = msg.itemGuidOff;
        // Ownership is kept on the bag entry itself: iRoleId holds the wearer, and 0 means the
        // item is unequipped.
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuidOn].iRoleId = roleId;
        // A positive itemGuidOff means another item was replaced, so it is returned to the bag by
        // clearing its owner; 0 or a negative value means the slot was empty.
        if (itemGuidOff > 0)
        {
            Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuidOff].iRoleId = 0;
        }
        //equip pack logic
        Singleton<PackLogic>.Instance.InitEquipBagKeyList();
        // The key list is rebuilt before the event fires, so listeners redraw the pack from the
        // updated ownership.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }
    #region 佩戴多个装备
    /// <summary>
    /// The whole guid list goes out in one request.
    /// </summary>
    public void SendWareEquipBatch(int roleId, List<int> arrItemGuid)
    {
        C2W_WEAR_EQUIP_BATCH msg = new C2W_WEAR_EQUIP_BATCH();
        msg.roleId = roleId;
        msg.arrItemGuid = arrItemGuid;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send ware equip batch");
    }
    #endregion
    #endregion

    #region 卸下装备
    /// <summary>
    /// Like wearing, this only sends a request; the bag entry changes in RecvTakeoffEquipCallback.
    /// </summary>
    public void SendTakeoffEquip(int roleId, int uId)
    {
        C2W_TAKEOFF_EQUIP msg = new C2W_TAKEOFF_EQUIP();
        msg.roleId = roleId;
        msg.itemGuid = uId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send takeoff equip");
    }
    public void RecvTakeoffEquipCallback(ByteArray bytes)
    {
        W2C_TAKEOFF_EQUIP msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_TAKEOFF_EQUIP>(bytes);
        Debug.Log("zz recv takeoff equip data");
        int itemGuid = msg.itemGuid;
        // Clearing iRoleId to 0 marks the item as back in the bag, the same convention used when
        // an item is displaced on wear.
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuid].iRoleId = 0;
        Singleton<PackLogic>.Instance.InitEquipBagKeyList();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }
    #endregion

    #region 使魔佩戴卸下装备
    /// <summary>
    /// 使魔佩戴或卸下装备
    /// </summary>
    /// <param name="eRoleId"></param>
    /// <param name="opID"></param>
    /// <param name="equipID"></param>
    public void SendMercenarySlotEquip(int eRoleId, int opID, int equipID)
    {
        // The casts narrow eRoleId to Int16 and opID to Byte, so callers must keep the values
        // within those ranges.
        C2W_MERCENARY_SLOT_EQUIP msg = new C2W_MERCENARY_SLOT_EQUIP();
        msg.eRoleId = (Int16)eRoleId;
        msg.op = (Byte)opID;
        msg.equipUid = equipID;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send mercenary slot equip");
    }
    #endregion

    #region 装备强化
    /// <summary>
    /// Only the item guid is sent; the server decides the resulting level.
    /// </summary>
    public void SendStrengthenEquip(int uId)
    {
        C2W_STRENGTHEN_EQUIP msg = new C2W_STRENGTHEN_EQUIP();
        msg.itemGuid = uId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send strengthen equip");
    }
    public void RecvStrengthenEquipCallback(ByteArray bytes)
    {
        //播放音效
        AudioManager.Instance.PlayAudio((int)SoundVC.YOUXI);
        W2C_STRENGTHEN_EQUIP msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_STRENGTHEN_EQUIP>(bytes);
        Debug.Log("zz recv strengthen equip data");
        int itemGuid = msg.itemGuid;
        Int16 strenLv = msg.strenLv;
        // The server's strenLv is stored before dataSet is called, so dataSet works on the new
        // level.
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuid].iStrenLv = strenLv;
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuid].dataSet();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
        // A named UI sound and a normal effect play after the update event, on top of the YOUXI
        // sound at the start.
        AudioManager.Instance.PlayAudioByName("ui1001");
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowNormalEffect);
    }
    #endregion

    #region 刷新随机属性
    /// <summary>
    /// num is sent as the round count and type as the gold-or-diamond choice; attrId lists the
    /// attribute ids chosen to re-roll, as produced by RandomRefreshAttrChoose.
    /// </summary>
    public void SendRefreshAttr(int uId, byte num, byte type, List<Int16> attrId)
    {
        C2W_REFRESH_ATTR msg = new C2W_REFRESH_ATTR();
        msg.itemGuid = uId;
        msg.round = num;
        msg.goldOrDiamond = type;
        msg.attrId = attrId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send refreshAttr");
    }
    public void RecvRefreshAttrCallback(ByteArray bytes)
    {
        W2C_REFRESH_ATTR msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_REFRESH_ATTR>(bytes);
        Debug.Log("zz recv refreshAttr data");

        AttrPreviewData attrPData = new AttrPreviewData();
        attrPData.InitData(msg.rdmAttrs);
        byte beginRound = msg.beginRound;
        byte endRound = msg.endRound;
        // The result is only held as temporary data on an open TransformWindow; if the window is
        // closed the reply has no visible effect and the bag entry is unchanged.
        TransformWindow wnd = Singleton<UIManager>.Instance.getWindow<TransformWindow>();
        if (wnd != null)
        {
            wnd.setTemporaryData(msg);
            // Animation length grows with the rounds rolled at 0.3 s each and is capped at 2 s.
            // For example, rounds 0 to 5 give 1.5 s, and 0 to 10 give 3 s, which is cut to 2 s.
            float animationTime = 0.3f * (endRound - beginRound);
            if (animationTime > 2f)
            {
                animationTime = 2f;
            }
            wnd.DoAnimation(animationTime);
            wnd.BottomObj3_2InstructionShow(endRound);
        }

    }
    #endregion

    #region 保存刷新随机属性
    /// <summary>
    /// The save flag is sent together with the guid; the committed item comes back in
    /// RecvSaveRefreshAttrCallback.
    /// </summary>
    public void SendSaveRefreshAttr(int uId, byte save)
    {
        C2W_SAVE_REFRESH_ATTR msg = new C2W_SAVE_REFRESH_ATTR();
        msg.itemGuid = uId;
        msg.save = save;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send save refreshAttr");
    }
    public void RecvSaveRefreshAttrCallback(ByteArray bytes)
    {
        //播放音效
        AudioManager.Instance.PlayAudio((int)SoundVC.YOUXI);
        W2C_SAVE_REFRESH_ATTR msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SAVE_REFRESH_ATTR>(bytes);
        Debug.Log("zz recv save refreshAttr data");

        // The server's copy of the item replaces the local entry, and only then is the window's
        // temporary preview cleared.
        Singleton<GameData>.Instance.equipBagListData.UpdateItem(msg.equip);
        byte isEnd = msg.isEnd;
        TransformWindow wnd = Singleton<UIManager>.Instance.getWindow<TransformWindow>();
        if (wnd != null)
        {
            wnd.clearTemporaryData();
            wnd.BottomObj3Show();
            // isEnd selects which bottom panel follows: 1 shows BottomObj3_1, 0 shows
            // BottomObj3_2, and any other value shows neither.
            if (isEnd == 1)
            {
                wnd.BottomObj3_1Show();
            }
            else if (isEnd == 0)
            {
                wnd.BottomObj3_2Show();
            }
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowNormalEffect);
    }
    #endregion

    #region 镶嵌宝石
    /// <summary>
    /// The request pairs the equipment guid with the gem's item id, not a gem guid.
    /// </summary>
    public void SendGemOn(int equipItemGuid, short gemItemId)
    {
        C2W_GEM_ON msg = new C2W_GEM_ON();
        msg.itemGuid = equipItemGuid;
        msg.itemId = gemItemId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send gemOn");
    }
    public void RecvGemOnCallback(ByteArray bytes)
    {
        //播放音效
        AudioManager.Instance.PlayAudio((int)SoundVC.YOUXI);
        W2C_GEM_ON msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GEM_ON>(bytes);
        Debug.Log("zz recv gemOn data");
        // UpdateItem runs first, so the dataSet call on the entry keyed by msg.equip.itemGuid
        // works on the refreshed data.
        Singleton<GameData>.Instance.equipBagListData.UpdateItem(msg.equip);
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[msg.equip.itemGuid].dataSet();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }
    #endregion

    #region 摘除宝石
    public void SendGemOff(int equipItemGuid, short gemItemId)
    {
        C2W_GEM_OFF msg = new C2W_GEM_OFF();
        msg.itemGuid = equipItemGuid;
        msg.itemId = gemItemId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send gemOff");
    }
    public void RecvGemOffCallback(ByteArray bytes)
    {
        W2C_GEM_OFF msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GEM_OFF>(bytes);
        Debug.Log("zz recv gemOff data");
        // The same update-then-dataSet order as gem insertion applies when a gem is removed.
        Singleton<GameData>.Instance.equipBagListData.UpdateItem(msg.equip);
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[msg.equip.itemGuid].dataSet();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }
    #endregion

    #region 开启宝石孔
    /// <summary>
    /// Only the equipment guid is sent.
    /// </summary>
    public void SendEquipOpenHole(int equipItemGuid)
    {
        C2W_EQUIP_OPEN_HOLE msg = new C2W_EQUIP_OPEN_HOLE();
        msg.itemGuid = equipItemGuid;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send save equipOpenHole");
    }
    public void RecvEquipOpenHoleCallback(ByteArray bytes)
    {
        //播放音效
        AudioManager.Instance.PlayAudio((int)SoundVC.YOUXI);
        W2C_EQUIP_OPEN_HOLE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_OPEN_HOLE>(bytes);
        Debug.Log("zz recv equipOpenHole data");
        // Unlike the gem handlers, this reply only replaces the item and does not call dataSet.
        Singleton<GameData>.Instance.equipBagListData.UpdateItem(msg.equip);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }
    #endregion

    #region 魂装系统

    /// <summary>
    /// 获取魂装信息
    /// </summary>
    public void RecvSoulGetCallback(ByteArray bytes)
    {
        W2C_SOUL_GET msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SOUL_GET>(bytes);
        Debug.Log("zz recv soulGet data");
        // InitData takes the full list of souls, whereas the update and advance replies each pass
        // a single soul to UpdateSoul.
        Singleton<GameData>.Instance.equipSoulListData.InitData(msg.souls);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSoul);
    }
    /// <summary>
    /// 更新指定部位的魂装
    /// </summary>
    /// <param name="bodyId"></param>
    public void SendSoulUpdate(byte bodyId)
    {
        // bodyId picks the body slot whose soul gear is updated.
        C2W_SOUL_UPDATE msg = new C2W_SOUL_UPDATE();
        msg.bodyId = bodyId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send update soul");
    }
    public void RecvSoulUpdateCallback(ByteArray bytes)
    {
        W2C_SOUL_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SOUL_UPDATE>(bytes);
        Debug.Log("zz recv soulUpdate data");
        // Only the one returned soul is merged, after which UpdateSoul tells listeners to redraw.
        Singleton<GameData>.Instance.equipSoulListData.UpdateSoul(msg.soul);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSoul);
    }
    /// <summary>
    /// 升级魂装
    /// </summary>
    /// <param name="bodyId"></param>
    public void SendSoulAdvance(byte bodyId)
    {
        // Advancing sends only the body slot; the new soul state arrives in
        // RecvSoulAdvanceCallback.
        C2W_SOUL_ADVANCE msg = new C2W_SOUL_ADVANCE();
        msg.bodyId = bodyId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send advance soul");
    }
    public void RecvSoulAdvanceCallback(ByteArray bytes)
    {
        //播放音效
        AudioManager.Instance.PlayAudio((int)SoundVC.YOUXI);
        W2C_SOUL_ADVANCE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SOUL_ADVANCE>(bytes);
        Debug.Log("zz recv soul advance data");
        Singleton<GameData>.Instance.equipSoulListData.UpdateSoul(msg.soul);
        // After an advance, SoulGlassSpine fires instead of UpdateSoul.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.SoulGlassSpine);
    }
    /// <summary>
    /// 重置魂装
    /// </summary>
    /// <param name="type"></param>
    public void SendSoulReset(byte type)
    {
        // type goes into the freeOrDiamond field of the reset request.
        C2W_SOUL_RESET msg = new C2W_SOUL_RESET();
        msg.freeOrDiamond = type;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send reset soul");
    }
    public void RecvSoulResetCallback(ByteArray bytes)
    {
        // This handler plays the sound without decoding the reply or changing equipSoulListData.
        AudioManager.Instance.PlayAudio((int)SoundVC.YOUXI);
    }


    /// <summary>
    /// 装备重铸操作
    /// </summary>
    /// <param name="defTimes"></param>
    /// <param name="defType"></param>
    /// <param name="attrIds"></param>
    public void RefreshEquip(int defTimes, DefType defType, List<Int16> attrIds)
    {
        // The target is the item currently selected in GameData.itemGuid rather than a parameter,
        // so the caller must set the selection first.
        int itemGuid = Singleton<GameData>.Instance.itemGuid;
        EquipBagData ebagdata = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuid];
        if (ebagdata == null)
            return;

        // The cost is checked on the client before sending; DefType values other than gold and
        // diamond skip the check.
        switch (defType)
        {
            case DefType.DefType_gold:
                // Gold cost is item level × 1000 × rounds; for example, a level 5 item re-rolled 3
                // times needs 15000 gold.
                if (Singleton<GameData>.Instance.playerData.iGold < ebagdata.iLv * 1000 * defTimes)
                {
                    Singleton<MsgBoxMgr>.Instance.GoldNotEnouthTips();
                    return;
                }
                break;
            // Diamond cost is a flat 20 per round; 3 rounds need 60 diamonds.
            case DefType.DefType_diamond:
                if (Singleton<GameData>.Instance.playerData.iDiamond < 20 * defTimes)
                {
                    Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                    return;
                }
                break;
        }

        // Rounds and type are narrowed to byte for the message, so defTimes above 255 would not
        // arrive intact.
        Singleton<EquipLogic>.Instance.SendRefreshAttr(itemGuid, (byte)defTimes,
            (byte)defType, attrIds);
    }

    /// <summary>
    /// 随机获得可刷新的属性
    /// </summary>
    /// <returns></returns>
    public List<Int16> RandomRefreshAttrChoose()
    {
        // Like RefreshEquip, this reads the selected item from GameData.itemGuid and returns null
        // if there is no entry.
        int itemGuid = Singleton<GameData>.Instance.itemGuid;
        EquipBagData ebagdata = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuid];
        if (ebagdata == null)
            return null;

        // Slots 0 to 3 stand for STR, AGI, INT and STA; a slot holds 1 when the item has a
        // positive base value for that stat and -1 otherwise.
        int[] attrs = new int[] { -1, -1, -1, -1 };
        if (ebagdata.iSTRValueBase > 0)
        {
            attrs[0] = 1;
        }
        if (ebagdata.iAGIValueBase > 0)
        {
            attrs[1] = 1;
        }
        if (ebagdata.iINTValueBase > 0)
        {
            attrs[2] = 1;
        }
        if (ebagdata.iSTAValueBase > 0)
        {
            attrs[3] = 1;
        }
        List<int> listVar = new List<int>(attrs);

        // notRefreshCount is the number of stats the item has, and the loop stops once one fewer
        // than that has been picked, so at least one present stat is left out whenever there are
        // two or more.
        int notRefreshCount = listVar.FindAll(e => e == 1).Count;
        List<Int16> refreshAttrIds = new List<Int16>();
        for (int i = 0; i < attrs.Length; ++i)
        {
            if (attrs[i] != -1)
            {
                // Each present stat is picked with a 50% chance from Random.Range(0, 2), whose
                // upper bound is exclusive.
                int rand = UnityEngine.Random.Range(0, 2);
                if (rand == 1)
                {
                    AddRefreshAttrID(i, refreshAttrIds);
                }
            }

            // This check runs after every slot, including absent ones. With only one present stat,
            // 0 == 1 - 1 holds on the first pass, so the loop ends before any roll.
            if (refreshAttrIds.Count == notRefreshCount - 1)
            {
                break;
            }
        }
        // When nothing was picked, the first present stat is added, so an item with any base stat
        // always gets at least one id. For example, with only STR and INT and both rolls failing,
        // the result is [1]. An item with no base stats gets index -1 here, which adds nothing, so
        // the list comes back empty.
        if (refreshAttrIds.Count == 0)
        {
            int randIndex = listVar.FindIndex(e => e == 1);
            AddRefreshAttrID(randIndex, refreshAttrIds);
        }

        return refreshAttrIds;
    }

    /// <summary>
    /// Converts a slot index 0 to 3 into attribute id index + 1; any other index leaves the list
    /// unchanged.
    /// </summary>
    public void AddRefreshAttrID(int index, List<Int16> attrIds)
    {
        switch (index)
        {
            case 0:
                attrIds.Add(1);
                break;
            case 1:
                attrIds.Add(2);
                break;
            case 2:
                attrIds.Add(3);
                break;
            case 3:
                attrIds.Add(4);
                break;
        }
    }

    #region 装备封印

    /// <summary>
    /// Three checks run in order, each showing its own yellow tip and returning: the item must be
    /// sealable, must not already carry seal attributes, and the player must hold at least
    /// UnSealCost of consumable item 10200. The request is sent only if all three pass.
    /// </summary>
    public static void ReqEquipSeal(EquipBagData ebagdata)
    {
        if (ebagdata.source.isseal == 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err1235"), R2Color.Yellow);
            return;
        }

        if (ebagdata.source.sealAttrs.Count > 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err1236"), R2Color.Yellow);
            return;
        }

        if (Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10200) < ebagdata.UnSealCost)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err1237"), R2Color.Yellow);
            return;
        }

        C2W_EQUIP_SEAL msg = new C2W_EQUIP_SEAL();
        msg.itemGuid = ebagdata.source.itemGuid;
        Network.Instance.GetMsgSender().Send(msg);
    }

    /// <summary>
    /// Re-rolling seal attributes checks only for at least 5 of consumable item 10200 and does not
    /// repeat the sealable or already-sealed checks.
    /// </summary>
    public static void ReqEquipRefreshSeal(EquipBagData ebagdata)
    {
        if (Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10200) < 5)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err1237"), R2Color.Yellow);
            return;
        }

        C2W_REFRESH_SEAL_ATTR msg = new C2W_REFRESH_SEAL_ATTR();
        msg.itemGuid = ebagdata.source.itemGuid;
        Network.Instance.GetMsgSender().Send(msg);
    }
    #endregion

    #endregion
}
