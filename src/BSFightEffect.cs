/*
 * Applies one combat effect record to its target actor, narrates it in the battle message log,
 * then holds for a short timed wait. The record's type code picks a branch of StateEnter. The
 * branch may change the hurter's Hp or Mp, add or remove a buff, show a floating number, play
 * sounds or effects, and build a localized description. All of that happens on entry; the
 * inherited timer only decides when the state is complete. StateExit then checks whether the
 * hurter's Hp is zero or below and, if so, logs the death and plays the die action or hides the
 * actor.
 */
using UnityEngine;
using OBRANOR;

public sealed class BSFightEffect : BattleStateWaitForTime
{
    /// <summary>
    /// Type codes from etype are cast straight to this byte enum, so member order fixes each code:
    /// 0 is EFFECT_DODGE, 4 is EFFECT_DAMAGE_HP and 24 is EFFECT_SUIT_BUFF. Inserting or reordering
    /// members changes which branch a code reaches, and a code above 24 matches no case.
    /// </summary>
    public enum BattleEffect : byte
    {
        EFFECT_DODGE,
        EFFECT_PHYS_IMMUNE,
        EFFECT_MAGIC_IMMUNE,
        EFFECT_GODLIKE,
        EFFECT_DAMAGE_HP,
        EFFECT_BUFF_DAMAGE_HP,
        EFFECT_HEAL_HP,
        EFFECT_LSS_HEAL_HP,
        EFFECT_LSA_HEAL_HP,
        EFFECT_BUFF_HEAL_HP,
        EFFECT_ROUND_HEAL_HP,
        EFFECT_DAMAGE_MP,
        EFFECT_BUFF_DAMAGE_MP,
        EFFECT_HEAL_MP,
        EFFECT_LSS_HEAL_MP,
        EFFECT_BUFF_HEAL_MP,
        EFFECT_ROUND_HEAL_MP,
        EFFECT_BUFF,
        EFFECT_DAMAGE_RETURN,
        EFFECT_BUFF_IMMUNE,
        EffECT_MAGIC_SHIELD,
        EFFECT_BUFF_NONE,
		EFFECT_Merc_Replace,
		EFFECT_SUIT_HEAL_HP,
		EFFECT_SUIT_BUFF
    }

   
  
    /// <summary>
    /// Effect record: etype selects the branch and val is the amount or buff id. Each branch reuses
    /// round in its own way: compared with 1 for damage, passed to AddBuff, or read as a buff
    /// config id.
    /// </summary>
    LanveTo.INFO_EFFECT            m_infoEffect;
    /// <summary>
    /// Holds the Attacker, Hurter, skill name and damage type of the action; Hurter is dereferenced
    /// in every branch that does anything.
    /// </summary>
    BSFightSkillAct.TargetInfo m_targetInfo;

    /// <summary>
    /// A 0.5 wait with one repeat completes the state on the first execute where scaled time passes
    /// 0.5; at BattleSpeed 2 that is about 0.25 real seconds.
    /// </summary>
    public BSFightEffect(LanveTo.INFO_EFFECT info_effect,BSFightSkillAct.TargetInfo target_info)
    {
        m_infoEffect = info_effect;
		m_targetInfo = target_info;

        WaitTime = 0.5f;
        RepeatTimes = 1;
    }

    /// <summary>
    /// The effect is applied all at once on entry, and the inherited Tick is empty, so the wait
    /// that follows only paces the battle before StateExit checks for death.
    /// </summary>
    public override void StateEnter()
    {
        base.StateEnter();

		OBRANOR.Config.R2CfgBuff stBuff;
        string szTextDesc = string.Empty;

        string prefix = string.Empty;

        // The prefix naming round, attacker, hurter and skill is built only when both actors
        // exist; otherwise the branches that prepend it start from an empty string.
        if(m_targetInfo.Attacker != null && m_targetInfo.Hurter != null)
        {
            prefix = LanguageRead.TextById("battle1005", BSFightRound.CurrentRound, m_targetInfo.Attacker.ColorName, m_targetInfo.Hurter.ColorName, m_targetInfo.SkillName);
        }

        switch((BattleEffect)m_infoEffect.etype)
        {
            // A dodge changes no stats; it shows a Miss number with value 0 and plays Sound1003.
            case BattleEffect.EFFECT_DODGE:
                m_targetInfo.Hurter.ShowHurtEffect = true;
                m_targetInfo.Hurter.PlayAudio("Sound1003");
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.Miss, 0);

                szTextDesc = prefix + LanguageRead.TextById("battle1008", m_targetInfo.Hurter.ColorName);
                break;
            
            case BattleEffect.EFFECT_PHYS_IMMUNE:
                m_targetInfo.Hurter.ShowHurtEffect = true;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.Immune, 0);
                szTextDesc = prefix + LanguageRead.TextById("battle1010", m_targetInfo.Hurter.ColorName);
                break;

