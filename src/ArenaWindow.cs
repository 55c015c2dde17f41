/*
 * Drives the arena screen from the shared Singleton<GameData>.arenaInfoData. OnEnable calls
 * UpdateArenaInfo, which fills the player's own rank and rewards. It then calls UpdateEnemy, which
 * fills up to three ChanllengInfoItem slots, and each slot sets its portrait through HeadIcon.
 * Update redraws the cooldown and reward countdowns every frame. The buttons open purchase dialogs
 * and send requests through ArenaLogic. A challenge slot looks the window up again through
 * UIManager to check the cooldown before it sends a challenge.
 */
using Assets.Scripts.Common;
using UnityEngine;
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using LanveTo;
using System.Linq;
using System;
using Assets.Scripts.R2Core;
using System.Text;

public class ArenaWindow : WindowBase
{
    private Transform _Root;
    private Transform _EnmyRoot;
    private Transform _RoleInfoWidget;
    public GameObject Goods1GO;
    public GameObject Goods2GO;
    public GameObject Goods3GO;

    /// <summary>
    /// Awake replaces this with every UIToggle found under TabWidget, so the count follows the
    /// scene.
    /// </summary>
    UIToggle[] _toggles = new UIToggle[3];

    void Awake()
    {
        _Root = this.transform;
        _EnmyRoot = _Root.Find("ChallengerWidget");
        _RoleInfoWidget = _Root.Find("RoleInfoWidget/RoleInfoItem");

        Transform _tabWidget = _Root.Find("TabWidget");
        _toggles = _tabWidget.GetComponentsInChildren<UIToggle>();
        for (int i = 0; i < _toggles.Count(); i++)
        {
            UIToggle toggle = _toggles[i];
            // Every toggle's change event runs this. OnChangeToggle runs before the counter rises,
            // so switching tabs, one turning off and one on, adds two.
            EventDelegate.Add(toggle.onChange, () =>
            {
                OnChangeToggle();
                toggleChangeCount++;
            });
        }

        U3DUtils.ChangeLabelTex(_Root, "TabWidget/PVPTab/Label", LanguageRead.TextById("Arena1016"));
        U3DUtils.ChangeLabelTex(_Root, "BuyCDBtn/Label", LanguageRead.TextById("Arena1014"));
        U3DUtils.ChangeLabelTex(_Root, "RefreshBtn/Label", LanguageRead.TextById("Arena1011"));
        U3DUtils.ChangeLabelTex(_Root, "BuyTimeBtn/Label", LanguageRead.TextById("Arena1012"));

        //装备预览界面
        UIEventListener.Get(Goods1GO).onClick = Goods1GOClick;
        UIEventListener.Get(Goods2GO).onClick = Goods2GOClick;
        UIEventListener.Get(Goods3GO).onClick = Goods3GOClick;
        // Invoke finds NeedUpdate by its name string, so renaming that method stops the delayed
        // call without a compile error.
        Invoke("NeedUpdate", 0.2f);
    }

    void NeedUpdate()
    {
        // The server is asked for arena data only when the reward deadline is zero or below.
        if (Singleton<GameData>.Instance.arenaInfoData.timeDeadline <= 0)
        {
            Singleton<ArenaLogic>.Instance.SendArenaInfo();
        }
    }

    /// <summary>
    /// Selects the first toggle and clears the others; each change raises onChange and so adds to
    /// toggleChangeCount.
    /// </summary>
    public void ResetToggle()
    {
        for (int i = 0; i < _toggles.Count(); i++)
        {
            UIToggle toggle = _toggles[i];
            if (i == 0)
            {
                toggle.value = true;
                continue;
            }

            toggle.value = false;
        }
    }

