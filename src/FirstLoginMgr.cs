/*
 * Runs the chain of dialogs shown after login, one at a time, in the order of m_LoginPopWindows.
 * CheckShowLoginWindow looks at the entry at curWindowIndex and either opens its dialog and stops
 * there, or calls CheckNext, which advances the index and calls CheckShowLoginWindow again.
 * GameManager.m_bCanBeginGuide is the shared switch: it is false while the chain runs and true
 * once the chain ends or is skipped. A level 1 player with 0 experience skips the chain.
 */
using System.Collections.Generic;
using LanveTo;

public class FirstLoginMgr : Singleton<FirstLoginMgr>
{
    public bool Logined = false;
    /// <summary>
    /// Position in m_LoginPopWindows of the entry being handled; it stays put while a dialog is
    /// open, until CheckNext is called.
    /// </summary>
    int curWindowIndex = 0;
    /// <summary>
    /// Entries are matched as strings in CheckShowLoginWindow; an entry with no matching branch
    /// opens nothing and does not advance.
    /// </summary>
    public List<string> m_LoginPopWindows;

    public FirstLoginMgr()
    {
        List<string> windows = new List<string>();
        windows.Add("CheckInWindow");
        windows.Add("TimeSalesWindow");
        windows.Add("ReportWindow");
        windows.Add("ActivityWindow");
        windows.Add("BindAccountBox");
        windows.Add("AnnouncementWindow");
        m_LoginPopWindows = windows;
    }

    public void CheckShowLoginWindow()
    {


        if (GameData.Instance.playerData.iLv == 1 && GameData.Instance.playerData.iExpr == 0)
        {
            GameManager.Instance.m_bCanBeginGuide = true;
            return;
        }
        if (!Logined && curWindowIndex < m_LoginPopWindows.Count)
        {
            GameManager.Instance.m_bCanBeginGuide = false;
            string windowName = m_LoginPopWindows[curWindowIndex];
            // Opens the check-in dialog when either counter is 0; with no checkInfo, or with both
            // counters nonzero, the entry is skipped.
            if (windowName == "CheckInWindow")
            {
                if (Singleton<CheckInLogic>.Instance.checkInfo != null)
                    if (Singleton<CheckInLogic>.Instance.checkInfo.iHadCheckInDay == 0 || Singleton<CheckInLogic>.Instance.checkInfo.iHadCheckInMonth == 0)
                        UIManager.Instance.openDialogWindow<CheckInWindow>(wnd => { wnd.ShowUI(CheckInWindow.uiType.nil); });
                    else
                        CheckNext();
                else
                    CheckNext();
            }
            else if (windowName == "TimeSalesWindow")
            {
                if (GameData.Instance.rechageData.mNeedToPopup)
                {
                    UIManager.Instance.openDialogWindow<TimeSalesWindow>();
                }
                else
                {
                    CheckNext();
                }
            }
         
            else if(windowName == "ReportWindow")
            {
                if (GameData.Instance.windowData.ReportData != null)
                {
                    W2C_IDLE_OFFLINE reportData  = GameData.Instance.windowData.ReportData;
                    // For itype 2 or 3 the battle state changes instead of a dialog opening, and
                    // CheckNext is not called here.
                    if (reportData.itype == 2 || reportData.itype == 3)
                    {
                        //退出战斗
                        BattleLogic.Instance.ChangeBattleState<BattleStateRush>();
                    }
                    else
                    {
                        UIManager.Instance.openDialogWindow<ReportWindow>();                        
                    }
                }
                else
                {
                    CheckNext();
                }   
            }
            else if (windowName == "ActivityWindow")
            {
                Singleton<ActivityLogic>.Instance.SendActivity();
                UIManager.Instance.openDialogWindow<ActivityWindow>();
            }
            else if (windowName == "BindAccountBox")
            {
                if (!GameData.Instance.loginData.IsAccountBinded)
                {
                    string acc = Singleton<SettingManager>.Instance.GetString("BindAccount");
                    int time = Singleton<SettingManager>.Instance.GetInt("BindConfirm");
                    // For the stored account the prompt repeats at most once per 86400 seconds: a
                    // stored BindConfirm of 1000 shows it again only once server time exceeds
                    // 87400. A different account is prompted at once and becomes the stored one.
                    if (acc == GameData.Instance.loginData.AccName)
                    {
                        int second = 1 * 24 * 60 * 60;
                        if (time + second < TimeManager.Instance.GetServerTime_UTC())
                        {
                            UIManager.Instance.openDialogWindow<BindAccountBox>();
                            Singleton<SettingManager>.Instance.SetInt("BindConfirm", TimeManager.Instance.GetServerTime_UTC());
                        }
                        else
                        {
                            CheckNext();
                        }
                    }
                    else
                    {
                        UIManager.Instance.openDialogWindow<BindAccountBox>();
                        Singleton<SettingManager>.Instance.SetInt("BindConfirm", TimeManager.Instance.GetServerTime_UTC());
                        Singleton<SettingManager>.Instance.SetString("BindAccount", GameData.Instance.loginData.AccName);
                    }
                }
                else
                {
                    CheckNext();
                }
            }
            else if (windowName == "AnnouncementWindow")
            {                
                UIManager.Instance.openDialogWindow< AnnouncementWindow>((AnnouncementWindow wnd)=>
                {
                    wnd.ShowUI();
                });
            }

        }
    }

    public void CheckNext()
    {
        if (GameManager.Instance == null)
            return;

        // True means the chain is not running (finished, skipped, or not yet started by
        // LoadingWindow), so the call is ignored.
        if (GameManager.Instance.m_bCanBeginGuide)
            return;

        if (curWindowIndex == m_LoginPopWindows.Count)
            return;

        // On the last entry the chain ends and the guide starts. The increment below then leaves
        // curWindowIndex at 1, and the following CheckShowLoginWindow call opens nothing.
        if (curWindowIndex == m_LoginPopWindows.Count - 1)
        {
            curWindowIndex = 0;
            Logined = true;
            GameManager.Instance.m_bCanBeginGuide = true;
            Singleton<GuideManager>.Instance.BeginGuide();
        }

        curWindowIndex++;

        CheckShowLoginWindow();
    }
}
