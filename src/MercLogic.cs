/*
 * Client side of the mercenary feature, wired to the server through Network and MessageDispatcher.
 * Init binds incoming message ids to handlers and subscribes to pack-consume updates. The request
 * methods each build one request message and send it. Each handler decodes its message, writes the
 * result into GameData.mercenaryData or the static MercenaryData queue and slot state, then fires
 * EventManager events so listeners can refresh from that data. ChangeMercStatus also edits local
 * slot state and asks BattleLogic to refresh after sending.
 */
using LanveTo;
using System.Collections.Generic;

public class MercLogic : Singleton<MercLogic>
{
    /// <summary>
    /// Binds seven message ids to handlers and subscribes PackUpdateHandler to pack-consume
    /// updates; none of the handlers in this class run until this has been called.
    /// </summary>
    public void Init()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(0x0fd9, OnGetMercenaryList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(0x0fda, OnGetMercenarySlotList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(0x0fdc, OnGetRush);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(0x100a, OnGetBoost);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(0x1001, this.RecvMercAttrChangeCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(0x1044, this.RecvMercComposeCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(0x1059, OnMerStrenSuccess);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackConsume, new EventManager.Event.EventDelegate(PackUpdateHandler));
    }
    /// <summary>
    /// The payload is not read; any arrival of this message just shows the localized strengthen tip
    /// in red.
    /// </summary>
    private void OnMerStrenSuccess(ByteArray bytes)
    {
        TipsManager.Instance.ShowTips(LanguageRead.TextById("mercenaryStrengthen1011", new object[0]), R2Color.kR);
    }
    /// <summary>
    /// The event arguments are ignored; CanComposeMercenary is re-read and pushed to ShowFuncTips
    /// as a (funcEnum.Mercenary, bool) pair, the same shape the compose callback sends.
    /// </summary>
    private void PackUpdateHandler(object[] par)
    {
        bool canCompose = Singleton<GameData>.Instance.mercenaryData.CanComposeMercenary;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, new object[] { funcEnum.Mercenary, canCompose });
    }
    private void OnGetBoost(ByteArray bytes)
    {
        W2C_MERCENARY_ROLE_BOOST msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MERCENARY_ROLE_BOOST>(bytes);
        // The whole message is handed to CreatBoost and no event is fired, so anything showing
        // boosts has to read mercenaryData itself.
        Singleton<GameData>.Instance.mercenaryData.CreatBoost(msg);
    }
    private void OnGetRush(ByteArray bytes)
    {
        W2C_MERCENARY_RUSH_TIMES times = Network.Instance.GetMsgReciever().RecvMsg<W2C_MERCENARY_RUSH_TIMES>(bytes);
        // Overwrites the stored rush count with the server's restTimes; no event follows.
        Singleton<GameData>.Instance.mercenaryData.MedalRushTimes = times.restTimes;
    }
    private void RecvMercComposeCallback(ByteArray bytes)
    {
        W2C_COMPOSE_MERCENARY tmsg = Network.Instance.GetMsgReciever().RecvMsg<W2C_COMPOSE_MERCENARY>(bytes);
        // ComposeMercSuccess fires only when result is 1, but the star-up refresh and the compose
        // tip below run for every result, so the UI refreshes after a failed compose too.
        if (tmsg.result == 1)
        {
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ComposeMercSuccess, new object[0]);
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercStarUp, new object[0]);
        bool canCompose = Singleton<GameData>.Instance.mercenaryData.CanComposeMercenary;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, new object[] { funcEnum.Mercenary, canCompose });
    }
    private void OnGetMercenarySlotList(ByteArray bytes)
    {
        W2C_MERCENARY_SLOT_LIST msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MERCENARY_SLOT_LIST>(bytes);
        // Slot data is stored before any event fires, so every listener below reads the new slot
        // state.
        Singleton<GameData>.Instance.mercenaryData.CreatMercSlotInfo(msg);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercStarUp, new object[0]);
        // UpdateMercEquipUI fires twice in this handler, once carrying the message and once with
        // an empty array, so its listeners get both argument shapes.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercEquipUI, new object[] { msg });
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMainNewSign, new object[0]);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSkillGrid, new object[0]);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercEquipUI, new object[0]);
    }
    private void OnGetMercenaryList(ByteArray bytes)
    {
        W2C_MERCENARY_LIST msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MERCENARY_LIST>(bytes);
        // A list with exactly one entry is treated as an update to a single mercenary; any other
        // count, including zero, goes straight to CreatMercInfo without tips or events.
        if (msg.mercenaries.Count == 1)
        {
            // For from == 0 with a mercenary already owned, the stored InfoFrServer values are
            // compared with the incoming ones before CreatMercInfo is called, and the comparison
            // decides which feedback follows the store.
            if (msg.mercenaries[0].from == 0)
            {
                OwnMercnary mer = Singleton<GameData>.Instance.mercenaryData.FinOwnMerc((int)msg.mercenaries[0].mercenaryId);
                if (mer != null)
                {
                    // A star rise takes priority: going from curStar 3 to 4 shows the tip and
                    // star-up events even if strenLv changed as well, and UpdateMercStrenthen is
                    // then not fired.
                    if (mer.InfoFrServer.curStar < msg.mercenaries[0].curStar)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("Merce_40023", new object[0]), R2Color.kR);
                        Singleton<GameData>.Instance.mercenaryData.CreatMercInfo(msg);
                        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercStarUp, new object[0]);
                        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowNormalEffect, new object[0]);
                    }
                    else if (mer.InfoFrServer.strenLv != msg.mercenaries[0].strenLv)
                    {
                        // Any strenLv difference, up or down, stores the data and fires the
                        // strengthen refresh.
                        Singleton<GameData>.Instance.mercenaryData.CreatMercInfo(msg);
                        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercStrenthen, new object[0]);
                    }
                    else
                    {
                        // Nothing visible changed, so the data is stored with no event.
                        Singleton<GameData>.Instance.mercenaryData.CreatMercInfo(msg);
                    }
                    return;
                }
            }
            else if (msg.mercenaries[0].from == 1)
            {
                // from == 1 stores the data and records this id in newMercnaryID; no event is
                // fired.
                Singleton<GameData>.Instance.mercenaryData.CreatMercInfo(msg);
                Singleton<GameData>.Instance.mercenaryData.newMercnaryID = msg.mercenaries[0].mercenaryId;
                return;
            }
            // Reached when from is neither 0 nor 1, or when from is 0 but FinOwnMerc found no
            // owned mercenary.
            Singleton<GameData>.Instance.mercenaryData.CreatMercInfo(msg);
        }
        else
        {
            Singleton<GameData>.Instance.mercenaryData.CreatMercInfo(msg);
        }
    }
    public void RequestMercenaryList()
    {
        C2W_MERCENARY_REQ_LIST msg = new C2W_MERCENARY_REQ_LIST();
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_REQ_LIST>(msg);
    }
    public void RequestRush()
    {
        C2W_MERCENARY_MEDAL_RUSH msg = new C2W_MERCENARY_MEDAL_RUSH();
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_MEDAL_RUSH>(msg);
    }
    /// <summary>
    /// The skill order list is placed in the message as given, together with the queue index and
    /// career byte.
    /// </summary>
    public void Requestupskill(byte queid, byte mcareer, List<short> skillLits)
    {
        C2W_MERCENARY_ADJUST_SKILLLIST tmsg = new C2W_MERCENARY_ADJUST_SKILLLIST();
        tmsg.queIdx = queid;
        tmsg.career = mcareer;
        tmsg.skillSeq = skillLits;
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_ADJUST_SKILLLIST>(tmsg);
    }
    public void RequestSlotList()
    {
        C2W_MERCENARY_REQ_SLOT_LIST msg = new C2W_MERCENARY_REQ_SLOT_LIST();
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_REQ_SLOT_LIST>(msg);
    }
    /// <summary>
    /// mercId is cast to short and op to byte; in the default unchecked context out-of-range values
    /// wrap, for example 70000 becomes 4464.
    /// </summary>
    public void RequestStarUp(int mercId, int op = 0)
    {
        C2W_MERCENARY_STAR_UPGRADE tmsg = new C2W_MERCENARY_STAR_UPGRADE();
        tmsg.mercenaryId = (short) mercId;
        tmsg.op = (byte) op;
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_STAR_UPGRADE>(tmsg);
    }
    public void RecvMercAttrChangeCallback(ByteArray bytes)
    {
        W2C_MERCENARY_ATTR tmsg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MERCENARY_ATTR>(bytes);
        byte career = tmsg.career;
        // career is a 1-based slot index: 0, or anything above the slot count, drops the message
        // with no change to state.
        if (((career < 1) || (career > MercenaryData.CurQueueSlot.SlotList.Length)))
        {
            return;
        }
        // career 2 maps to SlotList[1].
        MercenarySlotInfo slot = MercenaryData.CurQueueSlot.SlotList[career - 1];
        int oldValue = slot.btScore;
        // The difference is taken before the stored score is replaced; for example, old 1200 and
        // new 1150 give -50, shown in red as the label followed by " -50".
        int deltaValue = tmsg.btScore - oldValue;
        slot.btScore = tmsg.btScore;
        if (deltaValue != 0)
        {
            string str = string.Empty;
            if (deltaValue > 0)
            {
                // A negative delta already carries its minus sign when concatenated, so only the
                // positive branch adds "+", as in "+50" in green.
                str = (LanguageRead.TextById("Basic_202", new object[0]) + "  ") + "+" + deltaValue;
                TipsManager.Instance.ShowTips(str, R2Color.kG);
            }
            else
            {
                str = LanguageRead.TextById("Basic_202", new object[0]) + " " + deltaValue;
                TipsManager.Instance.ShowTips(str, R2Color.kR);
            }
        }
        List<INFO_ATTR> attrs = tmsg.attrs;
        int counts = attrs.Count;
        // Every listed attribute is written back even when unchanged; a tip appears only for a
        // non-zero change, computed against the value held before the write.
        for (int i = 0; i < counts; i++)
        {
            INFO_ATTR info = attrs[i];
            byte attrId = info.attrId;
            int attrNum = info.attrVal;
            int oldAttrVal = slot.GetAttrValById(attrId);
            int deltaAttrNum = attrNum - oldAttrVal;
            if (deltaAttrNum != 0)
            {
                TipsManager.Instance.ShowTips((AttrEnum) attrId, deltaAttrNum);
            }
            slot.SetAttrValById(attrId, attrNum);
        }
    }
    public void SendMercenarySwitch(byte queId, short mId)
    {
        C2W_MERCENARY_REQ_SWITCH msg = new C2W_MERCENARY_REQ_SWITCH();
        msg.queIdx = queId;
        msg.mId = mId;
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_REQ_SWITCH>(msg);
    }
    public void SendExtendQue()
    {
        C2W_MERCENARY_EXTEND_QUE msg = new C2W_MERCENARY_EXTEND_QUE();
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_EXTEND_QUE>(msg);
    }
    public void SendSwitchQue(byte queIdx)
    {
        C2W_MERCENARY_SWITCH_QUE msg = new C2W_MERCENARY_SWITCH_QUE();
        msg.queIdx = queIdx;
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_SWITCH_QUE>(msg);
    }
    public void SendAdjustSlotQueue(byte curQueIdx, List<INFO_MERCENARY_SLOT_SEQ> slotSeq)
    {
        C2W_MERCENARY_ADJUST_SLOT_QUEUE msg = new C2W_MERCENARY_ADJUST_SLOT_QUEUE();
        msg.curQueIdx = curQueIdx;
        msg.slotSeq = slotSeq;
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_ADJUST_SLOT_QUEUE>(msg);
    }
    /// <summary>
    /// Static, unlike the other senders, so it can be called without the singleton instance.
    /// </summary>
    public static void SendComposeMercenary(short itemId)
    {
        C2W_COMPOSE_MERCENARY msg = new C2W_COMPOSE_MERCENARY();
        msg.itemId = itemId;
        Network.Instance.GetMsgSender().Send<C2W_COMPOSE_MERCENARY>(msg);
    }
    /// <summary>
    /// Returns false without touching slotInfo when no queue in MercenaryQueueList matches its
    /// queIdx. Otherwise it sets the new status locally first and sends the occupied slots'
    /// statuses for that queue. It returns true as soon as the request is sent, without waiting for
    /// any server reply.
    /// </summary>
    public bool ChangeMercStatus(MercenarySlotInfo slotInfo, ENUM_MERCENARY_FIGHT status)
    {
        bool ret = false;
        INFO_MERCENARY_SLOT_SEQ item = new INFO_MERCENARY_SLOT_SEQ();
        MercenaryQueueMember mQue = MercenaryData.MercenaryQueueList.Find(a => a.queID == slotInfo.queIdx);
        if (mQue == null)
        {
            return ret;
        }
        slotInfo.status = status;
        item.queIdx = (byte) mQue.queID;
        // The slot list is copied and three slots are looked up by seq, so the message always
        // lists them in the order fighting 1, fighting 2, standby.
        List<MercenarySlotInfo> tmpSlotList = new List<MercenarySlotInfo>(mQue.SlotList);
        MercenarySlotInfo slot1 = tmpSlotList.Find(a => (a.seq == CommEnum.ENUM_MERCENARY.MERCENARY_STATE_FIGHTING_1));
        MercenarySlotInfo slot2 = tmpSlotList.Find(a => (a.seq == CommEnum.ENUM_MERCENARY.MERCENARY_STATE_FIGHTING_2));
        MercenarySlotInfo slot3 = tmpSlotList.Find(a => (a.seq == CommEnum.ENUM_MERCENARY.MERCENARY_STATE_STANDBY));
        item.slotIdxSeq = new List<short>();
        item.statusSeq = new List<short>();
        // Slots without an Ownmercnary are skipped, so the two lists hold zero to three entries
        // paired by position.
        if (((slot1 != null) && (slot1.Ownmercnary != null)))
        {
            // The slot's career value is what goes into slotIdxSeq.
            item.slotIdxSeq.Add((short) slot1.career);
            item.statusSeq.Add((short) slot1.status);
        }
        if (((slot2 != null) && (slot2.Ownmercnary != null)))
        {
            item.slotIdxSeq.Add((short) slot2.career);
            item.statusSeq.Add((short) slot2.status);
        }
        if (((slot3 != null) && (slot3.Ownmercnary != null)))
        {
            item.slotIdxSeq.Add((short) slot3.career);
            item.statusSeq.Add((short) slot3.status);
        }
        // The queue index sent is that of CurQueueSlot, which need not be the queue that was just
        // edited.
        byte curQueIdx = (byte) MercenaryData.CurQueueSlot.queID;
        List<INFO_MERCENARY_SLOT_SEQ> list2 = new List<INFO_MERCENARY_SLOT_SEQ>();
        list2.Add(item);
        this.SendAdjustSlotQueue(curQueIdx, list2);
        ret = true;
        // Battle-side mercenary state is refreshed right after the request is sent.
        BattleLogic.Instance.UpdateMercenary();
        return ret;
    }
    public void ReqMercStrenthen(int mid)
    {
        C2W_MERCENARY_STRENTHEN msg = new C2W_MERCENARY_STRENTHEN();
        // mid is cast to short before sending, the same as in ReqWipeStrenthen below.
        msg.mid = (short) mid;
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_STRENTHEN>(msg);
    }
    public void ReqWipeStrenthen(int mid)
    {
        C2W_MERCENARY_STRENTHEN_WIPE msg = new C2W_MERCENARY_STRENTHEN_WIPE();
        msg.mid = (short) mid;
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_STRENTHEN_WIPE>(msg);
    }
}
