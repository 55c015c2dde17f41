/*
 * Holds the opening and closing states of a battle. BSFightPreFight runs a countdown warning
 * alongside an entrance slide of the enemies for battle types 1 and 2, and turns the scene
 * animation off for other types. BSFightWarning advances its timer only after the battle window
 * reports itself initialized, and it raises countdown events. BSFightResult posts the win or loss
 * text with awards and shows the team's victory pose.
 */
using OBRANOR;
using LanveTo;
using System.Collections.Generic;
using UnityEngine;
using Spine;

public sealed class BSFightPreFight : BattleStateConcurrentContainer
{
    public BSFightPreFight(byte type)
    {
        StateList.Add(new BSFightWarning(type));

        // Types 1 and 2 get the enemy entrance; the scene animation it switches on is switched off
        // again in its StateExit.
        if (type == 1 || type == 2)
        {
            StateList.Add(new BSFightEnermyMove());
        }
        else
        {
            // 关掉战斗场景动画
            BattleLogic.Instance.SceneMgr.SceneAnimation.enabled = false;
        }
    }
}
public sealed class BSFightEnermyMove : BattleStateConcurrentContainer
{
    /// <summary>
    /// Enemies start 400 units to the right of their standard position.
    /// </summary>
    static Vector3 m_from = new Vector3(400, 0, 0);

    public BSFightEnermyMove()
    {
        // 开启战斗场景动画
        BattleLogic.Instance.SceneMgr.SceneAnimation.enabled = true;

        Dictionary<int, XActor> sl = BattleLogic.Instance.SceneMgr.EnermyList;
        foreach (var item in sl.Values)
        {
            // Each enemy moves from the offset start to its standard position at the scene speed,
            // all concurrently.
            StateList.Add(new BattleStateMove(item, item.StandardPosition + m_from, item.StandardPosition, BattleLogic.Instance.SceneMgr.SceneSpeed));
        }
    }

    public override void StateExit()
    {
        base.StateExit();

        Dictionary<int, XActor> sl = BattleLogic.Instance.SceneMgr.TeamList;
        foreach (var item in sl.Values)
        {
            // Team actors return to a looping idle once the enemies arrive.
            item.SetAction("idle", true, false);
        }

        // 关掉战斗场景动画
        BattleLogic.Instance.SceneMgr.SceneAnimation.enabled = false;
    }
}
public sealed class BSFightWarning : BattleStateWaitForTime
{
    private int m_maxTimes;
    private bool m_bWindowInited = false;
    private CommEnum.ENUM_BTLTYPE m_btlType;

    public BSFightWarning(byte btlType)
    {
        m_btlType = (CommEnum.ENUM_BTLTYPE) btlType;
        // Five repeats of a 0.7-second wait.
        WaitTime = 0.7f;
        RepeatTimes = 5;
    }
    public override void StateEnter()
    {
        base.StateEnter();
        AudioManager.Instance.PlayAudio(9);
    }
    public override void StateExcute()
    {
        // The window is looked up every frame; until it exists and is initialized, the countdown
        // does not advance.
        var w = UIManager.Instance.getWindow<BattleWindow>();
        if (w != null)
        {
            m_bWindowInited = w.bInited;
        }
        if (m_bWindowInited)
            base.StateExcute();
    }
    public override void StateExit()
    {
        base.StateExit();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.Fighting_Boss_Countdown_exit);
    }
    protected override void Tick()
    {
        // Only counter values of 3 or less raise the countdown event, which carries the battle
        // type.
        if (m_counter<=3)
        {
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.Fighting_Boss_Countdown_Excute, m_btlType, m_counter);
        }
    }
}
public sealed class BSFightResult : BattleStateWaitForTime
{
    private LanveTo.W2C_BATTLE_TAIL m_battleResult;

    public BSFightResult(LanveTo.W2C_BATTLE_TAIL tail)
    {
        m_battleResult = tail;
        // A win holds the result for 2 seconds, and a loss shortens this to 0.5.
        WaitTime = 2.0f;
        RepeatTimes = 1;
    }
    
    public override void StateEnter()
    {
        base.StateEnter();

        string resultstr = null;

        if (1 == m_battleResult.isWin)
        {
            Dictionary<int, XActor> sl = BattleLogic.Instance.SceneMgr.TeamList;
            foreach (var item in sl.Values)
            {
                // Only living team members celebrate, with "victory" looped when the model has it
                // and "idle" otherwise.
                if (item.Hp > 0)
                {
                    if (item.CheckHasAnimation("victory"))
                    {
                        item.SetAction("victory",true);
                    }
                    else
                    {
                        item.SetAction("idle");
                    }
                }
            }
            resultstr = LanguageRead.TextById("battle2001");
            AudioManager.Instance.PlayAudio(10);
            int awardcnt = m_battleResult.awards.Count;
            if(0<awardcnt)
            {
                resultstr += LanguageRead.TextById("battle2013");
                for (int i = 0; i < awardcnt; i++)
                {
                    INFO_RESOURCE res = m_battleResult.awards[i];
                    OBRANOR.Config.R2CfgItem itemcfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)(res.resId));
                    // Awards without an item config are left out. Each listed award is appended as
                    // its name, "x" and the count; for example, a count of 3 gives "namex3".
                    if (null != itemcfg)
                    {
                        resultstr += LanguageRead.TextById(itemcfg.lanNameID) + "x" + res.count;
                    }
                }
            }
        }
        else
        {
            resultstr = LanguageRead.TextById("battle2002");
            AudioManager.Instance.PlayAudio(11);
            WaitTime = 0.5f;
        }

        // The whole result is posted once, ending with a line break.
        BattleMsgMgr.AddSysInfos(resultstr + "\n");   
    }
}
