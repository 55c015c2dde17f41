/*
 * Client state for the valley mode: overall status and scores in ValleyGeneralInfo, plus an
 * ordered list of ValleyRound entries. Each entry may hold round info, battle info or both.
 * RecvGeneralInfo rebuilds that state from a full snapshot. AddValleyRoundInfo and
 * AddBattleRoundInfo extend it incrementally, and they pair up by filling the last entry when its
 * round info is still empty. UpdateValleyRound and ShowFuncTips events tell listeners what
 * changed.
 */
using OBRANOR;
using LanveTo;
using System.Collections.Generic;

public class ValleyRound
{
    public INFO_VALLEY_ROUND_INFO ValleyInfo;
    public OneBattleInfo BattleInfo;
}

public class ValleyGeneralInfo
{
    public int TimeStamp;
    public byte Team;
    public byte WinTeam;
    public short WinCount;
    public short BrightCampWinCount;
    public short DarkCampWinCount;

    /// <summary>
    /// A new instance starts in the waiting state, matching the reset branch in RecvGeneralInfo.
    /// </summary>
    public CommEnum.ENUM_VALLEYSTATE Status = CommEnum.ENUM_VALLEYSTATE.VALLEYSTATE_WAITINING;
}

public class ValleyData
{
    public ValleyGeneralInfo GeneralInfo = new ValleyGeneralInfo();
    public List<ValleyRound> RoundInfo = new List<ValleyRound>();
    public W2C_VALLEY_RANK RankInfo;

    public void RecvGeneralInfo(W2C_VALLEY_INFO msg)
    {
        GeneralInfo.Status = (CommEnum.ENUM_VALLEYSTATE)msg.state;
        GeneralInfo.TimeStamp = msg.time;
        GeneralInfo.Team = msg.team;
        GeneralInfo.WinTeam = msg.winTeam;
        GeneralInfo.WinCount = msg.Win;
        GeneralInfo.BrightCampWinCount = msg.ligthWin;
        GeneralInfo.DarkCampWinCount = msg.darkWin;
        // Counters copied from the message are zeroed again in the waiting state, and Team is set
        // to 2 there, which checkFuncTips tests.
        if (GeneralInfo.Status == CommEnum.ENUM_VALLEYSTATE.VALLEYSTATE_WAITINING)
        {
            GeneralInfo.WinCount = 0;
            GeneralInfo.BrightCampWinCount = 0;
            GeneralInfo.DarkCampWinCount = 0;
            GeneralInfo.Team = 2;
            RoundInfo.Clear();
        }
        else if (GeneralInfo.Status == CommEnum.ENUM_VALLEYSTATE.VALLEYSTATE_CHECKINING)
        {
            GeneralInfo.WinCount = 0;
            GeneralInfo.BrightCampWinCount = 0;
            GeneralInfo.DarkCampWinCount = 0;
            RoundInfo.Clear();
        }

        // Only rounds past those already held are appended: with 2 stored and 5 in the message,
        // indices 2 to 4 are added and the stored ones are kept. After a reset the whole message
        // list is added.
        int Index = RoundInfo.Count;
        for (int i = Index; i < msg.roundInfo.Count; i++)
        {
            ValleyRound t = new ValleyRound();
            t.ValleyInfo = msg.roundInfo[i];
            RoundInfo.Add(t);
        }
        EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateValleyRound);

        checkFuncTips();
    }

    public void checkFuncTips()
    {
        // The valley badge is on only while checking in with Team still 2.
        if (GeneralInfo.Status == CommEnum.ENUM_VALLEYSTATE.VALLEYSTATE_CHECKINING && GeneralInfo.Team == 2)
        {
            EventManager.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.Valley, true);
        }
        else
        {
            EventManager.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.Valley, false);
        }
    }

    public void AddValleyRoundInfo(W2C_VALLEY_ROUND_INFO info)
    {
        ValleyRound round;
        int OldCount = RoundInfo.Count;
        // The last entry is reused when its ValleyInfo is null, as after AddBattleRoundInfo, so a
        // battle and its round info share one entry; otherwise a new entry is appended.
        if (OldCount > 0)
        {
            round = RoundInfo[OldCount - 1];
            if (round.ValleyInfo != null)
            {
                round = new ValleyRound();
                RoundInfo.Add(round);
            }
        }
        else
        {
            round = new ValleyRound();
            RoundInfo.Add(round);
        }
        
        round.ValleyInfo = info.roundInfo;
        GeneralInfo.WinCount = info.Win;
        GeneralInfo.BrightCampWinCount = info.ligthWin;
        GeneralInfo.DarkCampWinCount = info.darkWin;
        EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateValleyRound);
    }

    /// <summary>
    /// Always appends a new entry holding only battle info and fires no event, leaving ValleyInfo
    /// null for AddValleyRoundInfo to fill.
    /// </summary>
    public void AddBattleRoundInfo(OneBattleInfo info)
    {
        ValleyRound round = new ValleyRound();
        RoundInfo.Add(round);
        round.BattleInfo = info;
    }
}