    private int toggleChangeCount = 0;
    private void OnChangeToggle()
    {
        string name = string.Empty;
        for (int i = 0; i < _toggles.Count(); i++)
        {
            UIToggle toggle = _toggles[i];
            if (toggle.value)
            {
                // The tab name comes from UIToggle.current, the toggle raising the event, not from
                // _toggles[i]. The loop only checks that some toggle is on; with none on, name
                // stays empty and no case matches.
                name = UIToggle.current.gameObject.name;
                break;
            }
        }

        // toggleChangeCount is raised after this call returns, so the first four toggle events are
        // dropped here, including the fourth (toggleChangeCount == 3).
        if (toggleChangeCount <= 3)
        {
            return;
        }

        switch (name)
        {
            // The PVP tab is this window, so nothing opens.
            case "PVPTab":
                break;

            case "RankTab":
                // When ShowFuncEnableTip returns true, the ranking panel is not opened.
                if (GameLogic.ShowFuncEnableTip(1106))
                {
                    return;
                }
                Debug.Log("################################ RankTab  ################");
                Singleton<UIManager>.Instance.openDialogWindow<RankingListPanel>(e => e.Show(5));
                break;

            case "ShopTab":
                if (GameLogic.ShowFuncEnableTip(1011))
                {
                    return;
                }
                Debug.Log("################################ ShopTab  ################");
                Singleton<UIManager>.Instance.openDialogWindow<ShopWindow>(s => s.Init(ShopType.Honor));
                break;
        }
    }


    void OnEnable()
    {
        // Runs on every enable, so reopening the window redraws it from the cached arena data.
        UpdateArenaInfo();
    }

