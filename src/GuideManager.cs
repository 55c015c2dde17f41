using System.Collections.Generic;
using OBRANOR.Config;

/// <summary>
/// The new-player guide. A guide is a group of R2CfgGuideSteps rows (GroupID, steps in GuideID
/// order) started by a trigger (level, map progress, leaving a window). Each step waits for its
/// window (WindowID) and shows GuideWindow over the button to tap (ForceBtn). The server keeps the
/// last finished group and step (GuideLogic).
/// </summary>
public class GuideManager : Singleton<GuideManager>
{
    public enum TriggerType
    {
        LeveUp = 1,
        MapProgress = 2,
        ExitWindow = 3,
    }

    public int nSavedGroupID = -1;
    public int nSavedStepID = -1;
    public bool _isBreakConnect;

    List<R2CfgGuideSteps> m_steps = new List<R2CfgGuideSteps>();
    int m_stepIndex;

    static List<R2CfgGuideSteps> GroupSteps(int groupId)
    {
        List<R2CfgGuideSteps> steps = R2ConfigBase<int, R2CfgGuideSteps>.dataList.FindAll(s => s.GroupID == groupId);
        steps.Sort((a, b) => a.GuideID.CompareTo(b.GuideID));
        return steps;
    }

    /// <summary>Whether a guide starts on reaching this level, for the player's regeneration level (EffectRegenLv).</summary>
    public static bool HasLevelTriggerGuide(int level, int regenerateLv)
    {
        return R2ConfigBase<int, R2CfgGuideSteps>.dataList.Exists(s => s.TriggerType == (int)TriggerType.LeveUp
            && s.Trigger_Conditon == level && s.EffectRegenLv == regenerateLv);
    }

    public void Init()
    {
        m_steps.Clear();
        m_stepIndex = 0;
    }

    public void GetGuideProgress()
    {
        Singleton<GuideLogic>.Instance.SendGetGuideProgrress();
    }

    public R2CfgGuideSteps GetCurentStepInfo()
    {
        return m_stepIndex < m_steps.Count ? m_steps[m_stepIndex] : null;
    }

    /// <summary>Starts the first unfinished group whose trigger matches, unless a guide is running.</summary>
    public void CheckGuideToShow(TriggerType type, int condition)
    {
        if (GetCurentStepInfo() != null)
            return;
        R2CfgGuideSteps first = null;
        foreach (R2CfgGuideSteps s in R2ConfigBase<int, R2CfgGuideSteps>.dataList)
        {
            if (s.TriggerType == (int)type && s.Trigger_Conditon == condition && s.GroupID > nSavedGroupID
                && (first == null || s.GroupID < first.GroupID))
                first = s;
        }
        if (first == null)
            return;
        m_steps = GroupSteps(first.GroupID);
        m_stepIndex = 0;
    }

    /// <summary>Shows the current step when it belongs to this window, unless the login pop-ups are still showing
    /// (GameManager.m_bCanBeginGuide; FirstLoginMgr begins the guide once they are over).</summary>
    public void BeginGuide(UIManager.WindowID windowId)
    {
        if (GameManager.Instance != null && !GameManager.Instance.m_bCanBeginGuide)
            return;
        R2CfgGuideSteps step = GetCurentStepInfo();
        if (step != null && step.WindowID == (int)windowId)
            ShowStep(step);
    }

    /// <summary>Shows the current step on whatever window is open.</summary>
    public void BeginGuide()
    {
        R2CfgGuideSteps step = GetCurentStepInfo();
        if (step != null)
            ShowStep(step);
    }

    void ShowStep(R2CfgGuideSteps step)
    {
        GuideWindow win = Singleton<UIManager>.Instance.getWindow<GuideWindow>();
        if (win != null)
            win.ShowStep(step);
        else
            Singleton<UIManager>.Instance.openDialogWindow<GuideWindow>(w => w.ShowStep(step));
    }

    /// <summary>The current step is done: saved on the server, then the next one of the same window shows.</summary>
    public void NextStep()
    {
        R2CfgGuideSteps done = GetCurentStepInfo();
        if (done == null)
            return;
        nSavedGroupID = done.GroupID;
        nSavedStepID = done.GuideID;
        Singleton<GuideLogic>.Instance.SendUpdateeGuideProgrress((short)done.GroupID, (short)done.GuideID);
        m_stepIndex++;
        R2CfgGuideSteps next = GetCurentStepInfo();
        if (next != null && next.WindowID == done.WindowID)
        {
            ShowStep(next);
            return;
        }
        if (next == null)
            Init();
        ShowGuideGameOver();
    }

    /// <summary>After a new login: the saved group goes on from its break step (BreakID) or the step after the saved one.</summary>
    public void AddBreakGuide()
    {
        List<R2CfgGuideSteps> steps = GroupSteps(nSavedGroupID);
        int saved = steps.FindIndex(s => s.GuideID == nSavedStepID);
        if (saved < 0)
            return;
        int resume = saved + 1;
        if (steps[saved].BreakID != 0)
        {
            int brk = steps.FindIndex(s => s.GuideID == steps[saved].BreakID);
            if (brk >= 0)
                resume = brk;
        }
        if (resume >= steps.Count)
            return;
        m_steps = steps;
        m_stepIndex = resume;
        BeginGuide(UIManager.WindowID.MainWindow);
    }

    /// <summary>Drops the running guide; it starts again from its trigger or the next login.</summary>
    public void ClearCurStoryGuide()
    {
        Init();
    }

    /// <summary>Takes the guide window off the screen.</summary>
    public void ShowGuideGameOver()
    {
        GuideWindow win = Singleton<UIManager>.Instance.getWindow<GuideWindow>();
        if (win != null)
            win.EndGuideWindow();
    }

    public void ClearData()
    {
        Init();
        nSavedGroupID = -1;
        nSavedStepID = -1;
        _isBreakConnect = false;
    }
}
