/*
 * Defeat window shown after a battle. Show(mapID, type) fills it for map battles: it lays out the
 * enabled improvement buttons and shows the map's first monster greyed out with the map rank.
 * Show(iconName, callback, type) serves other battles; it hides the rank and keeps a callback for
 * a retry. Every button first removes the window, then opens another window or retries according
 * to the stored battle type. Closing counts a failure for Boss and Elite fights and then runs
 * CloseAction.
 */
using Assets.Scripts.R2Core;
using System;
using System.Collections.Generic;
using Assets.Scripts.Common;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class EliteFail : WindowBase
{
    public GameObject Equip;
    public GameObject Souls;
    public GameObject Merc;
    public GameObject Skill;
    public GameObject Rush;
    public UIButton CloseBtn;
    public UIButton Rechallenge;
    public UISprite Icon;
    public UILabel mapRank;
    /// <summary>
    /// Parent of the rank label, turned on or off as a whole by the two Show overloads.
    /// </summary>
    private GameObject MapRankGo;

    /// <summary>
    /// Run after the window is closed with the close button, if it is set.
    /// </summary>
    public Action CloseAction;
    private int mmapid;
    private BattleTypeEnum Battletype;
    private Action mCallBack;
    private List<GameObject> list = new List<GameObject>();
    /// <summary>
    /// Half the horizontal spacing between buttons; neighbouring buttons sit 2 * R = 120 apart.
    /// </summary>
    private int R = 60;

    public override void OnAwake()
    {
        base.OnAwake();
        MapRankGo = mapRank.transform.parent.gameObject;
        UIEventListener.Get(Equip).onClick = OnEuipClick;

        UIEventListener.Get(Souls).onClick = OnSoulsClick;

        UIEventListener.Get(Merc).onClick = OnMercClick;

        UIEventListener.Get(Skill).onClick = OnSkillClick;

        UIEventListener.Get(Rush).onClick = OnRushClick;
        CloseBtn.onClick.Add(new EventDelegate(OnCloseClick));
        Rechallenge.onClick.Add(new EventDelegate(OnRechallenge));
    }

    private void Start()
    {
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.EliteSuccess);
    }

    public void OnDestroy()
    {
    }
    /// <summary>
    /// Removes the window, then retries by battle type: Elite re-requests the stored map, Boss asks
    /// for another boss fight, and SuitGrab, Hell and Arena run the callback from the second Show.
    /// Any other type only closes.
    /// </summary>
    private void OnRechallenge()
    {
        Close();
        if (Battletype == BattleTypeEnum.Elite)
        {
            BattleLogic.ReqChallengeElite((short)mmapid);
        }
        else if (Battletype == BattleTypeEnum.Boss)
        {
            BattleLogic.Instance.ReqBossFight();
        }
        else if (Battletype == BattleTypeEnum.SuitGrab||Battletype==BattleTypeEnum.Hell||Battletype==BattleTypeEnum.Arena)
        {
            if (mCallBack!=null)
            {
                mCallBack();
            }
        }

    }

    private void OnCloseClick()
    {
        Close();
        // Boss and Elite losses are counted in GameData.BossFailNum before CloseAction runs.
        if (Battletype == BattleTypeEnum.Boss || Battletype == BattleTypeEnum.Elite)
        {
            Singleton<GameData>.Instance.BossFailNum++;
        }
        if (CloseAction != null)
        {
            CloseAction();
        }
    }

    private void OnRushClick(GameObject go)
    {
        Close();
        Singleton<MsgBoxMgr>.Instance.ShowRushConfirmBox();
    }

    private void OnSkillClick(GameObject go)
    {
        Close();
        Singleton<UIManager>.Instance.openWindow<SkillWindow>();
    }

    private void Close()
    {
        Singleton<UIManager>.Instance.removeWindow(this);
    }

    private void OnMercClick(GameObject go)
    {
        Close();
        Singleton<UIManager>.Instance.openWindow<MercWindow>();
    }

    private void OnSoulsClick(GameObject go)
    {
        Close();
        Singleton<UIManager>.Instance.openDialogWindow<SoulHorcruxWindow>();
    }

    private void OnEuipClick(GameObject go)
    {
        Close();
        Singleton<UIManager>.Instance.openWindow<EquipWindow>();
    }

    public void Show(int mapID, BattleTypeEnum mtype)
    {
        MapRankGo.SetActive(true);
        mmapid = mapID;
        Battletype = mtype;
        SetBase();
        var dataMap = R2ConfigBase<int, R2CfgMap>.dataMap.Get(mapID);

        // The icon is the avatar of the map's first monster; an empty monster list or an unknown
        // monster leaves it blank.
        if (dataMap.monsters != null && dataMap.monsters.Count > 0)
        {
            var dataMap2 = R2ConfigBase<int, R2CfgMonster>.dataMap.Get(dataMap.monsters[0]);
            if (dataMap2 != null)
            {
                Icon.spriteName = R2ConfigBase<int, R2CfgModel>.dataMap.Get(dataMap2.modelID). avatar;
            }
            else
            {
                Icon.spriteName = string.Empty;
            }
        }
        else
        {
            Icon.spriteName = string.Empty;
        }
        U3DUtils.ChangeSpriteGrey(Icon,true);
        mapRank.text = dataMap.maprank;
        // Guild stages hide the child found at this path, after MapRankGo was turned on above.
        if (Battletype == BattleTypeEnum.GuildStage)
        {
            var go = transform.FindChild("Center/MapRank").gameObject;
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Does not run SetBase, so the buttons keep their current visibility and layout, and mmapid is
    /// left unchanged.
    /// </summary>
    public void Show(string iconName, Action CallBack, BattleTypeEnum _battletype = BattleTypeEnum.SuitGrab)
    {
        Battletype = _battletype;
        MapRankGo.SetActive(false);
        Icon.spriteName = iconName;
        mCallBack = CallBack;
    }


    private void SetBase()
    {
        // In fixed order, each button is shown only when its feature check passes, and only shown
        // buttons are queued for layout.
        list.Clear();
        Equip.SetActive(GameLogic.CheckFuncEnable(4001, true));
        if (Equip.activeSelf)
        {
            list.Add(Equip);
        }
        Souls.SetActive(GameLogic.CheckFuncEnable(8001, true));
        if (Souls.activeSelf)
        {
            list.Add(Souls);
        }
        Merc.SetActive(GameLogic.CheckFuncEnable(6001, true));
        if (Merc.activeSelf)
        {
            list.Add(Merc);
        }
        Skill.SetActive(GameLogic.CheckFuncEnable(5001, true));
        if (Skill.activeSelf)
        {
            list.Add(Skill);
        }
        Rush.SetActive(GameLogic.CheckFuncEnable(2006, true));
        if (Rush.activeSelf)
        {
            list.Add(Rush);
        }
        int len = list.Count;
        if (len == 0)
        {
            // With no button enabled there is nothing to place.
            return;
        }
        // Buttons are centred on x = 0: the first sits at (1 - len) * R and each next one 2R
        // further right. Three buttons land at -120, 0 and 120; five run from -240 to 240.
        int mvec = (1 - len)*R;
        list[0].transform.localPosition = new Vector3(mvec, 0);
        for (int i = 1; i < len; i++)
        {
            mvec += 2*R;
            list[i].transform.localPosition = new Vector3(mvec, 0);
        }

    }
}
