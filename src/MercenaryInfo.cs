/*
 * Presents one mercenary for the UI by combining its config row (mercBase) with the owned record,
 * which is looked up lazily. The star count curStar is split into tiers of five, giving a star
 * type and a star within that tier. The skill list is parsed from config strings. The unlock and
 * up-star progress values compare item counts in the GameData consumable bag against the amounts
 * the config requires.
 */
using System.Collections.Generic;
using static CommEnum;
using OBRANOR.Config;
using LanveTo;

public class MercenaryInfo
{
    /// <summary>
    /// Most getters dereference mercBase, so it has to be set before they are used.
    /// </summary>
    public R2CfgMercenary mercBase;
    OwnMercnary ownMercnary;

    /// <summary>
    /// Caches the record once it is found. While the mercenary is not owned, the lookup repeats on
    /// every access.
    /// </summary>
    public OwnMercnary OwnMercanry { get {
            if (ownMercnary==null)
            {
               ownMercnary= MercenaryData.FindOwnMercnary(mercBase.mercenaryID);

            }
            return ownMercnary;

    } }

    public StarType CurStarType {
        get
        {
            if (OwnMercanry!=null)
            {
                // Stars 1 to 5 map to tier 0 and stars 6 to 10 to tier 1. For example, curStar 7
                // gives floor(1.4) = 1, and curStar 5 gives 1 and is then lowered to 0. curStar 0
                // stays at 0.
                int  curStarType = UnityEngine.Mathf.FloorToInt(OwnMercanry.InfoFrServer.curStar/5f);
                if (OwnMercanry.InfoFrServer.curStar % 5 == 0 && OwnMercanry.InfoFrServer.curStar != 0)//星星满5的时候上述逻辑是错误的
                {
                    curStarType--;
                }

                return (StarType)curStarType;
            }
            return StarType.StarLV1;
        } }
    public StarType NextStarType
    {
        get
        {
            if (OwnMercanry != null)
            {
                 // The same mapping is applied to curStar + 1. For example, curStar 4 gives 5/5 =
                 // 1, lowered to 0, and curStar 5 gives 6/5 = 1, which stays 1. The extra zero
                 // guard is not needed here because curStar + 1 is at least 1 for a non-negative
                 // count.
                 int curStarType = UnityEngine.Mathf.FloorToInt((OwnMercanry.InfoFrServer.curStar+1) / 5f);
                if ((OwnMercanry.InfoFrServer.curStar + 1) % 5 == 0)//星星满5的时候上述逻辑是错误的
                {
                    curStarType--;
                }
                return (StarType)(curStarType);
            }
            return StarType.StarLV1;
        }
    }
    public int CurStarNum
    {
        get
        {
            if (OwnMercanry != null)
            {
                if (OwnMercanry.InfoFrServer.curStar == 0)
                {
                    return 0;
                }
                // Gives the star within its tier: curStar 7 gives 2, and 10 gives 0, which is
                // shown as 5.
                int curStar = OwnMercanry.InfoFrServer.curStar % 5;
                if (curStar == 0)
                {
                    curStar = 5;
                }
                return curStar;
            }
            // A mercenary that is not owned shows its configured starting star count.
            return mercBase.oriStar;
        }
    }
    public int NextStarNum
    {
        get
        {
            if (OwnMercanry != null)
            {
                if (OwnMercanry.InfoFrServer.curStar == 0)
                {
                    return 0;
                }
                // For example, curStar 9 gives 10 % 5 = 0, which is shown as 5. An owned mercenary
                // at curStar 0 returns 0, not 1.
                int nextStar = (OwnMercanry.InfoFrServer.curStar+1) % 5;
                if (nextStar==0)
                {
                    nextStar = 5;
                }
                return nextStar;
            }
            return mercBase.oriStar +1;
        }
    }
    public int MaxStarNum
    {
        get {

            // The maximum is the number of upgrade config rows whose mercenary id matches this
            // one.
            List<R2CfgMercenaryUpgrade> redList = R2ConfigBase<int, R2CfgMercenaryUpgrade>.dataList.FindAll(O => O.mercenaryID==mercBase.mercenaryID);


            return redList.Count;

        } }
    /// <summary>
    /// Each skills entry is a "skillId,level" string, and unlockStar is a parallel list read at the
    /// same index, so both must have at least as many items. A skill is locked while the star count
    /// (owned or original) is below its unlock star.
    /// </summary>
    public List<MercSkillInfo> GetBaseSkillInfo()
    {
        List<MercSkillInfo> list = new List<MercSkillInfo>();
        if (mercBase!=null)
        {
            for (int i = 0; i < mercBase.skills.Count; i++)
            {
                //配置的技能列表
                //[1,1]
                //[2,2]
                //[3,4]

                string[] s = mercBase.skills[i].Split(',');
                // short.Parse and int.Parse throw on an entry that is not numeric.
                short skillId = short.Parse(s[0]);
                MercSkillInfo mercInfo = new MercSkillInfo();
                mercInfo.merId = mercBase.mercenaryID;
                mercInfo.skillBase = R2ConfigBase<int, R2CfgSkill>.dataMap.Get(skillId);
                mercInfo.lv = int.Parse(s[1]);

                if (OwnMercanry!=null)
                {
                    mercInfo.IsLocked = OwnMercanry.InfoFrServer.curStar < mercBase.unlockStar[i];
                }
                else
                {
                    mercInfo.IsLocked = mercBase.oriStar < mercBase.unlockStar[i];
                }
                mercInfo.unlockStar = mercBase.unlockStar[i];
                list.Add(mercInfo);
            }
        }
        else
        {
            UnityEngine.Debug.Log("佣兵不存在");
        }
        return list;
    }
    /// <summary>
    ///  合成需要材料id
    /// </summary>
    public short UnlockItemId
    {
        get
        {
            // Returns the item of the first compose row that targets this mercenary, or 0 when no
            // row does.
            R2CfgComposeMer data = R2ConfigBase<int, R2CfgComposeMer>.dataList.Find(O => O.targetID == mercBase.mercenaryID);
            if (data!=null)
            {
                return (short)data.itemID;
            }
            return 0;
        }
    }
    /// <summary>
    /// True only when a compose row exists, its required count is above zero, the bag holds at
    /// least that many, and the mercenary is not yet owned.
    /// </summary>
    public bool CanUnlock
    {
        get {
            R2CfgComposeMer data = R2ConfigBase<int, R2CfgComposeMer>.dataList.Find(O => O.targetID == mercBase.mercenaryID);
            if (data != null)
            {
                int needNum = data.fromNum;
                int haveNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)data.itemID);
                if (needNum==0)
                {
                    return false;
                }
                if (haveNum >= needNum)
                {
                    return OwnMercanry == null ? true : false;
                }
                return false;
            }
            return false;

        }
    }
    /// <summary>
    /// 合成需要材料数量
    /// </summary>
    public string UnlockItemNumString
    {
        get {
            R2CfgComposeMer data = R2ConfigBase<int, R2CfgComposeMer>.dataList.Find(O => O.targetID == mercBase.mercenaryID);
            if (data != null)
            {
                int needNum = data.fromNum;
                // Formats the progress as "have/need", for example "3/10". An item missing from
                // the bag counts as 0.
                return Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)data.itemID) + "/" + needNum;
            }
            return string.Empty;

        } }
    /// <summary>
    /// 合成需要材料数量
    /// </summary>
    public float UnlockItemNumValue
    {
        get
            {
            R2CfgComposeMer data = R2ConfigBase<int, R2CfgComposeMer>.dataList.Find(O => O.targetID == mercBase.mercenaryID);
            if (data != null)
            {
                int needNum = data.fromNum;
                int haveNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)data.itemID);
                // Float division, so holding 3 of 10 gives 0.3; a count above the need gives a
                // value above 1.
                return (float)haveNum/ needNum;
            }
            return 0;

        }
    }
    /// <summary>
    /// 升级需要的道具数量
    /// </summary>
    public string UpStarItemNumString
    {
        get
        {
            if (OwnMercanry==null)
            {
                return string.Empty;
            }

            // The upgrade row key is the mercenary id times 100 plus the next star. For example,
            // mercenary 12 at curStar 3 reads row 1204.
            int upStar = mercBase.mercenaryID*100 + OwnMercanry.InfoFrServer.curStar +1;

            R2CfgMercenaryUpgrade data = R2ConfigBase<int, R2CfgMercenaryUpgrade>.dataMap.Get(upStar);
            if (data == null)
            {
                return string.Empty;
            }
            if (data.otherRes==null)
            {
                return string.Empty;
            }

            
            // Only the first "itemId,count" entry of otherRes is read.
            string[] s = data.otherRes[0].Split(',');
            int consumeId = int.Parse(s[0]);
            int consumeNum= int.Parse(s[1]);

            return Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)consumeId) + "/" + consumeNum;
        }
    }
    /// <summary>
    /// 升级需要的道具数量
    /// </summary>
    public float UpStarItemNumValue
    {
        get
        {
            if (OwnMercanry == null)
            {
                return 0;
            }

            int upStar = mercBase.mercenaryID * 100 + OwnMercanry.InfoFrServer.curStar + 1;

            R2CfgMercenaryUpgrade data = R2ConfigBase<int, R2CfgMercenaryUpgrade>.dataMap.Get(upStar);
            if (data == null)
            {
                return 0;
            }
            if (data.otherRes == null)
            {
                // -1 marks a row without extra resources, which keeps it apart from 0 for "not
                // owned" or "no row".
                return -1;
            }

            string[] s = data.otherRes[0].Split(',');
            int consumeId = int.Parse(s[0]);//消耗的id
            int consumeNum = int.Parse(s[1]);//消耗的数量
            int haveNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)consumeId);//拥有的数量

            return (float)haveNum/ consumeNum;
        }
    }
}

/// <summary>
/// Display data for one configured skill of a mercenary, filled by GetBaseSkillInfo.
/// </summary>
public class MercSkillInfo
{
    public R2CfgSkill skillBase;
    public int lv;
    public bool IsLocked;
    public int unlockStar;
    public int merId;
}
