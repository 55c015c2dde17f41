/*
 * Shows another player's profile: name, level, combat score, a Spine model with optional wing and
 * suit-glow layers, and a fixed set of attribute values. A caller opens the window and calls
 * SetPlayerUID, which stores the player id, sends the role info request and selects a tab. The
 * reply comes back through the UpdateFriendInfo event, which is subscribed only while the window
 * is enabled, and ShowUI then fills the labels and the model. The stored id is also read by the
 * add-friend, chat-mask and friend-button logic, and by FriendMine, FriendSuitFragment and
 * SuitFragment, which look this window up through UIManager.
 */
using OBRANOR;
using UnityEngine;
using OBRANOR.Config;
using LanveTo;

public class FriendEquipWindow : WindowBase
{
    /// <summary>
    /// 玩家名字对应的ui的label
    /// </summary>
    public UILabel m_OPlayerName;
    /// <summary>
    /// 玩家等级对应的ui的label
    /// </summary>
    public UILabel m_OPlayerLV;
    /// <summary>
    /// 玩家的战斗力
    /// </summary>
    public UILabel m_OPlayerCombat;
    /// <summary>
    /// 力量
    /// </summary>
    public UILabel m_oPowerValue;
    /// <summary>
    /// 敏捷
    /// </summary>
    public UILabel m_oSmartValue;
    /// <summary>
    /// 智力
    /// </summary>
    public UILabel m_oIntelligenceValue;
    /// <summary>
    /// 体力
    /// </summary>
    public UILabel m_oPhysicalPowerValue;
    /// <summary>
    /// 物理攻击
    /// </summary>
    public UILabel m_oAtrr1Value;
    /// <summary>
    /// 魔法攻击
    /// </summary>
    public UILabel m_oAtrr2Value;
    /// <summary>
    /// 攻击速度
    /// </summary>
    public UILabel m_oAtrr3Value;
    /// <summary>
    /// 物理防御
    /// </summary>
    public UILabel m_oAtrr4Value;
    /// <summary>
    /// 魔抗
    /// </summary>
    public UILabel m_oAtrr5Value;
    /// <summary>
    /// 移动速度
    /// </summary>
    public UILabel m_oAtrr6Value;
    /// <summary>
    /// 暴击几率
    /// </summary>
    public UILabel m_oAtrr7Value;
    /// <summary>
    /// 命中几率
    /// </summary>
    public UILabel m_oAtrr8Value;
    /// <summary>
    /// 生命
    /// </summary>
    public UILabel m_oAtrr9Value;
    /// <summary>
    /// 闪避几率
    /// </summary>
    public UILabel m_oAtrr10Value;
    /// <summary>
    /// 吸血
    /// </summary>
    public UILabel m_oAtrr11Value;
    /// <summary>
    /// 韧性
    /// </summary>
    public UILabel m_oAtrr12Value;
    /// <summary>
    /// 爆伤加深
    /// </summary>
    public UILabel m_oAtrr13Value;
    /// <summary>
    /// 爆伤减免
    /// </summary>
    public UILabel m_oAtrr14Value;
    /// <summary>
    /// 伤害加深
    /// </summary>
    public UILabel m_oAtrr15Value;
    /// <summary>
    /// 伤害减免
    /// </summary>
    public UILabel m_oAtrr16Value;

    /// <summary>
    /// Opens m_oFrame when clicked; the handler is wired in Awake.
    /// </summary>
    public GameObject m_oMoreAttributeBtn;
    /// <summary>
    /// 查看更多属性提示框
    /// </summary>
    public GameObject m_oFrame;
    
    /// <summary>
    /// 同步搜索聊天信息
    /// </summary>
    public UIToggle m_oSpeakToggle;

    [SerializeField]
    private SkeletonAnimation m_OHeroAnimation;

    /// <summary>
    /// Wing level badge, shown only when the player's wing level is above zero and hidden when the
    /// model is hidden.
    /// </summary>
    public GameObject wingGo;

    /// <summary>
    /// Id of the player being shown, set by SetPlayerUID. ShowFriendBtn compares it with the local
    /// account id, and the add-friend and chat-mask actions use it, as do other panels' requests.
    /// </summary>
    public int m_iFriendID;


    /// <summary>
    /// False until the first SpeakToggleClick call. That first call only copies the stored mask
    /// state into the toggle; later calls write the toggle back as the mask.
    /// </summary>
    private bool m_bToggleSign;

    public GameObject sendmailbutton;

