using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

/// <summary>
/// The player's mercenaries: the owned list (W2C_MERCENARY_LIST), the queues with their slots
/// (W2C_MERCENARY_SLOT_LIST), the career boosts and the medal state.
/// </summary>
public class MercenaryData
{
    public static MercenaryData Data { get { return Singleton<GameData>.Instance.mercenaryData; } }
    public static List<OwnMercnary> OwnMercnaryList { get { return Data.ownList; } }
    public static List<MercenaryQueueMember> MercenaryQueueList { get { return Data.queueList; } }
    public static MercenaryQueueMember CurQueueSlot { get { return Data.FindMercenaryQueueMember(Data.CurQueueId); } }

    List<MercenaryInfo> mercenaryInfoList;
    /// <summary>One MercenaryInfo per R2CfgMercenary row, built on first use; kept with the data of the login, as each
    /// caches the owned mercenary it finds.</summary>
    public static List<MercenaryInfo> MercenaryInfoList
    {
        get
        {
            if (Data.mercenaryInfoList == null)
            {
                Data.mercenaryInfoList = new List<MercenaryInfo>();
                foreach (R2CfgMercenary cfg in R2ConfigBase<int, R2CfgMercenary>.dataList)
                    Data.mercenaryInfoList.Add(new MercenaryInfo() { mercBase = cfg });
            }
            return Data.mercenaryInfoList;
        }
    }

    List<OwnMercnary> ownList = new List<OwnMercnary>();
    List<MercenaryQueueMember> queueList = new List<MercenaryQueueMember>();

    public int CurQueueId = 1;
    /// <summary>Queues the player has opened: every queue comes in the slot list.</summary>
    public int maxQueueCount = 1;
    public short newMercnaryID;
    public int MedalRushTimes;
    public Boost WarriorBoost = new Boost();
    public Boost HuntsmanBoost = new Boost();
    public Boost MasterBoost = new Boost();
    /// <summary>Career name text ids by career.</summary>
    public Dictionary<int, string> CareerDic = new Dictionary<int, string>();
    /// <summary>Attribute factor by star count: 1 at no star, +0.1 a star.</summary>
    public Dictionary<int, float> StarParamDic = new Dictionary<int, float>();

    public MercenaryData()
    {
        for (int c = 1; c < PlayerData.careerName.Length; c++) CareerDic[c] = PlayerData.careerName[c];
        for (int s = 0; s <= 30; s++) StarParamDic[s] = 1f + s * 0.1f;
    }

    public static MercenaryInfo FindMercenaryInfo(int mercId)
    {
        return MercenaryInfoList.Find(m => m.mercBase.mercenaryID == mercId);
    }

    public MercenaryInfo FindMercInfo(int mercId) { return FindMercenaryInfo(mercId); }

    public static OwnMercnary FindOwnMercnary(int mercId)
    {
        return OwnMercnaryList.Find(m => m.InfoFrServer.mercenaryId == mercId);
    }

    public OwnMercnary FinOwnMerc(int mercId) { return FindOwnMercnary(mercId); }

    public MercenaryQueueMember FindMercenaryQueueMember(int queId)
    {
        return queueList.Find(q => q.queID == queId);
    }

    /// <summary>Shown star count (1..5 within a tier, 0 for none) of a raw star number.</summary>
    public static int GetShowStarNum(int star)
    {
        if (star == 0) return 0;
        int n = star % 5;
        return n == 0 ? 5 : n;
    }

    /// <summary>Star tier of a raw star number: five stars a tier, a full tier stays in it.</summary>
    public static StarType GetMercStarType(int star)
    {
        int tier = star / 5;
        if (star % 5 == 0 && star != 0) tier--;
        return (StarType)tier;
    }