    public void Start()
    {
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.ArenaWindow);
    }

    /// <summary>
    /// Handed to MercDefense.Show: stores the chosen queue id in the shared data, then sends it to
    /// the server.
    /// </summary>
    void ChangeQueCallBack(int queID)
    {
        Singleton<GameData>.Instance.arenaInfoData.queId = queID;
        Singleton<ArenaLogic>.Instance.SenChangeQue();
    }

    void OnDisable()
    {
    }

    public override void doDestroy()
    {
        base.doDestroy();
    }

    public void UpdateArenaInfo()
    {
        ArenaInfoData arenaInfo = Singleton<GameData>.Instance.arenaInfoData;
        // With no opponents yet, the whole refresh is skipped and the labels keep their old
        // values.
        if(arenaInfo.enemys.Count==0)
            return;

        PlayerData playData = Singleton<GameData>.Instance.playerData;

        //更新时间
        U3DUtils.ChangeLabelTex(_Root, "AwardTimeLab", LanguageRead.TextById("Arena1001", Utils.SecondToTime(Singleton<GameData>.Instance.arenaInfoData.timeDeadline)));

        //更新挑战次数
        U3DUtils.ChangeLabelTex(_Root, "ChallengTimes", LanguageRead.TextById("Arena1007", arenaInfo.times));
        // StartTimer picks which buy button is visible; the data's own timer restarts only while a
        // cooldown remains.
        StartTimer(arenaInfo.cd);
        if (arenaInfo.cd > 0)
        {
            arenaInfo.RestartTimer();
        }
        //更新玩家信息
        //headicon
        Transform headTran = _RoleInfoWidget.Find("HeadIcon");
        headTran.gameObject.AddComponent<HeadIcon>();
        HeadIcon headIcon = headTran.gameObject.GetComponent<HeadIcon>();
        headIcon.UpdatIcon(playData.iCareer,playData.iSex,playData.iLv);

        //名字
        StringBuilder nameContent = new StringBuilder();
        nameContent.Append(playData.strRoleName);
        if (!string.IsNullOrEmpty(playData.strGuildName))
        {
            nameContent.Append("[");
            nameContent.Append(playData.strGuildName);
            nameContent.Append("]");
        }

        //排名
        string rankValue = arenaInfo.rank.ToString();
        // Ranks 1 to 3 hide the number and show a cup sprite; other ranks show the number, so rank
        // 7 shows the label "7".
        switch (arenaInfo.rank)
        {
            case 1:
                //排名数字隐藏
                U3DUtils.SetActive(_RoleInfoWidget, "Mercenary/RankIcon/RankLab", false);
                //排名图标显示
                U3DUtils.SetActive(_RoleInfoWidget, "Mercenary/RankIcon/RankSprite", true);
                //排名图标设置奖杯
                U3DUtils.ChangeSprite(_RoleInfoWidget, "Mercenary/RankIcon/RankSprite", "GoldCup");
                break;
            case 2:
                U3DUtils.SetActive(_RoleInfoWidget, "Mercenary/RankIcon/RankLab", false);
                U3DUtils.SetActive(_RoleInfoWidget, "Mercenary/RankIcon/RankSprite", true);
                U3DUtils.ChangeSprite(_RoleInfoWidget, "Mercenary/RankIcon/RankSprite", "SilverCup");
                break;
            case 3:
                U3DUtils.SetActive(_RoleInfoWidget, "Mercenary/RankIcon/RankLab", false);
                U3DUtils.SetActive(_RoleInfoWidget, "Mercenary/RankIcon/RankSprite", true);
                U3DUtils.ChangeSprite(_RoleInfoWidget, "Mercenary/RankIcon/RankSprite", "BronzeTrophy");
                break;
            default:
                U3DUtils.SetActive(_RoleInfoWidget, "Mercenary/RankIcon/RankLab", true);
                U3DUtils.SetActive(_RoleInfoWidget, "Mercenary/RankIcon/RankSprite", false);
                U3DUtils.ChangeLabelTex(_RoleInfoWidget, "Mercenary/RankIcon/RankLab", rankValue);
                break;
        }
        // Appending to "" turns each reward number into label text.
        U3DUtils.ChangeLabelTex(_RoleInfoWidget, "GemLab", arenaInfo.roleAward.gem + "");
        U3DUtils.ChangeLabelTex(_RoleInfoWidget, "HonourLab", arenaInfo.roleAward.honor + "");
        U3DUtils.ChangeLabelTex(_RoleInfoWidget, "SoulLabLab", arenaInfo.roleAward.soul + "");

        //更新敌人信息

        UpdateEnemy(arenaInfo.enemys, arenaInfo.enemyAwards);

        //防御队列
        var mercDefense = _Root.Find("RoleInfoWidget/RoleInfoItem/Mercenary/Def").GetComponent<MercDefense>();
        // The callback stores a new queue choice and sends it to the server.
        mercDefense.Show(Singleton<GameData>.Instance.arenaInfoData.queId, ChangeQueCallBack);
    }

    /// <summary>
    /// The list is read at indices 0 to 2, enemys and awards in matching order; a slot with no
    /// opponent is hidden. Slot i is the child named "ChanllengerInfoItem" + i.
    /// </summary>
    public void UpdateEnemy(List<INFO_ENEMY> enemys, List<ArenaInfoAward> awards)
    {
        // Always three slots, whatever the list length.
        for (int i = 0; i < 3; ++i)
        {
            //更新玩家Icon
            StringBuilder nameContent = new StringBuilder("ChanllengerInfoItem");
            nameContent.Append(i);
            Transform player = _EnmyRoot.Find(nameContent.ToString());
            GameObject go = player.gameObject;
            // A young world has fewer than three opponents: their slots are hidden.
            go.SetActive(i < enemys.Count);
            if (i >= enemys.Count)
                continue;
            INFO_ENEMY info = enemys[i];
            var item = go.GetComponent<ChanllengInfoItem>();
            // The component is added on first use and reused later. The slot was just activated,
            // so Awake runs on AddComponent and sets _Root before UpdatItem needs it.
            if (item == null)
            {
                go.AddComponent<ChanllengInfoItem>();
                item = go.GetComponent<ChanllengInfoItem>();
            }
            // awards must hold at least as many entries as enemys, in the same order.
            item.UpdatItem(info, awards[i]);
        }
    }

    /// <summary>
    /// 为了解决在进入战斗时挑战状态，出战斗CD还在时这个问题
    /// 进战斗再出战斗后为挑战状态，使用此方法后，进入的界面应为CD状态
    /// </summary>
    /// <returns></returns>
    public bool isInCDState()
    {
        // True only while the cooldown is above zero.
        return Singleton<GameData>.Instance.arenaInfoData.cd <= 0? false:true;
    }

    public void Update()
    {
        // While a cooldown runs, the challenge-count label shows the remaining time; EndCD puts
        // the count back.
        short cd = Singleton<GameData>.Instance.arenaInfoData.cd;
        if (cd > 0)
        {
            U3DUtils.ChangeLabelTex(_Root, "ChallengTimes", LanguageRead.TextById("Arena1008", Utils.SecondToTime(cd)));
        }
        // A deadline of zero still redraws, so the label ends on the zero time.
        if (Singleton<GameData>.Instance.arenaInfoData.timeDeadline >= 0)
        {
            U3DUtils.ChangeLabelTex(_Root, "AwardTimeLab", LanguageRead.TextById("Arena1001", Utils.SecondToTime(Singleton<GameData>.Instance.arenaInfoData.timeDeadline)));
        }
    }

    public void UpdateTimesNum()
    {
    }

    /// <summary>
    /// With cd above zero, the buy-cooldown button replaces the buy-times button; otherwise EndCD
    /// restores the normal state.
    /// </summary>
    public void StartTimer(short cd)
    {
        if (cd > 0)
        {
            U3DUtils.SetActive(_Root, "BuyCDBtn", true);
            U3DUtils.SetActive(_Root, "BuyTimeBtn", false);
        }
        else
        {
            EndCD();
        }
    }


    public void EndCD()
    {
        // Restores the buy-times button and the challenge-count text that the countdown replaced.
        U3DUtils.SetActive(_Root, "BuyCDBtn", false);
        U3DUtils.SetActive(_Root, "BuyTimeBtn", true);
        U3DUtils.ChangeLabelTex(_Root, "ChallengTimes", LanguageRead.TextById("Arena1007", Singleton<GameData>.Instance.arenaInfoData.times));
    }

    #region 按钮响应

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        switch (go.name)
        {
            case "BuyTimeBtn":
                //买次数
                int timesCost = (int)(50 * Math.Floor((Singleton<GameData>.Instance.arenaInfoData.buyTimes+3) / 3.0));
                Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Arena1013"),
                    LanguageRead.TextById("Arena1002"),
                    ok =>
                    {
                        if (ok)
                        {
                            Singleton<ArenaLogic>.Instance.SendBuyChanllengTimes();
                        }
                    },
                    "Diamond_s", "x" + timesCost, false, BoxStyle.simple);
                break;
            
            case "BuyCDBtn":
                //CD
                int CDCost = (int)(10 * Math.Ceiling((Singleton<GameData>.Instance.arenaInfoData.cd / 60.0)));
                Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Arena1010"),
                    LanguageRead.TextById("Arena1003"),
                    ok =>
                    {
                        if (ok)
                        {
                            Singleton<ArenaLogic>.Instance.SendBuyCDTimes();
                        }
                    },
                    "Diamond_s", "x" + CDCost);
                break;

            case "RefreshBtn":
                // Stops coroutines on this window before asking for fresh arena data.
                StopAllCoroutines();
                Singleton<ArenaLogic>.Instance.SendArenaInfo();
                break;

            case "CloseBtn":
                // Closing opens MainTownWindow and then PVPEntrance.
                Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
                Singleton<UIManager>.Instance.openWindow<PVPEntrance>();
                break;
        }
    }

    #endregion

    #region 装备预览按钮响应

    /// <summary>
    /// 点击装备图标 打开武器预览界面
    /// </summary>
    /// <param name="go"></param>
    private void Goods1GOClick(GameObject go)
    {
        // The three previews differ only in the id passed to ShowUI; the tip is placed at the
        // mouse position.
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>(s => s.ShowUI(ItemType.ItemType_goods, 2, Input.mousePosition));
    }
    private void Goods2GOClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>(s => s.ShowUI(ItemType.ItemType_goods, 3, Input.mousePosition));
    }
    private void Goods3GOClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>(s => s.ShowUI(ItemType.ItemType_goods, 5, Input.mousePosition));
    }
    #endregion
}

