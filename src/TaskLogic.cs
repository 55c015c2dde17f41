/*
 * Task flow for daily, liveness, growth, newbie-guide and king tasks: each Send or Req method
 * posts one request, and each Recv handler decodes the matching reply. Most handlers write into
 * GameData's taskData, then run CheckReward, then refresh TaskWindow or GuideTaskWindow if one is
 * open. Newbie-guide replies may also open NewGuideTaskWindow and set a public flag. King-task
 * replies go to TaskData.Data and are announced through EventManager events instead of a window
 * lookup.
 */
using UnityEngine;
using LanveTo;
using OBRANOR;
using OBRANOR.Config;

public class TaskLogic : Singleton<TaskLogic> {

    /// <summary>
    /// Set to true whenever a guide list or update arrives with tasks in it; nothing in this class
    /// sets it back to false.
    /// </summary>
    public bool bNewGuideTaskNeedOpen = false;

    public TaskLogic()
    {
        //注册消息接收函数
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_W2C_DailyTask, RecvDailyTask);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_W2C_LivenessTaskReward, RecvLivenessTaskReward);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_W2C_GrowthTask, RecvGrowthTask);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_W2C_GrowthTaskReward, RecvGrowthTaskReward);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_W2C_NEWBIE_TASK, RecvNewGuideTaskList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_W2C_NEWBIE_TASK_UPDATE, RecvNewGuideTaskUpdate);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((ushort)eMsgOperateCode.pk_W2C_KING_TASK, RecvKingTask);

    }

    public void Init()
    {

    }

    public void SendDailyTaskInfo()
    {
        C2W_DAILY_TASK sendData = new C2W_DAILY_TASK();
        Network.Instance.GetMsgSender().Send(sendData);
        Debug.Log("----------------   send SendDailyTaskInfo  ---------------");
    }

    public void RecvDailyTask(ByteArray bytes)
    {
        W2C_DAILY_TASK recvData = Network.Instance.GetMsgReciever().RecvMsg<W2C_DAILY_TASK>(bytes);
        Debug.Log("--------------------  RecvDailyTask  ------------------");

        // Daily tasks, liveness tasks and the liveness value are all stored before CheckReward
        // runs, so the reward check sees the complete reply.
        Singleton<GameData>.Instance.taskData.InitDailyData(recvData.taskDaily);

        //活跃度信息
        Singleton<GameData>.Instance.taskData.InitLiveness(recvData.taskLiveness);
        Singleton<GameData>.Instance.taskData.SetLivenessValue(recvData.liveness);

        Singleton<GameData>.Instance.taskData.CheckReward();
        // getWindow yields null when the window is not open, and then only the data is updated.
        TaskWindow w = Singleton<UIManager>.Instance.getWindow<TaskWindow>();
        if (w != null)
        {
            w.UpdateTask();
        }
    }

    public void SendGrowthTaskInfo()
    {
        C2W_GROWTH_TASK sendData = new C2W_GROWTH_TASK();
        Network.Instance.GetMsgSender().Send(sendData);
        Debug.Log("----------------   send SendGrowthTaskInfo  ---------------");
    }

    public void RecvGrowthTask(ByteArray bytes)
    {
        W2C_GROWTH_TASK recvData = Network.Instance.GetMsgReciever().RecvMsg<W2C_GROWTH_TASK>(bytes);

        Debug.Log("--------------------  RecvDailyTask  ------------------");
        // Growth data replaces what was stored before the reward check runs.
        Singleton<GameData>.Instance.taskData.InitGrowthTaskInfo(recvData.taskGrowth);
        Singleton<GameData>.Instance.taskData.CheckReward();
        TaskWindow w = Singleton<UIManager>.Instance.getWindow<TaskWindow>();
        if (w != null)
        {
            w.UpdateTask();
        }
    }

    public void SendGetLivenessTaskReward(short taskID) {
        C2W_LIVENESS_TASK_REWARD sendData = new C2W_LIVENESS_TASK_REWARD();
        sendData.taskId = taskID;
        Network.Instance.GetMsgSender().Send(sendData);
        Debug.Log("----------------   send SendGetLivenessTaskReward  ---------------");
    }

    public void RecvLivenessTaskReward(ByteArray bytes)
    {
        W2C_LIVENESS_TASK_REWARD recvData = Network.Instance.GetMsgReciever().RecvMsg<W2C_LIVENESS_TASK_REWARD>(bytes);
        Debug.Log("--------------------  RecvLivenessTaskReward  ------------------");
        // Only the liveness tasks are refreshed here; the liveness value set by RecvDailyTask is
        // left as it was.
        Singleton<GameData>.Instance.taskData.InitLiveness(recvData.taskLiveness);
        Singleton<GameData>.Instance.taskData.CheckReward();

        TaskWindow w = Singleton<UIManager>.Instance.getWindow<TaskWindow>();
        if (w != null)
        {
            w.UpdateTask();
        }
    }

    public void SendGetGrowthTaskReward(short taskID)
    {
       
        C2W_GROWTH_TASK_REWARD sendData = new C2W_GROWTH_TASK_REWARD();
        sendData.taskId = taskID;
        Network.Instance.GetMsgSender().Send(sendData);
        // CheckReward runs on local data right after sending, before any reply;
        // RecvGrowthTaskReward runs it again once the server's growth list arrives.
        Singleton<GameData>.Instance.taskData.CheckReward();
        Debug.Log("----------------   send SendGetGrowthTaskReward  ---------------");
    }

    public void RecvGrowthTaskReward(ByteArray bytes)
    {
        W2C_GROWTH_TASK_REWARD recvData = Network.Instance.GetMsgReciever().RecvMsg<W2C_GROWTH_TASK_REWARD>(bytes);
        Debug.Log("--------------------  RecvGrowthTaskReward  ------------------");
        Singleton<GameData>.Instance.taskData.InitGrowthTaskInfo(recvData.taskGrowth);
        Singleton<GameData>.Instance.taskData.CheckReward();
        TaskWindow w = Singleton<UIManager>.Instance.getWindow<TaskWindow>();
        if (w != null)
        {
            w.UpdateTask();
        }
    }

    //----------------------新手任务---------------------
    public void SendGuideTask()
    {
        C2W_NEWBIE_TASK req = new C2W_NEWBIE_TASK();
        Network.Instance.GetMsgSender().Send(req);
    }

    //发送请求任务奖励
    public void SendGuideTaskReward(short taskId)
    {
        C2W_NEWBIE_AWARD req = new C2W_NEWBIE_AWARD();
        req.taskId = taskId;
        Network.Instance.GetMsgSender().Send(req);
        Debug.Log("----------------   send C2W_NEWBIE_AWARD  ---------------");
    }

    public void SendGuideTaskOpen(short stepId, short taskId)
    {
        C2W_NEWBIE_TASK_OPEN req = new C2W_NEWBIE_TASK_OPEN();
        req.stepId = stepId;
        req.taskId = taskId;
        Network.Instance.GetMsgSender().Send(req);
        Debug.Log("----------------   send SendGuideTaskOpen  ---------------");
    }

    //接受服务器任务列表
    public void RecvNewGuideTaskList(ByteArray bytes)
    {
        W2C_NEWBIE_TASK recvData = Network.Instance.GetMsgReciever().RecvMsg<W2C_NEWBIE_TASK>(bytes);
        Debug.Log("--------------------  RecvNewGuideTaskList  ------------------");
        // The old count must be read before SetGuideTaskList replaces the list. For example, 3
        // stored and 4 received sets bHasNew, so the window plays its animation.
        int OldCount = Singleton<GameData>.Instance.taskData.guideTaskLis.Count;
        bool bHasNew = false;
        if (OldCount < recvData.taskNewbie.Count)
        {
            bHasNew = true;
        }
        Singleton<GameData>.Instance.taskData.SetGuideTaskList(recvData.taskNewbie);
        // An empty list leaves the flag and window alone. The window opens only while
        // MainTownWindow exists; otherwise only the flag records that it is needed.
        if (recvData.taskNewbie.Count > 0)
        {
            bNewGuideTaskNeedOpen = true;
            MainTownWindow mw = Singleton<UIManager>.Instance.getWindow<MainTownWindow>();
            if(mw != null)
            {
                Singleton<UIManager>.Instance.openDialogWindow<NewGuideTaskWindow>(c =>
                {
                    if(bHasNew)
                    {
                        c.ShowAnimation();
                    }
                });
            }
        }
    }

    //开始、奖励刷新
    public void RecvNewGuideTaskUpdate(ByteArray bytes)
    {
        W2C_NEWBIE_TASK_UPDATE recvData = Network.Instance.GetMsgReciever().RecvMsg<W2C_NEWBIE_TASK_UPDATE>(bytes);
        Debug.Log("--------------------  W2C_NEWBIE_TASK_UPDATE  ------------------");
        // Progress is stored first, so the open GuideTaskWindow redraws with the new count.
        Singleton<GameData>.Instance.taskData.UpdateGuideTask(recvData.taskId, recvData.doCount);
        GuideTaskWindow w = Singleton<UIManager>.Instance.getWindow<GuideTaskWindow>();
        if (w != null)
        {
            w.UpdateTask();
        }

        // A doCount of zero refreshes data only; a positive count sets the flag and, with the main
        // town open, shows NewGuideTaskWindow without the animation.
        if (recvData.doCount > 0)
        {
            bNewGuideTaskNeedOpen = true;
            MainTownWindow mw = Singleton<UIManager>.Instance.getWindow<MainTownWindow>();
            if(mw != null)
            {
                Singleton<UIManager>.Instance.openDialogWindow<NewGuideTaskWindow>();
            }
        }
    }
    


    //----------------------王者任务 Start--------------------------//
    /// <summary>
    /// 请求王者任务，0：登录进来请求，1：玩家手动刷新
    /// </summary>
    public static void ReqKingTask(byte refresh = 0)
    {
        var msg = new C2W_KING_TASK();
        msg.refresh = refresh;
        Network.Instance.GetMsgSender().Send(msg);
        // With refresh 1 the red kingsorder1019 tip shows right after sending, before any reply;
        // refresh 0 sends silently.
        if(refresh == 1)
            TipsManager.Instance.ShowTips(LanguageRead.TextById("kingsorder1019"), R2Color.cRed);
    }

    /// <summary>
    /// 请求王者任务奖励
    /// </summary>
    public static void ReqKingTaskReward(short taskId)
    {
        C2W_KING_TASK_REWARD req = new C2W_KING_TASK_REWARD();
        req.taskId = taskId;
        Network.Instance.GetMsgSender().Send(req);
    }

    void RecvKingTask(ByteArray bytes)
    {
        W2C_KING_TASK msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_KING_TASK>(bytes);
        // King-task state goes to the static TaskData.Data rather than the taskData instance used
        // by the other handlers.
        TaskData.Data.kingTaskInfo = msg;
        // The badge shows when any task has state 1 or every task has state 2. For example, {2,2}
        // and {1,0} show it and {0,2} does not; an empty list also shows it, because Exists finds
        // no state other than 2.
        if (msg.task.Exists(e=>e.state == 1) || !msg.task.Exists(e=>e.state != 2))
        {
            EventManager.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.KingTask, true);
        }
        else
        {
            EventManager.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.KingTask, false);
        }
        // KingTaskUpdate fires after every reply, whatever the badge decision.
        EventManager.Instance.TriggerEvent(EventManager.EventType.KingTaskUpdate);
    }
    //----------------------王者任务 End--------------------------//
}