    /// <summary>Stores each mercenary of the list, adding the new ones.</summary>
    public void CreatMercInfo(W2C_MERCENARY_LIST msg)
    {
        int before = ownList.Count;
        foreach (INFO_MERCENARY info in msg.mercenaries)
        {
            OwnMercnary own = FindOwnMercnary(info.mercenaryId);
            if (own == null) ownList.Add(new OwnMercnary(info));
            else own.InfoFrServer = info;
        }
        if (ownList.Count != before)
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.OnMercCountChange);
    }

    /// <summary>Rebuilds the queues from the server's slots.</summary>
    public void CreatMercSlotInfo(W2C_MERCENARY_SLOT_LIST msg)
    {
        CurQueueId = msg.curQueIdx;
        foreach (INFO_MERCENARY_SLOT s in msg.slots)
        {
            MercenaryQueueMember que = FindMercenaryQueueMember(s.queIdx);
            if (que == null)
            {
                que = new MercenaryQueueMember() { queID = s.queIdx };
                queueList.Add(que);
            }
            if (s.career < 1 || s.career > que.SlotList.Length) continue;
            MercenarySlotInfo slot = que.SlotList[s.career - 1];
            slot.mercenaryId = s.mercenaryId;
            slot.Ownmercnary = null;
            slot.seq = (CommEnum.ENUM_MERCENARY)s.seq;
            slot.status = (ENUM_MERCENARY_FIGHT)s.status;
            slot.equips = new List<int>(s.equips);
            slot.attrs = new List<INFO_ATTR>(s.attrs);
            slot.btScore = s.btScore;
            slot.skillSeq = new List<MercSkillInfo>();
            MercenaryInfo info = FindMercenaryInfo(s.mercenaryId);
            if (info == null) continue;
            List<MercSkillInfo> skills = info.GetBaseSkillInfo();
            foreach (short id in s.skillSeq)
            {
                MercSkillInfo skill = skills.Find(k => k.skillBase != null && k.skillBase.skillId == id);
                if (skill != null) { slot.skillSeq.Add(skill); skills.Remove(skill); }
            }
            slot.skillSeq.AddRange(skills);
        }
        queueList.Sort((a, b) => a.queID.CompareTo(b.queID));
        maxQueueCount = System.Math.Max(1, queueList.Count);
    }

    /// <summary>Stores the three career boosts.</summary>
    public void CreatBoost(W2C_MERCENARY_ROLE_BOOST msg)
    {
        foreach (INFO_MERCENARY_ROLE_BOOST b in msg.boosts)
        {
            Boost boost = b.career == (byte)ENUM_CAREER.Warrior ? WarriorBoost : b.career == (byte)ENUM_CAREER.Master ? MasterBoost : HuntsmanBoost;
            boost.attrId = b.attrId;
            boost.attrNum = b.attrNum;
            boost.merCnt = b.merCnt;
            boost.totalCount = b.totalCount;
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.OnMercCountChange);
    }

    /// <summary>Moves the skill at place index (from 1, as the skill window numbers its rows) one place up in the
    /// mercenary's skill order.</summary>
    public void SkillUp(MercenaryInfo merc, int index)
    {
        if (merc.OwnMercanry == null || merc.OwnMercanry.mercenarySlotInfo == null) return;
        List<MercSkillInfo> seq = merc.OwnMercanry.mercenarySlotInfo.skillSeq;
        if (index <= 1 || index > seq.Count) return;
        MercSkillInfo skill = seq[index - 1];
        seq[index - 1] = seq[index - 2];
        seq[index - 2] = skill;
    }

    /// <summary>Owned mercenaries of a career (all careers for ENUM_CAREER.All).</summary>
    public List<OwnMercnary> FiltrateOwnMer(ENUM_CAREER career)
    {
        return ownList.FindAll(m => career == ENUM_CAREER.All || (m.MercInfo != null && m.MercInfo.mercBase.career == (int)career));
    }

    /// <summary>Every mercenary of a career, owned ones first.</summary>
    public List<MercenaryInfo> FiltrateMer(ENUM_CAREER career)
    {
        List<MercenaryInfo> list = MercenaryInfoList.FindAll(m => career == ENUM_CAREER.All || m.mercBase.career == (int)career);
        List<MercenaryInfo> sorted = list.FindAll(m => m.OwnMercanry != null);
        sorted.AddRange(list.FindAll(m => m.OwnMercanry == null));
        return sorted;
    }

    /// <summary>Whether the bag holds enough material to compose some mercenary not owned yet.</summary>
    public bool CanComposeMercenary { get { return MercenaryInfoList.Exists(m => m.CanUnlock); } }

    public int getMedalCount()
    {
        return Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)Singleton<GameData>.Instance.medalID);
    }

    /// <summary>Medals a rush of the current queue yields: the medal values of its mercenaries.</summary>
    public int MedalSpeed
    {
        get
        {
            int sum = 0;
            MercenaryQueueMember que = CurQueueSlot;
            if (que == null) return 0;
            foreach (MercenarySlotInfo slot in que.SlotList)
                if (slot.Ownmercnary != null && slot.Ownmercnary.MercInfo != null) sum += slot.Ownmercnary.MercInfo.mercBase.medal;
            return sum;
        }
    }
}

/// <summary>A mercenary the player owns: the server's record and the current queue slot holding it.</summary>
public class OwnMercnary
{
    public INFO_MERCENARY InfoFrServer;

    public OwnMercnary(INFO_MERCENARY info) { InfoFrServer = info; }

    public MercenaryInfo MercInfo { get { return MercenaryData.FindMercenaryInfo(InfoFrServer.mercenaryId); } }

    /// <summary>The slot of the current queue holding this mercenary, or null.</summary>
    public MercenarySlotInfo mercenarySlotInfo
    {
        get
        {
            MercenaryQueueMember que = MercenaryData.CurQueueSlot;
            return que == null ? null : que.IsMercInQueue(InfoFrServer.mercenaryId);
        }
    }
}

/// <summary>The attribute bonus a career gets from the mercenaries of it the player owns.</summary>
public class Boost
{
    public int attrId;
    public float attrNum;
    public int merCnt;
    public int totalCount;
}