    /// <summary>
    /// Tab toggles, indexed by the defultTab argument of SetPlayerUID.
    /// </summary>
    public UIToggle[] toggleList;

    /// <summary>
    /// Shown only when the reply's regenerateLv is above zero.
    /// </summary>
    public GameObject RegenMark;

    private void Awake()
    {
        // Both handlers only toggle m_oFrame: the button shows it, and a click on the frame hides
        // it again.
        UIEventListener.Get(m_oMoreAttributeBtn).onClick = OnButtonClick;
        UIEventListener.Get(m_oFrame).onClick = OnFrameClick;

        m_bToggleSign = false;
    }

    void Start()
    {
        ShowFriendBtn();
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means a role info reply that arrives
        // while the window is disabled does not update it.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }

    private void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
        
    }

    public override void doDestroy()
    {
        base.doDestroy();
        // Removes the same handler as OnDisable, so the subscription is also dropped on the
        // doDestroy path.
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }

    /// <summary>
    /// 收到英雄信息回调函数，刷新UI
    /// </summary>
    /// <param name="par"></param>
    private void UpdateInfoUIHandel(params object[] par)
    {
        // Expects the first event argument to be the role info reply; any other reference type
        // throws an InvalidCastException here.
        W2C_ROLE_INFO_RET m = (W2C_ROLE_INFO_RET)par[0];
        ShowUI(m);
    }

    //右键点击查看更多
    private void OnButtonPress(GameObject go, bool state)
    {
        if (state)  //开启
        {
            m_oFrame.SetActive(true);
        }
        else  //关闭
        {
            m_oFrame.SetActive(false);
        }
    }

    /// <summary>
    /// 查看更多点击事件
    /// </summary>
    /// <param name="go"></param>
    private void OnButtonClick(GameObject go)
    {
        m_oFrame.SetActive(true);
    }

    /// <summary>
    /// 查看更多框，点击消失事件
    /// </summary>
    private void OnFrameClick(GameObject go)
    {
        m_oFrame.SetActive(false);
    }


    /// <summary>
    /// 设置显示的人物玩家ID
    /// </summary>
    public void SetPlayerUID(int pid, int defultTab = 0)
    {
        // Stored for the add-friend, mail, chat-mask and friend-button logic. The request itself
        // only produces the UpdateFriendInfo reply that ShowUI renders.
        m_iFriendID = pid;
        Singleton<PlayerLogic>.Instance.SendRoleInfoReq(pid);
        // Checking the toggle switches to that tab. defultTab must be a valid index into
        // toggleList; it is 0 by default, and FriendMine reopens this window with 2.
        toggleList[defultTab].value = true;
    }
    