/// <summary>
/// One opponent slot: UpdatItem fills it and stores the opponent, and both buttons act on that
/// stored opponent.
/// </summary>
public class ChanllengInfoItem : MonoBehaviour
{
    private Transform _Root;
    private GameObject _chanllengBtn;
    private GameObject _playerInfoBtn;

    private INFO_ENEMY _info;
    /// <summary>
    /// Copied from isRobot in UpdatItem; nonzero turns off the equipment view on PhotoBtn.
    /// </summary>
    private byte _bRobort = 0;

    public void Awake()
    {
        _Root = this.transform;
        _chanllengBtn = _Root.Find("ChallengBtn").gameObject;
        _playerInfoBtn = _Root.Find("PhotoBtn").gameObject;
        UIEventListener.Get(_chanllengBtn).onClick = OnBtnClick;
        UIEventListener.Get(_playerInfoBtn).onClick = OnBtnClick;
    }

    public void OnBtnClick(GameObject obj)
    {
        UIEventListener.Get(_chanllengBtn).onClick = OnBtnClick;
        // Both buttons share this handler and are told apart by object name.
        switch (obj.name)
        {
            case "ChallengBtn":

                //挑战
                //有次数进入挑战
                ArenaWindow ui = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
                // With no open arena window, the click is ignored.
                if (ui == null)
                {
                    return;
                }

                //在CD中直接跳转CD购买界面
                if (ui.isInCDState())
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err2504"));
                    int CDCost = (int)(10 * Math.Ceiling((Singleton<GameData>.Instance.arenaInfoData.cd / 60.0)));
                    Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Arena1010"),
                        LanguageRead.TextById("Arena1003"),
                        ok =>
                        {
                            if (ok)
                            {
                                Singleton<ArenaLogic>.Instance.SendBuyCDTimes();
                            }
                        },
                        "Diamond_s", "x" + CDCost);
                    return;
                }

