/*
 * Describes one mercenary slot in a formation. The slot derives a role id from its formation index
 * and career, looks up its owned mercenary lazily, and keeps an attribute list that can be read or
 * changed by id. GetBestEquips reads the equipment bag from GameData to find what this role wears,
 * then asks for a better piece for each of six body parts.
 */
using OBRANOR.Util;
using System.Collections.Generic;
using UnityEngine;
using OBRANOR;
using LanveTo;
using OBRANOR.Config;
using static CommEnum;

public class MercenarySlotInfo
{
    //所属编队(从1开始)
    public byte queIdx;
    //所属位置
    public byte career;
    public  int roldId {
        get {
            // For example, formation 1 with career 2 gives 2, and formation 2 with career 3 gives
            // 103.
            return (queIdx-1)* 100+ career;// 三个编组为0XX,1XX,2XX
        } }
    OwnMercnary m_Ownmercnary;
    public OwnMercnary Ownmercnary {
        get
        {
            // A mercenaryId of 0 means the slot is empty, so no lookup is made. A failed lookup
            // logs an error and leaves the field null, so the next read tries again.
            if (m_Ownmercnary==null && mercenaryId!=0)
            {
                m_Ownmercnary = MercenaryData.FindOwnMercnary(mercenaryId);
                if (m_Ownmercnary==null)
                {
                    LoggerHelper.Error("找不到佣兵信息" + mercenaryId, true);
                }
            }
            return m_Ownmercnary;
        }
        set {
            m_Ownmercnary = value;
        }
    }
	//佣兵
	public short mercenaryId;

	//顺序1-2为正常战斗
	public ENUM_MERCENARY seq;

    //正常战斗 战斗 待命
    public ENUM_MERCENARY_FIGHT status;

    //佣兵装备(包括所有的装备，装备的uid，没有装备就是0)
    public List<int> equips = new List<int>();
	//佣兵属性信息（根据byId排序）
    public List<INFO_ATTR> attrs = new List<INFO_ATTR>();

	//佣兵技能信息
    public List<MercSkillInfo> skillSeq = new List<MercSkillInfo>();

	//战斗Bt评分
	public  int btScore;
	/// <summary>
	/// Returns the first attribute with this id, or 0, so a missing attribute and a zero value look
	/// the same.
	/// </summary>
	public int GetAttrValById (byte id)
	{
		int val = 0;
		for (int i = 0; i < attrs.Count; i++)
		{
			if(attrs[i].attrId==id)
			{
				val = attrs[i].attrVal;
				return val;
			}
		}
		return val;
	}
	/// <summary>
	/// If the id is absent, nothing changes; no new attribute is added.
	/// </summary>
	public void SetAttrValById(byte id,int value)
	{
		for (int i = 0; i < attrs.Count; i++)
		{
			if(attrs[i].attrId==id)
			{
				attrs[i].attrVal = value;
				return;
			}
		}
	}
    /// <summary>
    /// Fills six positions (main hand, off hand, chest, leg guard, helm, belt) with the unique ids
    /// of gear worn by this role, with 0 meaning empty. Each part is then passed to GetBetterEquip,
    /// and a returned item is kept only if it is not already one of the worn ids.
    /// </summary>
    public List<int> GetBestEquips()
    {
        List<int> idList = new List<int>();
        List<int> defaultList = new List<int>() {0,0,0,0,0,0};
        foreach (int key in Singleton<GameData>.Instance.equipWareKeyList)
        {
            EquipBagData bagdata = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[key];
            if (bagdata.iRoleId==roldId)
            {
                int bodyPart = bagdata.iBodyPartType;
                int index=0;
                switch ((ItemBodyPartType)bodyPart)
                {
                    case ItemBodyPartType.ItemBodyPartType_mainHand:
                        index = 0;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_offHand:
                        index = 1;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_chest:
                        index = 2;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_legGuard:
                        index = 3;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_helm:
                        index = 4;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_belt:
                        index = 5;
                        break;
                    default:
                        break;
                }
                defaultList[index] = bagdata.iUId;
            }
        }
        // Indices 0 to 5 map back to the same body parts that the first switch assigned.
        for (int i = 0; i < defaultList.Count; i++)
        {
            ItemBodyPartType type = ItemBodyPartType.ItemBodyPartType_mainHand;
            switch (i)
            {
                case 0:
                    type = ItemBodyPartType.ItemBodyPartType_mainHand;
                    break;
                case 1:
                    type = ItemBodyPartType.ItemBodyPartType_offHand;
                    break;
                case 2:
                    type = ItemBodyPartType.ItemBodyPartType_chest;
                    break;
                case 3:
                    type = ItemBodyPartType.ItemBodyPartType_legGuard;
                    break;
                case 4:
                    type = ItemBodyPartType.ItemBodyPartType_helm;
                    break;
                case 5:
                    type = ItemBodyPartType.ItemBodyPartType_belt;
                    break;
                default:
                    break;
            }
            EquipBagData data=  Singleton<GameData>.Instance.equipBagListData.GetBetterEquip((int)type, defaultList[i], career, roldId);
            // A suggestion that is already worn in another position is skipped.
            if (data!=null&& !defaultList.Exists(e=>e==data.iUId))
            {
                idList.Add(data.iUId);
            }
        }
        return idList;
    }
}