            // Magic immunity is handled exactly like physical immunity, with the same Immune
            // number and text id.
            case BattleEffect.EFFECT_MAGIC_IMMUNE:
                m_targetInfo.Hurter.ShowHurtEffect = true;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.Immune, 0);
                szTextDesc = prefix + LanguageRead.TextById("battle1010", m_targetInfo.Hurter.ColorName);
                break;

            case BattleEffect.EFFECT_GODLIKE:
                m_targetInfo.Hurter.ShowHurtEffect = true;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.Invincible, 0);

                szTextDesc = prefix + LanguageRead.TextById("battle1009", m_targetInfo.Hurter.ColorName);
                break;

            // Damage subtracts val from Hp and shows it negated, e.g. val 120 shows -120. Round 1
            // selects the Cirt number, text battle1012 or battle1007 and hurt sound slot 1. Any
            // other round selects the HP number, battle1011 or battle1006 and slot 0. In both
            // branches DamageType 2 picks the first text id of its pair.
            case BattleEffect.EFFECT_DAMAGE_HP:
                m_targetInfo.Hurter.ShowHurtEffect = true;
                m_targetInfo.Hurter.Hp -= m_infoEffect.val;
                if (m_infoEffect.round == 1)
                {
                    if (m_targetInfo.DamageType == 2)
                    {
                        szTextDesc = prefix + LanguageRead.TextById("battle1012", m_infoEffect.val);
                    }
                    else
                    {
                        szTextDesc = prefix + LanguageRead.TextById("battle1007", m_infoEffect.val);
                    }                    
                    Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.Cirt, -(int)m_infoEffect.val);
                    // A model with no hurt sound list falls back to a fixed sound; a present list
                    // must hold at least two entries for the slot 1 lookup.
                    if (m_targetInfo.Hurter.Model.hurtSound != null)
                    {
                        m_targetInfo.Hurter.PlayAudio(m_targetInfo.Hurter.Model.hurtSound[1]);
                    }
                    else
                    {
                        m_targetInfo.Hurter.PlayAudio("Sound1001");
                    }
                }
                else
                {
                    if (m_targetInfo.DamageType == 2)
                    {
                        szTextDesc = prefix + LanguageRead.TextById("battle1011", m_infoEffect.val);
                    }
                    else
                    {
                        szTextDesc = prefix + LanguageRead.TextById("battle1006", m_infoEffect.val);
                    }                    
                    Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, -(int)m_infoEffect.val);
                    if (m_targetInfo.Hurter.Model.hurtSound != null)
                    {
                        m_targetInfo.Hurter.PlayAudio(m_targetInfo.Hurter.Model.hurtSound[0]);
                    }
                    else
                    {
                        m_targetInfo.Hurter.PlayAudio("Sound1002");
                    }
                }
                m_targetInfo.Hurter.SetAction(ActDefine.Hit, false, false);
                break;

            // Suit healing plays two effects on the hurter instead of setting ShowHurtEffect. Its
            // text opens with battle2046 naming the round and the attacker rather than the shared
            // prefix.
            case BattleEffect.EFFECT_SUIT_HEAL_HP:
                m_targetInfo.Hurter.EffectContainer.PlayEffect(3110, true, null);
                m_targetInfo.Hurter.EffectContainer.PlayEffect(3111, true, null);
                m_targetInfo.Hurter.Hp += m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, (int)m_infoEffect.val);

                szTextDesc = LanguageRead.TextById("battle2046", BSFightRound.CurrentRound, m_targetInfo.Attacker.ColorName);
                szTextDesc += LanguageRead.TextById("battle2033", m_infoEffect.val);
                break;

            // Healing adds val and shows a positive number; unlike damage, no hit action follows.
            case BattleEffect.EFFECT_HEAL_HP:
                m_targetInfo.Hurter.ShowHurtEffect = true;
                m_targetInfo.Hurter.Hp += m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, (int)m_infoEffect.val);
                
                szTextDesc = prefix + LanguageRead.TextById("battle2033", m_infoEffect.val);
                break;

            // Mp damage mirrors Hp damage without the round 1 split: Mp drops by val, an MP number
            // shows the negated amount, and the hit action plays.
            case BattleEffect.EFFECT_DAMAGE_MP:
                m_targetInfo.Hurter.ShowHurtEffect = true;
                m_targetInfo.Hurter.Mp -= m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, -(int)m_infoEffect.val);
                szTextDesc = prefix + LanguageRead.TextById("battle1021", m_infoEffect.val);
                m_targetInfo.Hurter.SetAction(ActDefine.Hit,false,false);
                break;

            case BattleEffect.EFFECT_HEAL_MP:
                m_targetInfo.Hurter.ShowHurtEffect = true;
                m_targetInfo.Hurter.Mp += m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, (int)m_infoEffect.val);
                szTextDesc = prefix + LanguageRead.TextById("battle1020", m_infoEffect.val);
                break;

            
            // A round of zero or more adds buff val with round as the second AddBuff argument and
            // logs it. buffFlag 2 selects text battle2034 and any other flag battle1022. A
            // negative round removes buff val and leaves the text empty, so nothing is logged.
            case BattleEffect.EFFECT_SUIT_BUFF:
				if (m_infoEffect.round >= 0)
				{
					m_targetInfo.Hurter.AddBuff(m_infoEffect.val, m_infoEffect.round);
					stBuff = OBRANOR.Config.R2CfgBuff.dataMap.Get((int)m_infoEffect.val);
					if (stBuff.buffFlag == 2)
					{
						szTextDesc = LanguageRead.TextById("battle2046", BSFightRound.CurrentRound, m_targetInfo.Attacker.ColorName);
						szTextDesc += LanguageRead.TextById("battle2034", m_targetInfo.Hurter.ColorName, LanguageRead.TextById(stBuff.lanNameID));
					}
					else
					{
						szTextDesc = LanguageRead.TextById("battle2046", BSFightRound.CurrentRound, m_targetInfo.Attacker.ColorName);
						szTextDesc += LanguageRead.TextById("battle1022", m_targetInfo.Hurter.ColorName, LanguageRead.TextById(stBuff.lanNameID));
					}
				}
				else
				{
					m_targetInfo.Hurter.DelBuff((int)m_infoEffect.val);
				}
                break;

            // Follows the same add-or-remove rule as suit buffs, but the text uses the shared
            // prefix, and ShowHurtEffect is set whether the buff was added or removed.
            case BattleEffect.EFFECT_BUFF:
				if (m_infoEffect.round >= 0)
				{
					m_targetInfo.Hurter.AddBuff((int)m_infoEffect.val, (int)m_infoEffect.round);
					stBuff = OBRANOR.Config.R2CfgBuff.dataMap.Get((int)m_infoEffect.val);
					if (stBuff.buffFlag == 2)
					{
						szTextDesc = prefix + LanguageRead.TextById("battle2034", m_targetInfo.Hurter.ColorName, LanguageRead.TextById(stBuff.lanNameID));
					}
					else
					{
						szTextDesc = prefix + LanguageRead.TextById("battle1022", m_targetInfo.Hurter.ColorName, LanguageRead.TextById(stBuff.lanNameID));
					}
				}
				else
				{
					m_targetInfo.Hurter.DelBuff((int)m_infoEffect.val);
				}
                m_targetInfo.Hurter.ShowHurtEffect = true;
                break;
            
            case BattleEffect.EFFECT_BUFF_DAMAGE_HP:
                // 来自BUFF的伤害 掉血
                m_targetInfo.Hurter.Hp -= m_infoEffect.val;
                // Buff-driven Hp and Mp changes build their own text from the round and hurter
                // name. They append to the still-empty description instead of using the prefix.
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, -(int)m_infoEffect.val);
                // 这个地方使用的是BUFF的ID
				stBuff = OBRANOR.Config.R2CfgBuff.dataMap.Get((int)m_infoEffect.round);
                szTextDesc += LanguageRead.TextById("battle1013", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, LanguageRead.TextById(stBuff.lanNameID), m_infoEffect.val);
                break;

            case BattleEffect.EFFECT_LSS_HEAL_HP:
                // 来自技能的伤害 回血
                m_targetInfo.Hurter.Hp += m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, (int)m_infoEffect.val);
                szTextDesc += LanguageRead.TextById("battle1018", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, (int)m_infoEffect.val);
                break;

            // No text is built for this heal, so only the number shows and the log stays silent;
            // round-end Hp and Mp healing behave the same way.
            case BattleEffect.EFFECT_LSA_HEAL_HP:
                // 吸血
                m_targetInfo.Hurter.Hp += m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, (int)m_infoEffect.val);
                break;

            case BattleEffect.EFFECT_BUFF_HEAL_HP:
                // 来自BUFF的伤害 
                m_targetInfo.Hurter.Hp += m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, (int)m_infoEffect.val);
                stBuff = OBRANOR.Config.R2CfgBuff.dataMap.Get((int)m_infoEffect.round);
                szTextDesc += LanguageRead.TextById("battle1015", m_targetInfo.Hurter.ColorName, LanguageRead.TextById(stBuff.lanNameID), m_infoEffect.val);
                break;

            case BattleEffect.EFFECT_ROUND_HEAL_HP:
                // 来自回合结束补血
                m_targetInfo.Hurter.Hp += m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, (int)m_infoEffect.val);
                break;

            // As with buff Hp damage, round holds the buff config id whose localized name appears
            // in the text.
            case BattleEffect.EFFECT_BUFF_DAMAGE_MP:
                m_targetInfo.Hurter.Mp -= m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, -(int)m_infoEffect.val);
                stBuff = OBRANOR.Config.R2CfgBuff.dataMap.Get((int)m_infoEffect.round);
                szTextDesc += LanguageRead.TextById("battle1016",BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, LanguageRead.TextById(stBuff.lanNameID), m_infoEffect.val);
                break;

            case BattleEffect.EFFECT_LSS_HEAL_MP:
                // 来自技能的损耗 
                m_targetInfo.Hurter.Mp -= m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, (int)m_infoEffect.val);
                stBuff = OBRANOR.Config.R2CfgBuff.dataMap.Get((int)m_infoEffect.round);
                szTextDesc += LanguageRead.TextById("battle1019", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, m_infoEffect.val);
                break;

            case BattleEffect.EFFECT_BUFF_HEAL_MP:
                m_targetInfo.Hurter.Mp -= m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, (int)m_infoEffect.val);
                stBuff = OBRANOR.Config.R2CfgBuff.dataMap.Get((int)m_infoEffect.round);
                szTextDesc += LanguageRead.TextById("battle1017", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, LanguageRead.TextById(stBuff.lanNameID), m_infoEffect.val);
                break;

            case BattleEffect.EFFECT_ROUND_HEAL_MP:
                m_targetInfo.Hurter.Mp += m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, (int)m_infoEffect.val);
                break;

            // Returned damage subtracts val from the hurter's Hp with no hit action and no
            // ShowHurtEffect.
            case BattleEffect.EFFECT_DAMAGE_RETURN:
                m_targetInfo.Hurter.Hp -= m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.HP, -(int)m_infoEffect.val);

                szTextDesc += LanguageRead.TextById("battle2035", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, m_infoEffect.val);
                break;
            // EFFECT_BUFF_IMMUNE and EFFECT_Merc_Replace change nothing and log nothing; only the
            // base wait runs.
            case BattleEffect.EFFECT_BUFF_IMMUNE:
                break;
            // The shield drains Mp by val and names fixed buff config 1140 in its text. The logged
            // number is val times round divided by 10 in integer arithmetic: val 50 and round 30
            // give 150, while val 7 and round 3 give 2.
            case BattleEffect.EffECT_MAGIC_SHIELD:
                m_targetInfo.Hurter.Mp -= m_infoEffect.val;
                Singleton<HurtNumManager>.Instance.ShowHurtNum(m_targetInfo.Hurter, HurtType.MP, -(int)m_infoEffect.val);
                stBuff = OBRANOR.Config.R2CfgBuff.dataMap.Get(1140);
                szTextDesc += LanguageRead.TextById("battle2036", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName, LanguageRead.TextById(stBuff.lanNameID), (int)m_infoEffect.val * (int)m_infoEffect.round/10);
                break;
            // Only flags the hurt effect, with no number and no text.
            case BattleEffect.EFFECT_BUFF_NONE:
                m_targetInfo.Hurter.ShowHurtEffect = true;
                break;
			case BattleEffect.EFFECT_Merc_Replace:
				break;
        }

        // Branches that leave the description empty, and unmatched codes, add nothing to the
        // battle log.
        if (!string.IsNullOrEmpty(szTextDesc))
        {
            BattleMsgMgr.AddSysInfos(szTextDesc);
        }

    }

    /// <summary>
    /// Runs after the wait, so the death check sees Hp after this effect and anything applied in
    /// the meantime; a null hurter skips the check.
    /// </summary>
    public override void StateExit()
    {
        base.StateExit();

        if(m_targetInfo.Hurter == null)
        {
            return;
        }

        // Zero or negative Hp logs the death with battle1025. Heroes then play the die action,
        // while every other actor type hides its model and plays effect 90002.
        if(m_targetInfo.Hurter.Hp <= (int)0)
        {
            BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1025", BSFightRound.CurrentRound, m_targetInfo.Hurter.ColorName));

            switch(m_targetInfo.Hurter.actorType)
            {
                case ActorType.Hero:
                    m_targetInfo.Hurter.SetAction(ActDefine.Die, false, false);
                    break;
                default:
                    m_targetInfo.Hurter.HideModel();
                    // Hp is read again when the effect's callback runs, so an actor whose Hp rose
                    // above zero in the meantime is not hidden.
                    m_targetInfo.Hurter.EffectContainer.PlayEffect(90002, true, (System.Action)(() =>
                    {
                        if (m_targetInfo.Hurter.Hp <= (int)0)
                        {
                            m_targetInfo.Hurter.Hide();
                        }
                    }));
                    break;
            }
        }
    }
}
