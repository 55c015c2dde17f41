/*
 * Shows the remaining rob attempts and the countdown until they refresh. In Awake it subscribes to
 * the timer tick and timer-complete events, and it unsubscribes in OnDestroy. Base info is
 * requested once if it has not been requested yet, and again each time the timer completes. The
 * labels change only on timer ticks; the add button just sends a buy request.
 */
using System;
using OBRANOR;
using UnityEngine;

public class SuitGrabTimes : MonoBehaviour {

    public UILabel RobTimesLabel;
    public UIButton AddTimesBtn;
    public UILabel RefershTime;
    private float CacheTime;
    void Awake()
    {
        EventDelegate.Add(AddTimesBtn.onClick, OnAddClick);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.SuitRobTimerComplete, OnTimerComplete);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.updateSuitRobTimer, OnTimer);
        if (!Singleton<GameData>.Instance.suitData.BaseInfoHasBeReq)
        {
            Singleton<SuitGrabLogic>.Instance.ReqSuitGrabBaseInfo();
        }
    }

    void OnAddClick()
    {
        Singleton<SuitGrabLogic>.Instance.ReqBuyGrabTimes();
    }

    void OnTimer(params object[] par)
    {
        if (par.Length > 0)
        {
            // par[0] must be a boxed float of seconds left; another type makes this cast throw.
            float cachetime = (float) par[0];
            RobTimesLabel.text = LanguageRead.TextById("suitpvp1005",
                Singleton<GameData>.Instance.suitData.robTimes) ;
            // Countdown formatted as a time span and padded with a space on each side.
            RefershTime.text = LanguageRead.TextById("suitpvp1006", " " + Singleton<TimeManager>.Instance.FormatTimeSpan(TimeSpan.FromSeconds(cachetime), false) + " ");

        }


    }

    void OnTimerComplete(params object[] par)
    {
        Singleton<SuitGrabLogic>.Instance.ReqSuitGrabBaseInfo();
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.SuitRobTimerComplete, OnTimerComplete);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.updateSuitRobTimer,OnTimer);
    }

}
