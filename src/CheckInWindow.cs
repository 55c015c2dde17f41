/*
 * Drives the check-in window, which has a top container of daily rewards in fixed iconBgs slots
 * and a bottom container with a scrolling grid of monthly rewards, all read from
 * CheckInLogic.checkInfo. ShowUI picks which container to open, and the GetBtn and Confirm buttons
 * send the daily or monthly check-in request. The UpdateCheckIn event then refreshes whichever
 * container is active, in update mode. After a daily check-in the top view refreshes and switches
 * to the monthly view 0.5 seconds later; after a monthly check-in the bottom view refreshes and
 * the window closes 0.5 seconds later.
 */
using Assets.Scripts.R2Core;
using OBRANOR;
using OBRANOR.Config;
using LanveTo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CheckInWindow : WindowBase
{
    /// <summary>
    /// This class only tests nil, init, update and activity. nil, the default for ShowUI, makes
    /// closing call FirstLoginMgr.CheckNext; activity lets the monthly view open when both
    /// check-ins are done; update makes a refresh schedule the delayed next step.
    /// </summary>
    public enum uiType: int
    {
        nil = 0,
        top = 1,
        bottom = 2,
        init = 3,
        update = 4,
        activity = 5,
    }

    public GameObject infoTipPanel;

    public GameObject topContain;
    public GameObject bottomContain;
    public GameObject[] iconBgs;
    public UILabel dateLabel;
    public GameObject bottomScrollView;
    public UIGrid srollviewGrid;
    public GameObject itemPrefab;

    public GameObject tipsPanel;
    public GameObject tipsGo;

    /// <summary>
    /// Mode passed to the last ShowUI call; it is read on close to decide whether to call
    /// FirstLoginMgr.CheckNext.
    /// </summary>
    private uiType m_type;

    void Awake()
    {
        // All daily slots share one click handler, which works out the day from the slot's name.
        for (int i = 0; i < iconBgs.Length; i++)
        {
            UIEventListener.Get(iconBgs[i]).onClick = IconBgClickCallback;
        }
        // Both containers stay hidden until ShowUI or an update picks one, so if ShowUI matches no
        // branch nothing is visible.
        topContain.SetActive(false);
        bottomContain.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        
    }

    void OnEnable()
    {
        // Registration is paired with OnDisable, so a hidden window receives no check-in updates;
        // doDestroy unregisters as well.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateCheckIn, UpdateCheckInUIHandel);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateCheckIn, UpdateCheckInUIHandel);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateCheckIn, UpdateCheckInUIHandel);
    }

    private void UpdateCheckInUIHandel(params object[] par)
    {
        // The top container is checked first, and if neither container is active the event does
        // nothing.
        bool isTopContain = topContain.activeSelf;
        bool isBottomContain = bottomContain.activeSelf;
        if (isTopContain)
        {
            UpdteTopUI(uiType.update);
        }
        else if (isBottomContain)
        {
            UpdteBottomUI(uiType.update);
        }
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        // Buttons are dispatched by GameObject name, so renaming a button in the prefab makes it
        // fall through to default.
        string buttonName = go.name;
        switch (buttonName)
        {
            case "GetBtn":
                // An iHadCheckInDay of 1 shows the err3301 tip instead of sending request type 1.
                if (Singleton<CheckInLogic>.Instance.checkInfo.iHadCheckInDay == 1)
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err3301"), R2Color.red);
                }
                else
                {
                    Singleton<CheckInLogic>.Instance.SendCheckDo(1);
                }
                break;
            case "Confirm":
                // Same check for the monthly reward, using iHadCheckInMonth, err3201 and request
                // type 2.
                if (Singleton<CheckInLogic>.Instance.checkInfo.iHadCheckInMonth == 1)
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err3201"), R2Color.red);
                }
                else
                {
                    Singleton<CheckInLogic>.Instance.SendCheckDo(2);
                }
                break;
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this);
                // Only windows opened in the default nil mode continue the first-login chain.
                if (m_type == uiType.nil)
                {
                    Singleton<FirstLoginMgr>.Instance.CheckNext();
                }
                break;
            case "TipsBtn":
                infoTipPanel.SetActive(true);
                break;
            case "Tip":
                infoTipPanel.SetActive(false);
                break;
            case "TipsBgBtn":
                HideTips();
                break;
            default:
                break;

        }
    }

    public void ShowUI(uiType type = uiType.nil)
    {
        m_type = type;

        // Any exception while building the view is swallowed, leaving whatever had been set up
        // before it was thrown.
        try
        {
            // The daily view opens while iHadCheckInDay is 0, otherwise the monthly view opens
            // while iHadCheckInMonth is 0. When both are nonzero, the monthly view opens only in
            // activity mode.
            if (Singleton<CheckInLogic>.Instance.checkInfo.iHadCheckInDay == 0)
            {
                UpdteTopUI(uiType.init);
            }
            else if (Singleton<CheckInLogic>.Instance.checkInfo.iHadCheckInMonth == 0)
            {
                UpdteBottomUI(uiType.init);
            }
            else if (type == uiType.activity)
            {
                UpdteBottomUI(uiType.init);
            }
        }
        catch
        { }
    }

    void UpdteTopUI(uiType type = uiType.init)
    {
        // The containers are switched before the null check, so the top view becomes visible even
        // without check-in data.
        topContain.SetActive(true);
        bottomContain.SetActive(false);
        CheckInfo info = Singleton<CheckInLogic>.Instance.checkInfo;
        if (info == null)
        { return; }

        UILabel dateLabel = topContain.transform.FindChild("InfoName").GetComponent<UILabel>();
        dateLabel.text = string.Format(LanguageRead.TextById("sign18"), info.iDayCheckIn);
        // Slot i shows the reward for day i+1, and slots with no reward are skipped and keep their
        // earlier contents.
        for (int i = 0; i < iconBgs.Length; i++)
        {
            var rewardData = info.RewardByDay(i + 1);
            if (rewardData == null)
            { continue; }
            bool sign = false;
            // Days before iDayCheckIn count as collected. For example, iDayCheckIn 3 marks slots 0
            // to 2 as got and puts the Kuang frame on slot 2, the latest one.
            if (i < info.iDayCheckIn)
            {
                sign = true;
            }


            UISprite icon = iconBgs[i].transform.FindChild("Icon").GetComponent<UISprite>();
            icon.atlas = AtlasManager.Instance.getItemAtlas(rewardData.iRewardId);
            if (R2ConfigBase<int, R2CfgItem>.dataMap.ContainsKey(rewardData.iRewardId))
            {
                var itemData = R2ConfigBase<int, R2CfgItem>.dataMap.Get(rewardData.iRewardId);
                icon.spriteName = itemData.icon;
            }

            var kuang = iconBgs[i].transform.FindChild("Kuang").GetComponent<UISprite>();
            if (i == info.iDayCheckIn - 1)
                kuang.gameObject.SetActive(true);
            else
                kuang.gameObject.SetActive(false);

            GameObject get = iconBgs[i].transform.FindChild("Get").gameObject;
            get.SetActive(sign);

            UILabel label = iconBgs[i].transform.FindChild("Label").GetComponent<UILabel>();
            label.text = "x" + Utils.NumConvert(rewardData.iRewardNum, 0);

            UISprite bg2 = iconBgs[i].transform.FindChild("Bg2").GetComponent<UISprite>();

            if (sign)
            {
                U3DUtils.ChangeSpriteGrey(icon, false);
                U3DUtils.ChangeSpriteGrey(bg2, false);
            }
        }

        // In update mode, WaitTopDo moves on to the monthly grid 0.5 seconds after this refresh.
        if (type == uiType.update)
        {
            StartCoroutine(WaitTopDo(0.5f));
        }
    }

    IEnumerator WaitTopDo(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Opens the monthly view in init mode, so it does not start the close timer.
        UpdteBottomUI(uiType.init);
    }

    void UpdteBottomUI(uiType type = uiType.init)
    {
        topContain.SetActive(false);
        bottomContain.SetActive(true);
        CheckInfo info = Singleton<CheckInLogic>.Instance.checkInfo;
        if (info == null)
        { return; }

        // The dateLabel field holds the month name here; in UpdteTopUI a local of the same name
        // refers to the top container's InfoName label instead.
        dateLabel.text = LanguageRead.TextById(info.strMonthLanID);
        UILabel monthLabel = bottomContain.transform.FindChild("InfoName").GetComponent<UILabel>();
        monthLabel.text = string.Format(LanguageRead.TextById("sign25"), info.iMonthCheckIn);
        // Existing grid children are refilled first so reopening does not duplicate cells, and the
        // second loop creates any cells still needed up to iMaxDaysMon.
        int childCount = srollviewGrid.GetChildList().Count;
        for (int i = 0; i < childCount; i++)
        {
            var item = srollviewGrid.GetChild(i).GetComponent<CheckInBottomItem>();

            // This RewardByDay overload takes the month. sign and sign2 follow the same rule as
            // the top view, but based on iMonthCheckIn.
            var rewardData = info.RewardByDay((int)info.iMonth, i + 1);
            if (rewardData == null)
            { continue; }
            bool sign = false;
            if (i < info.iMonthCheckIn)
            {
                sign = true;
            }
            bool sign2 = false;
            if (i == info.iMonthCheckIn - 1)
            {
                sign2 = true;
            }
            item.ShowUI(rewardData, i, sign, sign2);
        }

        // Starting at childCount means only missing cells are created, and nothing is added if the
        // grid already has iMaxDaysMon or more children.
        for (int i = childCount; i < info.iMaxDaysMon; i++)
        {
            CheckInBottomItem item = GameObjectTools.InstantiateToPoint(itemPrefab, srollviewGrid.transform).GetComponent<CheckInBottomItem>();
            item.gameObject.SetActive(true);

            var rewardData = info.RewardByDay((int)info.iMonth, i + 1);
            if (rewardData == null)
            { continue; }
            bool sign = false;
            if (i < info.iMonthCheckIn)
            {
                sign = true;
            }
            bool sign2 = false;
            if (i == info.iMonthCheckIn - 1)
            {
                sign2 = true;
            }
            item.ShowUI(rewardData, i, sign, sign2);
        }
        // Reposition lays out the new children before the scroll offset is computed from
        // cellHeight.
        srollviewGrid.Reposition();

        var p = bottomScrollView.transform.localPosition;
        // Integer division: with iMonthCheckIn 12, right is 2, so the panel moves up two cell
        // heights and its clip offset moves down by the same amount, scrolling the content while
        // the visible area stays put. The shift is added to the current position each time this
        // runs.
        int right = info.iMonthCheckIn / 5;
        bottomScrollView.transform.localPosition = new Vector3(p.x, p.y + right * srollviewGrid.cellHeight, p.z);
        UIPanel dragPanel = bottomScrollView.GetComponent<UIPanel>();
        Vector2 pp = dragPanel.clipOffset;
        dragPanel.clipOffset = new Vector2(pp.x, pp.y - right * srollviewGrid.cellHeight);

        if (type == uiType.update)
        {
            // In update mode the window closes 0.5 seconds after the monthly refresh.
            StartCoroutine(WaitBottomDo(0.5f));
        }
    }

    IEnumerator WaitBottomDo(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Same close path as CloseBtn, including the first-login step in nil mode.
        Singleton<UIManager>.Instance.removeWindow(this);
        if (m_type == uiType.nil)
        {
            Singleton<FirstLoginMgr>.Instance.CheckNext();
        }
    }

    public void ShowTips(int itemId, int num, GameObject go = null)
    {
        tipsPanel.SetActive(true);
        // Only the tip's y changes: 100 units above the clicked slot when one is given, otherwise
        // a fixed 120.
        if (go != null)
        {
            var p = go.transform.localPosition;
            var t = tipsGo.transform.localPosition;
            tipsGo.transform.localPosition = new Vector3(t.x, p.y + 100, t.z);
        }
        else
        {
            var t = tipsGo.transform.localPosition;
            tipsGo.transform.localPosition = new Vector3(t.x, 120, t.z);
        }

        // The panel is already shown at this point, so an id missing from the item config leaves
        // the tip with its old text.
        if (!R2ConfigBase<int, R2CfgItem>.dataMap.ContainsKey(itemId))
        { return; }
        R2CfgItem data = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemId);

        UILabel name = tipsGo.transform.FindChild("Label1").GetComponent<UILabel>();
        // Ids below 20000 show the plain name and the count; other ids get a level prefix from
        // sign17 and show the item description instead of a count.
        if (itemId < 20000)
        {
            name.text = LanguageRead.TextById(data.lanNameID);
        }
        else
        {
            name.text = string.Format(LanguageRead.TextById("sign17"), data.lv) + "  " + LanguageRead.TextById(data.lanNameID);
        }

        UILabel desc = tipsGo.transform.FindChild("Label2").GetComponent<UILabel>();
        if (itemId < 20000)
        {
            desc.text = "x" + num;
        }
        else
        {
            desc.text = LanguageRead.TextById(data.lanDescID);
        }
    }
    public void HideTips()
    {
        tipsPanel.SetActive(false);
    }

    public void IconBgClickCallback(GameObject go)
    {
        string goName = go.transform.name;
        // The day is the single character at position 6 of the slot name; for example, a seventh
        // character of '4' gives day 4, and a non-digit there makes int.Parse throw.
        int index = int.Parse(goName.Substring(6, 1));
        CheckInfo info = Singleton<CheckInLogic>.Instance.checkInfo;
        if (info == null)
        { return; }
        var rewardData = info.RewardByDay(index);
        if (rewardData == null)
        { return; }
        ShowTips(rewardData.iRewardId, rewardData.iRewardNum, go);
    }

}