                // With no tries left, confirming sends the challenge with the stored opponent only
                // when the player's diamonds reach the price; otherwise nothing is sent.
                if (Singleton<GameData>.Instance.arenaInfoData.times <= 0)
                {
                    // 次数用完购买界面
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err2502"));
                    int cost = (int)(50 * Math.Floor((Singleton<GameData>.Instance.arenaInfoData.buyTimes + 3) / 3.0));
                    Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Arena1013"),
                    LanguageRead.TextById("Arena1002"),
                    ok =>
                    {
                        if (ok)
                        {
                            if(Singleton<GameData>.Instance.playerData.iDiamond >= cost)
                                Singleton<ArenaLogic>.Instance.SendChanlleng(_info);
                        }
                    },
                    "Diamond_s", "x" + cost);
                }
                else
                {
                    // A challenge sent during a running fight is refused with a tip.
                    if (BattleLogic.Instance.CurrentStatus == BattleStateStatus.Fight)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("Arena1015"));
                    }
                    else
                    {
                        Singleton<ArenaLogic>.Instance.SendChanlleng(_info);
                    }
                }
                break;
            case "PhotoBtn":
                //查看装备
                if (_bRobort == 0)
                {
                    Singleton<UIManager>.Instance.openDialogWindow<FriendEquipWindow>((e) =>
                    {
                        // The opponent's accId is passed as the player id.
                        e.SetPlayerUID(_info.accId, 0);
                    });
                }

                break;
        }
    }

    /// <summary>
    /// 更新唯一信息
    /// </summary>
    /// <param name="infoEnemy"></param>
    /// <param name="award"></param>
    public void UpdatItem(INFO_ENEMY infoEnemy, ArenaInfoAward award)
    {
        //更新玩家Icon
        Transform Icon = _Root.Find("HeadIcon");
        Icon.gameObject.AddComponent<HeadIcon>();
        HeadIcon headicon = Icon.gameObject.GetComponent<HeadIcon>();

        PlayerHeadItem playerHead = _Root.Find("PlayerHeadItem").gameObject.GetComponent<PlayerHeadItem>();

         
        StringBuilder nameContent = new StringBuilder();

        //机器人
        _bRobort = infoEnemy.isRobot;
        // For a robot, accId is the monster config key and the name comes from that config. A
        // player shows the role name, plus the guild in brackets if any, such as "Name[Guild]".
        if (infoEnemy.isRobot != 0)
        {
            R2CfgMonster monster = R2ConfigBase<int, R2CfgMonster>.dataMap.Get(infoEnemy.accId);
            nameContent.Append(LanguageRead.TextById(monster.lanNameID));    
            // The final true makes HeadIcon ignore career and sex for the portrait.
            headicon.UpdatIcon(infoEnemy.career, infoEnemy.sex, infoEnemy.lv, true);
            playerHead.UpdateItem(infoEnemy.lv, PlayerData.GetPlayerIconByCareer(infoEnemy.career, infoEnemy.sex), (ENUM_CAREER)infoEnemy.career, infoEnemy.regenerateLv);

        }
        else
        {
            headicon.UpdatIcon(infoEnemy.career, infoEnemy.sex, infoEnemy.lv);
            playerHead.UpdateItem(infoEnemy.lv, PlayerData.GetPlayerIconByCareer(infoEnemy.career, infoEnemy.sex), (ENUM_CAREER)infoEnemy.career, infoEnemy.regenerateLv);
            nameContent.Append(infoEnemy.roleName);
            if (!string.IsNullOrEmpty(infoEnemy.guildName))
            {
                nameContent.Append("[");
                nameContent.Append(infoEnemy.guildName);
                nameContent.Append("]");
            }
            
        }

        U3DUtils.ChangeLabelTex(_Root, "NameLab", nameContent.ToString());

        //更新排名信息
        string rankValue = infoEnemy.rank.ToString();
        // Same rank display rule as the player's own row: cups for 1 to 3, the number otherwise.
        switch (infoEnemy.rank)
        {
            case 1:
                //排名数字隐藏
                U3DUtils.SetActive(_Root, "RankLab", false);
                //排名图标显示
                U3DUtils.SetActive(_Root, "RankSprite", true);
                //排名图标设置奖杯
                U3DUtils.ChangeSprite(_Root, "RankSprite", "GoldCup");
                break;
            case 2:
                U3DUtils.SetActive(_Root, "RankLab", false);
                U3DUtils.SetActive(_Root, "RankSprite", true);
                U3DUtils.ChangeSprite(_Root, "RankSprite", "SilverCup");
                break;
            case 3:
                U3DUtils.SetActive(_Root, "RankLab", false);
                U3DUtils.SetActive(_Root, "RankSprite", true);
                U3DUtils.ChangeSprite(_Root, "RankSprite", "BronzeTrophy");
                break;
            default:
                U3DUtils.SetActive(_Root, "RankLab", true);
                U3DUtils.SetActive(_Root, "RankSprite", false);
                U3DUtils.ChangeLabelTex(_Root, "RankLab", rankValue);
                break;
        }

        //更新战力
        U3DUtils.ChangeLabelTex(_Root, "FightLab", Utils.NumConvert(infoEnemy.btScore, 0));

        // Stored for the button handlers; a click before the first UpdatItem sees the default
        // value.
        _info = infoEnemy;

        //更新奖励
        U3DUtils.ChangeLabelTex(_Root, "GemLab", award.gem + "");
        U3DUtils.ChangeLabelTex(_Root, "HonourLab", award.honor + "");
        U3DUtils.ChangeLabelTex(_Root, "SoulLabLab", award.soul + "");
    }
}

