/*
 * Loads and saves tutorial progress through the server. SendGetGuideProgrress asks for the saved
 * group and step. RecvGuideProgress copies them into GuideManager, initialises it, and then either
 * starts guidance from the beginning or resumes. SendUpdateeGuideProgrress stores a new position.
 */
using LanveTo;
using UnityEngine;

public class GuideLogic : Singleton<GuideLogic>
{
    public GuideLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4091, RecvGuideProgress);
    }

    public void SendGetGuideProgrress()
    {
        C2W_GUIDE_REQ_PROGRESS msg = new C2W_GUIDE_REQ_PROGRESS();
        Network.Instance.GetMsgSender().Send(msg);

        Debug.Log("----------------   SendGetGuideProgrress  ---------------");
    }

    public void RecvGuideProgress(ByteArray bytes)
    {
        var msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUIDE_RET_PROGRESS>(bytes);

        Debug.Log("--------------------  RecvGuideProgress    ------------------");
        Singleton<GuideManager>.Instance.nSavedGroupID = msg.guideId;
        Singleton<GuideManager>.Instance.nSavedStepID = msg.stepId;

        Debug.Log("--------------------  groupID: " + msg.guideId + "   ------------------");
        Debug.Log("--------------------  stepID: " + msg.stepId + "   ------------------");

        // Init runs after the saved ids are set, so it can see them.
        Singleton<GuideManager>.Instance.Init();     
        // A reply of -1 for both ids is handled as a fresh start: a level-up check at level 1 runs
        // and guidance begins on the main window.
        if (msg.guideId == -1 && msg.stepId == -1)
        {
            Singleton<GuideManager>.Instance.CheckGuideToShow(GuideManager.TriggerType.LeveUp, 1);
            Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.MainWindow);
        }
        else
        {
            // AddBreakGuide runs only while _isBreakConnect is false; when it is true the flag is
            // reset instead, so that skip happens once.
            if(!Singleton<GuideManager>.Instance._isBreakConnect)
                Singleton<GuideManager>.Instance.AddBreakGuide();
            else
            {
                Singleton<GuideManager>.Instance._isBreakConnect = false;
            }
        }
    }

    public void SendUpdateeGuideProgrress(short groupId, short stepId)
    {
        C2W_GUIDE_UPDATE_PROGRESS msg = new C2W_GUIDE_UPDATE_PROGRESS();
        msg.guideId = groupId;
        msg.stepId = stepId;
        Network.Instance.GetMsgSender().Send(msg);

        Debug.Log("----------------   C2W_GUIDE_UPDATE_PROGRESS  ---------------");
    }
}
