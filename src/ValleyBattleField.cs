/*
 * Drives the valley battle window: it shows win counts, switches its sub-panels by the current
 * state, counts down to the state's timestamp and lists one pooled ValleyBattleItem per round. All
 * data comes from ValleyLogic's shared ValleyData, which the window only reads, apart from the
 * Team write in the waiting state. Events registered in DoEnable and removed in DoDisable trigger
 * refreshes. UpdateValleyInfo redraws everything, UpdateValleySignUp redraws only on success, and
 * UpdateValleyRound rebuilds the round list. Buttons are dispatched by GameObject name to sign-up,
 * ranking and closing.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using LanveTo;

public class ValleyBattleField : WindowBase
{
    public UILabel WinCount;

    public UILabel BrightCampWinCount;

    public UILabel DarkCampWinCount;

    public UILabel StatusHint;

    public UILabel SignUpHint;

    public UILabel SignUpLabel;

    public UILabel CompletedWinCampLabel;

    public UILabel CompletedHintLabel;

    public UILabel MidIntroduction;

    public GameObject GoScrollView;

    public GameObject GoOther;

    public GameObject GoSignUp;

    public GameObject GoCompleted;

    public UIGrid ScrollGrids;

    public UIScrollView ScrollView;

    public UIButton BtnSignUp;

    public UISprite SpriteSignUp;

    public UISprite ImgTeamMask;

    public Transform ValleyBattleItem;

    /// <summary>
    /// Pooled round rows, grown on demand and never shrunk. Index k shows round k, and rows past
    /// the round count are hidden.
    /// </summary>
    private List<Transform> m_battleItemList = new List<Transform>();

    public override void OnStart()
    {
        this.CompletedHintLabel.text = LanguageRead.TextById("river1017");
    }

    protected override void DoEnable()
    {
        base.DoEnable();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateValleyInfo, new EventManager.Event.EventDelegate(this.UpdateGeneralInfo));
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateValleySignUp, new EventManager.Event.EventDelegate(this.UpdateSignUp));
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateValleyRound, new EventManager.Event.EventDelegate(this.UpdateRoundInfo));
        // The row template is registered with the pool before the refreshes below, which request
        // pooled rows by name.
        Singleton<GameObjectPool>.Instance.RegisterTransform(this.ValleyBattleItem, null);
        this.UpdateGeneralInfo(new object[0]);
        this.UpdateRoundInfo(new object[0]);
    }

    public override void DoDisable()
    {
        base.DoDisable();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateValleyInfo, new EventManager.Event.EventDelegate(this.UpdateGeneralInfo));
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateValleySignUp, new EventManager.Event.EventDelegate(this.UpdateSignUp));
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateValleyRound, new EventManager.Event.EventDelegate(this.UpdateRoundInfo));
        Singleton<GameObjectPool>.Instance.RemoveGameObjectByName("ValleyBattleItem");
    }

    private System.Collections.IEnumerator UpdateWaitingStatus()
    {
        while (true)
        {
            // Time left is recomputed on every tick from the current data, so a changed timestamp
            // is picked up on the next second.
            int leftTime = Singleton<ValleyLogic>.Instance.ValleyData.GeneralInfo.TimeStamp - TimeKit.currentTimestamp();
            // The loop ends only once the time goes negative: with 2 left it shows 2, then 1, then
            // 0. The next tick shows zero and stops.
            if (leftTime < 0)
            {
                this.StatusHint.text = LanguageRead.TextById("river1005", TimeKit.TimeTransformHHMMSS(0, TimeKit.HHMMSSType.HHMMSS));
                break;
            }
            this.StatusHint.text = LanguageRead.TextById("river1005", TimeKit.TimeTransformHHMMSS(leftTime, TimeKit.HHMMSSType.HHMMSS));
            yield return new WaitForSeconds(1f);
        }
        yield break;
    }

    private System.Collections.IEnumerator UpdateCheckingStatus()
    {
        while (true)
        {
            // Same countdown as the waiting one, but written to the sign-up hint. It also stops by
            // itself once the timestamp has passed.
            int leftTime = Singleton<ValleyLogic>.Instance.ValleyData.GeneralInfo.TimeStamp - TimeKit.currentTimestamp();
            if (leftTime < 0)
            {
                this.SignUpHint.text = LanguageRead.TextById("river1006", TimeKit.TimeTransformHHMMSS(0, TimeKit.HHMMSSType.HHMMSS));
                break;
            }
            this.SignUpHint.text = LanguageRead.TextById("river1006", TimeKit.TimeTransformHHMMSS(leftTime, TimeKit.HHMMSSType.HHMMSS));
            yield return new WaitForSeconds(1f);
        }
        yield break;
    }

    private void UpdateGeneralInfo(params object[] param)
    {
        // Stops any running countdown first, so each refresh leaves at most one countdown,
        // restarted only by the waiting or check-in branches.
        base.StopAllCoroutines();
        ValleyGeneralInfo info = Singleton<ValleyLogic>.Instance.ValleyData.GeneralInfo;
        this.WinCount.text = LanguageRead.TextById("river1010", info.WinCount);
        this.BrightCampWinCount.text = LanguageRead.TextById("river1012", info.BrightCampWinCount);
        this.DarkCampWinCount.text = LanguageRead.TextById("river1013", info.DarkCampWinCount);
        // Each listed state sets all four panels; a state not listed leaves the panels and labels
        // as they were.
        switch (info.Status)
        {
            case CommEnum.ENUM_VALLEYSTATE.VALLEYSTATE_WAITINING:
                this.GoSignUp.SetActive(false);
                this.GoOther.SetActive(true);
                this.GoScrollView.SetActive(false);
                this.GoCompleted.SetActive(false);
                // Team is set to 2 while waiting, which hides the team mask in the switch below.
                info.Team = 2;
                this.MidIntroduction.text = LanguageRead.TextById("river1004");
                base.StartCoroutine(this.UpdateWaitingStatus());
                this.UpdateRoundInfo(new object[0]);
                break;
            case CommEnum.ENUM_VALLEYSTATE.VALLEYSTATE_CHECKINING:
                this.GoSignUp.SetActive(true);
                this.GoScrollView.SetActive(false);
                this.GoOther.SetActive(false);
                this.GoCompleted.SetActive(false);
                // Team 2 leaves the sign-up button enabled and in colour. Team 1 or any other
                // value disables and greys it and shows one of two introductions.
                if (info.Team == 2)
                {
                    this.BtnSignUp.enabled = true;
                    U3DUtils.ChangeSpriteGrey(this.SpriteSignUp, false);
                    this.SignUpLabel.text = LanguageRead.TextById("river1007");
                }
                else
                {
                    if (info.Team == 1)
                    {
                        this.MidIntroduction.text = LanguageRead.TextById("river1032");
                    }
                    else
                    {
                        this.MidIntroduction.text = LanguageRead.TextById("river1033");
                    }
                    this.BtnSignUp.enabled = false;
                    U3DUtils.ChangeSpriteGrey(this.SpriteSignUp, true);
                    this.SignUpLabel.text = LanguageRead.TextById("river1008");
                }
                base.StartCoroutine(this.UpdateCheckingStatus());
                this.UpdateRoundInfo(new object[0]);
                break;
            case CommEnum.ENUM_VALLEYSTATE.VALLEYSTATE_FIGHTING:
                this.GoSignUp.SetActive(false);
                this.GoOther.SetActive(true);
                this.GoScrollView.SetActive(true);
                this.GoCompleted.SetActive(false);
                this.MidIntroduction.text = string.Empty;
                // In both the fighting and awarding states team 2 gets the same hint, while other
                // teams get a state-specific one.
                if (info.Team == 2)
                {
                    this.StatusHint.text = LanguageRead.TextById("river1030");
                }
                else
                {
                    this.StatusHint.text = LanguageRead.TextById("river1009");
                }
                break;
            case CommEnum.ENUM_VALLEYSTATE.VALLEYSTATE_AWARDING:
                this.GoSignUp.SetActive(false);
                this.GoOther.SetActive(true);
                this.GoScrollView.SetActive(true);
                this.GoCompleted.SetActive(false);
                this.MidIntroduction.text = string.Empty;
                if (info.Team == 2)
                {
                    this.StatusHint.text = LanguageRead.TextById("river1030");
                }
                else
                {
                    this.StatusHint.text = LanguageRead.TextById("river1031");
                }
                break;
            case CommEnum.ENUM_VALLEYSTATE.VALLEYSTATE_COMPELTED:
                this.GoSignUp.SetActive(false);
                this.GoOther.SetActive(false);
                this.GoScrollView.SetActive(true);
                this.GoCompleted.SetActive(true);
                this.MidIntroduction.text = string.Empty;
                // Any WinTeam other than 1 shows the second result text.
                if (info.WinTeam == 1)
                {
                    this.CompletedWinCampLabel.text = LanguageRead.TextById("river1015");
                }
                else
                {
                    this.CompletedWinCampLabel.text = LanguageRead.TextById("river1016");
                }
                break;
        }
        // Team 0 shows the mask upright, team 1 turns it 180 degrees about z, and team 2 hides it.
        // Other values leave it untouched.
        switch (info.Team)
        {
            case 0:
                this.ImgTeamMask.gameObject.SetActive(true);
                this.ImgTeamMask.transform.localEulerAngles = Vector3.zero;
                break;
            case 1:
                this.ImgTeamMask.gameObject.SetActive(true);
                this.ImgTeamMask.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
                break;
            case 2:
                this.ImgTeamMask.gameObject.SetActive(false);
                break;
        }
    }

    private void UpdateSignUp(params object[] param)
    {
        // param[0] must be a bool; a missing or differently typed argument throws before anything
        // is redrawn.
        bool success = (bool)param[0];
        if (success)
        {
            this.UpdateGeneralInfo(new object[0]);
        }
    }

    private void UpdateRoundInfo(params object[] param)
    {
        ValleyGeneralInfo info = Singleton<ValleyLogic>.Instance.ValleyData.GeneralInfo;
        this.WinCount.text = LanguageRead.TextById("river1010", info.WinCount);
        this.BrightCampWinCount.text = LanguageRead.TextById("river1012", info.BrightCampWinCount);
        this.DarkCampWinCount.text = LanguageRead.TextById("river1013", info.DarkCampWinCount);
        List<ValleyRound> valleyRoundList = Singleton<ValleyLogic>.Instance.ValleyData.RoundInfo;
        // Rows are only ever added. With 3 rows held and 5 rounds, two more come from the pool;
        // with 5 held and 3 rounds, rows 3 and 4 are hidden below.
        for (int j = this.m_battleItemList.Count; j < valleyRoundList.Count; j++)
        {
            Transform obj = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("ValleyBattleItem").transform;
            this.m_battleItemList.Add(obj);
        }
        for (int k = 0; k < valleyRoundList.Count; k++)
        {
            this.m_battleItemList[k].gameObject.SetActive(true);
            ValleyBattleItem item = this.m_battleItemList[k].GetComponent<ValleyBattleItem>();
            item.SetItem(valleyRoundList[k]);
        }
        for (int l = valleyRoundList.Count; l < this.m_battleItemList.Count; l++)
        {
            this.m_battleItemList[l].gameObject.SetActive(false);
        }
        this.ScrollGrids.Reposition();
        // Bounds are recomputed after the grid moves its children, so the check below sees the new
        // content extent.
        this.ScrollView.InvalidateBounds();
        UIPanel panel = this.ScrollView.gameObject.GetComponent<UIPanel>();
        float height = panel.finalClipRegion.w;
        // limitY is the bottom edge of the clip region: its centre y minus half its height.
        float limitY = panel.finalClipRegion.y - height * 0.5f;
        float y = this.ScrollView.bounds.min.y;
        // If content reaches below that edge, the view springs up so the content bottom meets it.
        // A clip centre of 0 and height of 400 give limitY -200; content min y of -350 then gives
        // a move of +150.
        if (limitY > y)
        {
            SpringPanel.Begin(this.ScrollView.gameObject, this.ScrollView.transform.localPosition + new Vector3(0f, limitY - y, 0f), 16f);
        }
    }

    public override void buttonEventBase(GameObject go)
    {
        // Buttons are matched by GameObject name, so a renamed button no longer reaches its case.
        switch (go.name)
        {
            case "BtnSignUp":
                Singleton<ValleyLogic>.Instance.RequestValleySignUp();
                break;
            case "BtnRank":
                Singleton<ValleyLogic>.Instance.RequestValleyRank();
                // The rank is requested before the window opens. ValleyRank shows the current
                // RankInfo on enable and redraws when UpdateValleyRank arrives.
                Singleton<UIManager>.Instance.openWindow<ValleyRank>();
                break;
            case "CloseBtn":
                Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
                Singleton<UIManager>.Instance.openWindow<PVPEntrance>();
                break;
        }
    }
}