/// <summary>
///  角色小头像逻辑
/// </summary>
public class HeadIcon : MonoBehaviour
{
    //如果存在，缓存transfrom
    private Transform _photoIcon;

    public void Awake()
    {
        // Caches the transform that every UpdatIcon lookup starts from.
        _photoIcon = this.transform;
    }

    public void Init()
    {
        // Sets the same cache as Awake, so callers can set it when Awake has not run.
        _photoIcon = this.transform;
    }

    //update Icon through parametres
    public void UpdatIcon(byte iCareer, byte sex, int level, bool isMonster = false)
    {
        // Monsters always use career 1 and sex 1, whatever was passed in.
        if (isMonster)
            iCareer = 1;

        R2CfgHero hero = R2ConfigBase<int, R2CfgHero>.dataMap.Get(iCareer);
        string CareerIcon = hero.careerIcon;
        if (isMonster)
            sex = 1;
        // sex indexes hero.modelID directly, so it must be a valid index there: sex 0 reads
        // modelID[0].
        R2CfgModel avatarModel = R2ConfigBase<int, R2CfgModel>.dataMap.Get(hero.modelID[sex]);
        string avatar = avatarModel.avatar;

        U3DUtils.ChangeSprite(_photoIcon, avatar);
        U3DUtils.ChangeSprite(_photoIcon, "careerBG/careerIcon", CareerIcon);
        // The level label is the Basic_302 text followed by the number, with no separator added.
        U3DUtils.ChangeLabelTex(_photoIcon, "Level", LanguageRead.TextById("Basic_302") + level);
    }
}
