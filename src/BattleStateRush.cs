/*
 * Drives the rush phase. On entry, scene speed is set to 600, battle speed to 2 and the rush
 * objects are shown, and each timer tick spawns a wave of random enemies. Each wave is a
 * concurrent container of move states that slide every enemy from 400 units right of its standard
 * position to x -50; when a move exits, its enemy dies flying. All waves live in one container
 * that BattleStateRush executes every frame and exits at the end, after restoring the scene,
 * opening the report window and changing map.
 */
using UnityEngine;
using System.Linq;

public class BattleStateRush : BattleStateWaitForTime
{
    private BattleStateConcurrentContainer m_currentState;
    private SceneMgr m_sceneMgr;
    public BattleStateRush()
    {
        m_currentState = new BattleStateConcurrentContainer();
        m_sceneMgr = BattleLogic.Instance.SceneMgr;
        WaitTime = 0.8f;
        // The state runs ten intervals of 0.8 scaled seconds, with a wave spawned at the start of
        // each. At BattleSpeed 2 that is about 0.4 real seconds per interval.
        RepeatTimes = 10;
    }

    public override void StateEnter()
    {

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.Rush_Enable, false);

        m_sceneMgr.SceneSpeed = 600f;
        m_sceneMgr.SceneAnimation.enabled = true;
        m_sceneMgr.Rush_1.SetActive(true);
        m_sceneMgr.Rush_3.SetActive(true);

        BattleLogic.BattleSpeed = 2f;

        m_sceneMgr.CreateTeamInfo();

        // Called last; it resets the timer and arms the first Tick, which runs on the next
        // execute.
        base.StateEnter();
    }

    public override void StateExit()
    {
        base.StateExit();

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.Rush_Enable, true);
        m_sceneMgr.SceneSpeed = 150f;
        BattleLogic.BattleSpeed = 1f;
        m_sceneMgr.Rush_1.SetActive(false);
        m_sceneMgr.Rush_3.SetActive(false);
        

        Singleton<UIManager>.Instance.openDialogWindow<ReportWindow>();
        // 切换城镇
        BattleLogic.Instance.DoChangeMap();

        // Exits every wave still running, so those enemies also snap to their end point and fly
        // off.
        m_currentState.StateExit();
    }

    protected override void Tick()
    {
        // The wave is entered before it is added, because the container's StateExcute never calls
        // StateEnter on children.
        BSRushRandomEnermy randomEnermy = new BSRushRandomEnermy(m_sceneMgr);

        randomEnermy.StateEnter();

        m_currentState.StateList.Add(randomEnermy);
    }

    public override void StateExcute()
    {
        // Waves run before the base timer, so a wave spawned by this frame's Tick starts moving on
        // the next frame.
        m_currentState.StateExcute();

        base.StateExcute();
    }

    public override BattleStateStatus StateStatus
    {
        get
        {
            return BattleStateStatus.Rush;
        }
    }
}

public class BSRushRandomEnermy : BattleStateConcurrentContainer
{

    private SceneMgr m_sceneMgr;
    public BSRushRandomEnermy(SceneMgr mgr)
    {
        m_sceneMgr = mgr;
    }

    /// <summary>
    /// Static spawn offset shared by all waves: enemies start 400 units to the right of their
    /// standard position.
    /// </summary>
    private static Vector3 m_from = new Vector3(400f, 0f, 0f);

    public override void StateEnter()
    {

        m_sceneMgr.CreateRandomEnermys();

        foreach (var item in m_sceneMgr.EnermyList.Values)
        {
            // Speed is read from SceneSpeed when the wave is created; e.g. standard x 100 gives a
            // 550-unit path, which takes 550/600 ≈ 0.92 scaled seconds.
            var moveState = new BSRushEnermyMove(item, item.StandardPosition + m_from,
                new Vector3(-50f,item.StandardPosition.y, item.StandardPosition.z),m_sceneMgr.SceneSpeed);
            moveState.StateEnter();
            StateList.Add(moveState);
        }

        // The move states keep their own actor references, so clearing the list does not stop this
        // wave.
        m_sceneMgr.EnermyList.Clear();
    }

    public override void StateExit()
    {
        base.StateExit();
    }
}

public class BSRushEnermyMove : BattleStateMove
{
    public BSRushEnermyMove(XActor actor, Vector3 from, Vector3 to, float speed)
        : base(actor, from, to, speed)
    {
        m_actor = actor;
        m_from = from;
        m_to = to;
        m_moveTime = Vector3.Distance(from, to) / speed;
    }
    public override void StateExit()
    {
        // DieWithFlying runs before the base exit snaps the actor to its end position.
        m_actor.DieWithFlying();
        base.StateExit();
    }
}

/// <summary>
/// Moves one actor in a straight line over distance/speed in battle-scaled time. Speed must be
/// positive, and a zero distance completes at once.
/// </summary>
public class BattleStateMove : IBattleState
{
    protected XActor m_actor;
    protected Vector3 m_from;
    protected Vector3 m_to;
    protected float m_timer;
    protected float m_moveTime;

    public BattleStateMove(XActor actor, Vector3 from, Vector3 to, float speed)
    {
        m_actor = actor;
        m_from = from;
        m_to = to;
        m_moveTime = Vector3.Distance(from, to) / speed;
    }

    public virtual void StateEnter()
    {
        // Placing the actor at the start and refreshing its Hp/Mp bar and shadow keeps them in
        // step before the first frame.
        m_actor.ActorTransform.localPosition = m_from;
        if(m_actor.HpMpBar != null)
        {
            m_actor.HpMpBar.Update();
        }
        if(m_actor.Shadow != null)
        {
            m_actor.Shadow.Update();
        }
        m_timer = 0;
    }

    public virtual void StateExit()
    {
        m_actor.ActorTransform.localPosition = m_to;
    }

    public virtual void StateExcute()
    {
        m_timer += Time.deltaTime * BattleLogic.BattleSpeed;

        // Interpolation stops short of the end, and the exact target is set only in StateExit;
        // e.g. timer 0.25 of 1 places the actor a quarter of the way.
        if (m_timer < m_moveTime)
        {
            m_actor.ActorTransform.localPosition = Vector3.Lerp(m_from, m_to, m_timer / m_moveTime);
        }
    }

    public virtual bool bComplete
    {
        get
        {
            return m_timer >= m_moveTime;
        }
    }

    public virtual BattleStateStatus StateStatus
    {
        get
        {
            return BattleStateStatus.None;
        }
    }
}