    /// <summary>
    /// 玩家信息面板更新
    /// </summary>
    private void ShowUI(W2C_ROLE_INFO_RET msg)
    {
        //刷新人物属性
        m_OPlayerName.text = msg.name;
        // The level text is the localized Basic_302 prefix followed by the raw number; FriendMine
        // copies this label exactly as shown.
        m_OPlayerLV.text = LanguageRead.TextById("Basic_302") + msg.lv.ToString();
        //战力
        m_OPlayerCombat.text = msg.btScore.ToString();
        //请求动画资源
        string strHeroModel = string.Empty;
        // The model is looked up in order: career, then hero config, then modelID indexed by sex,
        // then model config. sex is used directly as an array index into modelID.
        R2CfgHero roleData = R2ConfigBase<int, R2CfgHero>.dataMap.Get((int)msg.career);
        strHeroModel = R2ConfigBase<int, R2CfgModel>.dataMap.Get(roleData.modelID[msg.sex]).model;
        // The reply's wing level and suit count decide which extra wing and glow layers are drawn
        // over the model.
        ShowHeroAnimation(strHeroModel, msg.wingLv, msg.suitMax, msg.career, msg.sex);

        // Wraps the reply's attribute list so values can be read by attribute id.
        AttrPreviewData tPlayerInfo = new AttrPreviewData();
        tPlayerInfo.InitData(msg.attrs);


        //刷新属性
        m_oPowerValue.text = tPlayerInfo.GetAttrValById(1).ToString();
        // Each label reads one fixed attribute id. Ids 1 to 4 feed the four primary stats. The
        // combat labels follow their field comments through ids 12, 15, 18, 17 and so on; for
        // example, m_oAtrr3Value (attack speed) reads 18 and m_oAtrr4Value (physical defence)
        // reads 17.
        m_oSmartValue.text = tPlayerInfo.GetAttrValById(2).ToString();
        m_oIntelligenceValue.text = tPlayerInfo.GetAttrValById(3).ToString();
        m_oPhysicalPowerValue.text = tPlayerInfo.GetAttrValById(4).ToString();
        m_oAtrr1Value.text = tPlayerInfo.GetAttrValById(12).ToString();
        m_oAtrr2Value.text = tPlayerInfo.GetAttrValById(15).ToString();
        m_oAtrr3Value.text = tPlayerInfo.GetAttrValById(18).ToString();
        m_oAtrr4Value.text = tPlayerInfo.GetAttrValById(17).ToString();
        m_oAtrr5Value.text = tPlayerInfo.GetAttrValById(19).ToString();
        m_oAtrr6Value.text = tPlayerInfo.GetAttrValById(20).ToString();
        m_oAtrr7Value.text = tPlayerInfo.GetAttrValById(21).ToString();
        m_oAtrr8Value.text = tPlayerInfo.GetAttrValById(22).ToString();
        m_oAtrr9Value.text = tPlayerInfo.GetAttrValById(23).ToString();
        m_oAtrr10Value.text = tPlayerInfo.GetAttrValById(24).ToString();
        m_oAtrr11Value.text = tPlayerInfo.GetAttrValById(25).ToString();
        m_oAtrr12Value.text = tPlayerInfo.GetAttrValById(26).ToString();
        // m_oAtrr13Value to m_oAtrr16Value read the consecutive ids 44 to 47.
        m_oAtrr13Value.text = tPlayerInfo.GetAttrValById(44).ToString();
        m_oAtrr14Value.text = tPlayerInfo.GetAttrValById(45).ToString();
        m_oAtrr15Value.text = tPlayerInfo.GetAttrValById(46).ToString();
        m_oAtrr16Value.text = tPlayerInfo.GetAttrValById(47).ToString();

        RegenMark.SetActive(msg.regenerateLv > 0);
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="go"></param>
    public override void buttonEventBase(GameObject go)
    {
        // Base handling runs first. The rest dispatches on the clicked object's name, so renaming
        // AddFriendBtn or SendMailBtn in the prefab stops that branch from running.
        base.buttonEventBase(go);
        string goname = go.name;
        if (goname == "AddFriendBtn")
        {
            FriendLogic.ReqFriendRequest(m_iFriendID);
        }
        else if (goname == "SendMailBtn")
        {
            // The mail window is prefilled with whatever text m_OPlayerName holds at click time,
            // which is only the player's name once ShowUI has run.
            Singleton<UIManager>.Instance.openWindow<MailWindow>((c) =>
            {
                c.ShowMailWindow(m_OPlayerName.text,1);
            });
        }
    }

    /// <summary>
    /// 查看聊天玩家的装备面板上的聊天复选框
    /// </summary>
    public void SpeakToggleClick()
    {
        // On the first call only, the toggle is set from the stored mask flag for this player, and
        // no tip is shown.
        if (!m_bToggleSign)
        {
            m_oSpeakToggle.value = Singleton<GameData>.Instance.chatData.GetMaskUserById(m_iFriendID);
        }
        bool isChoose = m_oSpeakToggle.value;
        // From the second call on, the toggle's value is written as this player's mask flag and a
        // tip is shown. Unchecked clears the mask and shows Backpack1031; checked sets it and
        // shows Backpack1030.
        if (m_bToggleSign)
        {
            if (!isChoose)
            {
                Singleton<GameData>.Instance.chatData.SetMaskUserId(m_iFriendID, false);
                TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1031"));
            }
            else
            {
                Singleton<GameData>.Instance.chatData.SetMaskUserId(m_iFriendID, true);
                TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1030"));
            }
        }
        m_bToggleSign = true;
    }
    /// <summary>
    /// 显示是否添加好友按钮，如果没有添加好友按钮显示，那么私聊按钮就显示
    /// </summary>
    private void ShowFriendBtn()
    {
        // Both buttons are found by fixed hierarchy paths. If the prefab layout changes, FindChild
        // returns null and the .gameObject access throws.
        GameObject addbutton = this.transform.FindChild("Windos/Equip/MiddleWidget/EquipIconContainer/AddFriendBtn").gameObject;
        GameObject chatBtn = this.transform.FindChild("Windos/Equip/MiddleWidget/EquipIconContainer/Btn2").gameObject;
        //如果是自己
        if (m_iFriendID == Singleton<GameData>.Instance.playerData.iAccId)
        {
            addbutton.SetActive(false);
            chatBtn.SetActive(false);
        }
        else
        {
            addbutton.SetActive(true);
            chatBtn.SetActive(true);
        }

        // The add button's final state comes from this friend lookup and replaces what the self
        // check set above; only the chat button keeps the self-check result. For example, viewing
        // an existing friend shows the mail button and hides the add button.
        FriendInfo info = FriendLogicData.GetFriendInfo(m_iFriendID);
        sendmailbutton.SetActive(info != null);
        addbutton.SetActive(info == null);
    }

    /// <summary>
    /// 显示英雄动画效果
    /// </summary>
    /// <param name="strSkeleton"></param>
    /// <param name="playWingLv"></param>
    /// <param name="suitMax"></param>
    /// <param name="visiable"></param>
    public void ShowHeroAnimation(string strSkeleton, int playWingLv, int suitMax, int career, int sex, bool visiable = true)
    {
        if (visiable)
        {
            m_OHeroAnimation.gameObject.SetActive(true);
            //关闭战斗中受战斗速度影响的设置
            m_OHeroAnimation.IgnoreBattleSpeed = true;
            // The scale of 2.222222 and the new skeleton data are applied only in the load
            // callback, together with Reset so the animation picks up the new data.
            Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>(
                "Spine/" + strSkeleton + "/" + strSkeleton + "_SkeletonData.asset",
                c =>
                {
                    m_OHeroAnimation.transform.localScale = Vector3.one * 2.222222f;
                    m_OHeroAnimation.skeletonDataAsset = c;
                    m_OHeroAnimation.Reset();
                }
            );
            // The wing skeleton sits under the hero's transform, which is why its scale below is
            // divided by the same 2.222222 factor the hero is multiplied by.
            var wingAnimation = m_OHeroAnimation.transform.FindChild("SkeletonUtility-Root/root/WingAnimation").GetComponent<SkeletonAnimation>();
            if (playWingLv > 0)
            {
                wingAnimation.gameObject.SetActive(true);
                var roleData = R2ConfigBase<int, R2CfgHero>.dataMap.Get(career);
                var wingModels = R2ConfigBase<int, R2CfgModel>.dataMap.Get(roleData.modelID[sex]).wingModel;
                // The wing model index is the wing level divided by ten, capped at 2. Level 9
                // gives 0, level 15 gives 1, and level 37 gives 2 instead of 3, so wingModel needs
                // at least three entries.
                var index = playWingLv / 10;
                if (index > 2) index = 2;
                var modle = wingModels[index];

                Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>(
                    "Spine/" + modle + "/" + modle + "_SkeletonData.asset",
                    (c) =>
                    {
                        wingAnimation.transform.localScale = Vector3.one / 2.222222f;
                        wingAnimation.skeletonDataAsset = c;
                        wingAnimation.Reset();
                    }
                );
                wingGo.SetActive(true);
                var label = wingGo.transform.FindChild("WingsLv").GetComponent<UILabel>();
                // sign17 is used as a format string with the wing level as its first argument.
                label.text = string.Format(LanguageRead.TextById("sign17"), playWingLv);
            }
            else
            {
                wingAnimation.gameObject.SetActive(false);
                wingGo.SetActive(false);
            }

            var guangAnimation = m_OHeroAnimation.transform.FindChild("SkeletonUtility-Root2").gameObject;
            // Only suit counts of 2, 4, 6 or 8 show the glow. The animation name is half the
            // count, so 6 plays animation "3"; any other value hides the glow.
            if (suitMax == 2 || suitMax == 4 || suitMax == 6 || suitMax == 8)
            {
                guangAnimation.SetActive(true);
                var guangAnimationSkeleton = guangAnimation.transform.FindChild("GuangAnimation").GetComponent<SkeletonAnimation>();
                guangAnimationSkeleton.transform.localScale = Vector3.one / 2.222222f;
                guangAnimationSkeleton.Reset();
                var playName = (suitMax / 2).ToString();
                // The name is assigned only when the skeleton already reports a non-null animation
                // name.
                if (guangAnimationSkeleton != null && guangAnimationSkeleton.AnimationName != null)
                {
                    guangAnimationSkeleton.AnimationName = playName;
                }
            }
            else
            {
                guangAnimation.SetActive(false);
            }
        }
        else
        {
            // With visiable false, the model and the wing badge are hidden and nothing is loaded.
            m_OHeroAnimation.gameObject.SetActive(false);
            wingGo.SetActive(false);
        }
    }
}
