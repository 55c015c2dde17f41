/*
 * Builds the acts of one skill node. It resolves the skill, its level and the node type from
 * configuration into a TargetInfo, then splits the node's hit targets by group and queues one
 * BSFightSkillAct per group in ascending group order. The serial base plays the groups one after
 * another, and entering the node posts a round message naming the attacker and the skill.
 */
using OBRANOR;
using LanveTo;
using System.Collections.Generic;

public sealed class BSFightSkillNode : BattleStateSerialContainer
{
    private BSFightSkillAct.TargetInfo targetInfo = null;

    public BSFightSkillNode(LanveTo.INFO_SKILL info_skill, int index, XActor actor)
    {
        // Skill id 0 becomes the default attack, 1 for heroes and 4 for others, at level 1. This
        // rewrites info_skill itself, so later nodes of the same skill see the new id.
        if (0 == info_skill.skillId)
        {
            if (ActorType.HERO == actor.actorType)
            {
                info_skill.skillId = 1;
            }
            else
            {
                info_skill.skillId = 4;
            }
            info_skill.skillLv = 1;
        }

        OBRANOR.Config.R2CfgSkill skill = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkill>.dataMap.Get((int)info_skill.skillId);
        // Level rows are keyed by id times 100 plus level; for example, skill 4 at level 3 reads
        // key 403.
        OBRANOR.Config.R2CfgSkillLevel skilllevel = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillLevel>.dataMap.Get((int)info_skill.skillId * 100 + (int)info_skill.skillLv);
        OBRANOR.Config.R2CfgSkillNodeType skillnodetype = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillNodeType>.dataMap.Get((int)info_skill.nodes[index].nodeId);

        // 2. 创建技能需要的目标信息
        targetInfo = new BSFightSkillAct.TargetInfo();
        targetInfo.Attacker = actor;
        // If any of the three rows is missing, targetInfo keeps only the attacker, so its acts
        // have no action and play their hits at once.
        if (null != skill && null != skilllevel && null != skillnodetype)
        {
            // The first node uses the level's first action and hurt effects, and every later node
            // uses the second.
            if (0 == index)
            {
                targetInfo.skillAct = skilllevel.action1;
                targetInfo.HurtEffect = skilllevel.hurtEffect1;
            }
            else
            {
                targetInfo.skillAct = skilllevel.action2;
                targetInfo.HurtEffect = skilllevel.hurtEffect2;
            }
            // Default attacks use the model's own hurt effects when it has any.
            if (info_skill.skillId == 4 || info_skill.skillId == 1)
            {
                if (null != actor.Model.attackHurtEffect && actor.Model.attackHurtEffect.Count > 0)
                {
                    targetInfo.HurtEffect = actor.Model.attackHurtEffect;
                }
            }
            targetInfo.SkillLanNameID = skill.lanNameID;
            targetInfo.DamageType = skillnodetype.damageType;
            targetInfo.SkillType = skill.skillType;
        }
        

        List<INFO_TARGET_HIT> target_hits = info_skill.nodes[index].targets;
        if (target_hits.Count > 0)
        {
            Dictionary<int, List<INFO_TARGET_HIT>> infoMap = new Dictionary<int, List<INFO_TARGET_HIT>>();
            int count = 0;
            for (int i = 0; i < target_hits.Count; i++)
            {
                int group = target_hits[i].group;
                if (!infoMap.ContainsKey(group))
                {
                    infoMap.Add(group, new List<INFO_TARGET_HIT>());

                    // count tracks the largest group seen. For example, groups 2, 0, 2 give count
                    // 2 and produce acts for group 0 (one target) and then group 2 (two targets).
                    count = count > group ? count : group;
                }

                infoMap[group].Add(target_hits[i]);
            }
            // Groups are played from 0 up to the largest; gaps are skipped and groups below 0 get
            // no act.
            for (int i = 0; i <= count; i++)
            {
                if (!infoMap.ContainsKey(i))
                {
                    continue;
                }
                StateList.Add(new BSFightSkillAct(targetInfo, infoMap[i]));
            }
        }
        else
        {
            // An empty target list still yields one act, which waits 0.5 seconds.
            StateList.Add(new BSFightSkillAct(targetInfo, target_hits));
        }
    }

    public override void StateEnter()
    {
        base.StateEnter();
        BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1027", BSFightRound.CurrentRound, targetInfo.Attacker.ColorName, targetInfo.SkillName));
    }
}
