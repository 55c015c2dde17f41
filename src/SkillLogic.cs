/*
 * Keeps the client's skill data in GameData in step with the server. The constructor binds three
 * message ids to handlers. Skill-info and upgrade replies write skill levels and skillSpecLv into
 * GameData.skillData, and extra-skill replies replace GameData.roleSkillAddLv, which
 * getLvByRoleIDSkillID later searches. The Request methods only build and send messages, and their
 * answers come back through those handlers.
 */
using OBRANOR.Util;
using UnityEngine;
using System.Collections.Generic;
using LanveTo;
using OBRANOR;

public class SkillLogic : Singleton<SkillLogic>
{
    public int heroID = 1;

    public SkillLogic()
    {
	  // Replies are only handled once this constructor has run, since it is the only place these
	  // handlers are bound.
	  Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4034, SkillInfoHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4035, SkillUpgradehandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4141, RecvExtraSkillCallback);
    }

    public void Init()
    {
        
    }


    /// <summary>
    /// skillSpecLv is updated even when the skill id is unknown; the tip and both events fire in
    /// either case, after only an error is logged.
    /// </summary>
    void SkillUpgradehandel(ByteArray bytes)
    {
        W2C_SKILL_UPGRADE_RESULT msg =  Network.Instance.GetMsgReciever().RecvMsg<W2C_SKILL_UPGRADE_RESULT>(bytes);
        Singleton<GameData>.Instance.skillData.skillSpecLv =(int) msg.skillSpecLv;
        SkillInfo_detail skidetail = Singleton<GameData>.Instance.skillData.GetSkill(msg.skillId);
        if (skidetail != null)
        {
            skidetail.level = (int)msg.skillLv;
        }
        else
        {
            LoggerHelper.Error("仅能升级返回的技能ID不存在，请检查角色是否有该id的技能，Id=" + msg.skillId, true);
        }
         TipsManager.Instance.ShowTips(LanguageRead.TextById("skillupgrade1005"), R2Color.yellow);
         Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.SkillUpgradeSuccess);
         Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowNormalEffect);

    }
    /// <summary>
    /// Applies a full snapshot: levels change only for skills skillData already holds, and unknown
    /// ids are skipped without logging, unlike the upgrade handler.
    /// </summary>
    void SkillInfoHandel(ByteArray bytes)
    {
        W2C_SKILL_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SKILL_INFO>(bytes);
        Singleton<GameData>.Instance.skillData.skillSpecLv =(int) msg.skillSpecLv;

        for(int i = 0;i< msg.skills.Count;i++)
        {  
            SkillInfo_detail skidetail = Singleton<GameData>.Instance.skillData.GetSkill(msg.skills[i].skillId);
            if (skidetail != null)
            {
                skidetail.level = (int)msg.skills[i].skillLv;
            }
        }


        // Each of the four grid types is replaced from its matching list in the same message.
        Singleton<GameData>.Instance.skillData.UpdateSkillGrid(SkillGridType.pve, msg.pve);
        Singleton<GameData>.Instance.skillData.UpdateSkillGrid(SkillGridType.pvpAtt, msg.pvpAtt);
        Singleton<GameData>.Instance.skillData.UpdateSkillGrid(SkillGridType.pvpDef, msg.pvpDef);
        Singleton<GameData>.Instance.skillData.UpdateSkillGrid(SkillGridType.gBattle, msg.gBattle);

    }

   /// <summary>
   /// Resolves ids to skill details in input order, dropping and logging ids skillData does not
   /// hold; an empty id list gives an empty result.
   /// </summary>
   List<SkillInfo_detail> CreatSkillList(List<short> IdList)
    {
        List<SkillInfo_detail> returnList = new List<SkillInfo_detail>();
        for (int i = 0,count = IdList.Count; i < count; i++) {
			SkillInfo_detail skidetail = Singleton<GameData>.Instance.skillData.GetSkill (IdList [i]);
			if (skidetail != null) {
				returnList.Add (skidetail);
			}
            else
            {
                LoggerHelper.Error("仅能升级返回的技能ID不存在，请检查角色是否有该id的技能，Id=" + IdList[i], true);
            }
		}

        return returnList;
    }

    

    public void RequestSkillInfo()
    {
        C2W_SKILL_INFO st = new C2W_SKILL_INFO();
        Network.Instance.GetMsgSender().Send<C2W_SKILL_INFO>(st);
    }

    /// <summary>
    ///   技能升级请求
    /// </summary>
    public void RequestSkillUpgrade(int skillId)
    {
        C2W_SKILL_UPGRADE st = new C2W_SKILL_UPGRADE();
        // The id is narrowed to short, so values outside its range wrap; for example 40000 becomes
        // -25536.
        st.skillId =(short) skillId;
        Network.Instance.GetMsgSender().Send<C2W_SKILL_UPGRADE>(st);
    }

    /// <summary>
    ///   技能调整请求
    /// </summary>
    public void RequestSkillAdjust(List<short> skillList, SkillGridType type)
    {
        C2W_SKILL_SEQ_ADJUST st = new C2W_SKILL_SEQ_ADJUST();
        st.skillList = skillList;
        // The grid type's enum value is sent as a single byte.
        st.listType =(byte) type;
        Network.Instance.GetMsgSender().Send<C2W_SKILL_SEQ_ADJUST>(st);
    }

    /// <summary>
    /// 接收额外技能数据回调
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvExtraSkillCallback(ByteArray bytes)
    {
        W2C_EXTRA_SKILL msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_EXTRA_SKILL>(bytes);
        Debug.Log("zz recv extra skill data");

        // Clearing first makes each message replace the whole set of extra levels instead of
        // adding to it.
        Singleton<GameData>.Instance.roleSkillAddLv.Clear();

        for(int i = 0; i < msg.extraInfo.Count; i++)
        {
            INFO_EXTRA_OBJ extraObj = msg.extraInfo[i];
            Singleton<GameData>.Instance.roleSkillAddLv.Add(extraObj);
        }

    }

    /// <summary>
    /// Looks up a role's extra level for a skill, returning 0 when none is found. For example, with
    /// one entry for role 5 holding skill 3 at +2, (5,3) gives 2, while (5,4) and (6,3) give 0.
    /// </summary>
    public int getLvByRoleIDSkillID(int roleID,int skillID)
    {
        for(int i = 0; i < Singleton<GameData>.Instance.roleSkillAddLv.Count; i++)
        {
            INFO_EXTRA_OBJ tmpObj = Singleton<GameData>.Instance.roleSkillAddLv[i];
            int id = (int)tmpObj.objId;
            if(id == roleID)
            {
                for( int j = 0; j <tmpObj.skill.Count; j++)
                {
                    INFO_EXTRA_SKILL skill = tmpObj.skill[j];
                    int skillid = skill.skillId;
                    if(skillid == skillID)
                    {
                        int roleAddLv = skill.extraLv;
                        return roleAddLv;
                    }
                }
                // Only the first entry with a matching role id is searched; later entries for the
                // same role are never checked.
                return 0;
            }

        }
        return 0;
    }
}
