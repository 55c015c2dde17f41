/*
 * Builds the victory window for several battle kinds: it fills the boss icon, labels and a row of
 * reward slots, then decides what closing it does. Each Show method records the battle kind in
 * BattleType and fills the window. Most of them reuse the template item for the first reward and
 * clone it under the same parent for each further one, then call SetPosition to centre the row.
 * Close and OnRechallenge read the BattleType, bossName and cached share toggle that the last Show
 * call left. OnDestroy runs follow-up guide and mercenary checks after ordinary battles only.
 */
using OBRANOR;
using OBRANOR.Config;
using LanveTo;
using Spine;
using AnimationState = Spine.AnimationState;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EliteSuccess : WindowBase
{
    public UISprite Icon;
    public UILabel CoinLable;
    public UIButton CloseBtn;
    public UIButton Rechallenge;

    /// <summary>
    /// Container of the share toggle; SetFacebookShareButtonState shows or hides it and looks up
    /// its "Select" child.
    /// </summary>
    public GameObject shareFB;

    /// <summary>
    /// Template reward slot that most Show methods fill with the first reward and clone for every
    /// further one.
    /// </summary>
    public EliteSuccessItem item;
    public SpriteSwitch BG;
    public SpriteSwitch namebg;
    public UILabel name;
    public UILabel tips;

    /// <summary>
    /// Cached only when SetFacebookShareButtonState shows the share container, so Close skips the
    /// whole share step while it is still null.
    /// </summary>
    private UIToggle sharFBSelect;
    /// <summary>
    /// Filled by SetMapInfo from the map's first monster and inserted into the share text in Close;
    /// modes that skip SetMapInfo leave it empty.
    /// </summary>
    private string bossName = string.Empty;
    public GameObject Eff_back1;
    public GameObject Eff_back2;
    /// <summary>
    /// Invoked by Close just before the window is removed, on both the close and the rechallenge
    /// path.
    /// </summary>
    public Action CloseAction;
    private BattleTypeEnum BattleType;
    /// <summary>
    /// Retry callback stored by ShowSuit; OnRechallenge runs it only when BattleType is SuitGrab.
    /// </summary>
    private Action mCallBack;

    void Awake()
    {
        EventDelegate.Add(CloseBtn.onClick, OnCloseClick);
        EventDelegate.Add(Rechallenge.onClick, OnRechallenge);
    }

    void Start()
    {
        // Plays the first Spine effect from its start and hides the second; the Complete handler
        // swaps them once the first animation completes.
        Eff_back1.SetActive(true);
        Eff_back2.SetActive(false);
        SkeletonAnimation SA = Eff_back1.GetComponent<SkeletonAnimation>();
        SA.Reset();
        SA.state.Complete += Eff_back1SpineComplete;
        GuideManager.Instance.BeginGuide(UIManager.WindowID.EliteSuccess);
    }

    private void OnRechallenge()
    {
        // Close runs first, so the share step, CloseAction and window removal happen before any
        // retry. Battle kinds other than Elite and SuitGrab only close.
        Close();
        if (BattleType == BattleTypeEnum.Elite)
        {
            // The retry targets the map id kept in the stored elite win, the same id ShowElite
            // displayed.
            BattleLogic.ReqChallengeElite(Singleton<GameData>.Instance.mapdata.EliteWin.mapid);
        }
        else if (BattleType == BattleTypeEnum.SuitGrab)
        {
            if (mCallBack != null) { mCallBack(); }
        }
    }

    private void OnCloseClick()
    {
        Close();
        // After the window is removed, two specific map ids open the praise guidelines dialog when
        // the matching RatingLogic flag is still 0. Any other map id only closes.
        int mapId = Singleton<GameData>.Instance.mapdata.LatestMapID;
        if (mapId == 6003)
        {
            if (Singleton<RatingLogic>.Instance.m_rateFB == 0)
            {
                Singleton<UIManager>.Instance.openDialogWindow<GuidelinesPraiseWindow>();
            }
        }
        else if (mapId == 3001)
        {
            if (Singleton<RatingLogic>.Instance.m_rateGP == 0)
            {
                Singleton<UIManager>.Instance.openDialogWindow<GuidelinesPraiseWindow>();
            }
        }
    }


    public void OnDestroy()
    {
        // Runs whenever the window is destroyed, whichever button closed it. Only ordinary battles
        // trigger the map-progress guide check, and the mercenary gain window when the new
        // mercenary id is positive.
        if (BattleType == BattleTypeEnum.ordinary)
        {
            Singleton<GuideManager>.Instance.CheckGuideToShow(GuideManager.TriggerType.MapProgress, Singleton<GameData>.Instance.mapdata.LatestMapID);
            Singleton<UIManager>.Instance.isNeedCheckGuide = true;

            if (Singleton<GameData>.Instance.mercenaryData.newMercnaryID > 0)
            {
                Singleton<UIManager>.Instance.openWindow<MercGainWindow>((window) =>
                {
                    window.ShowMerc(Singleton<GameData>.Instance.mercenaryData.newMercnaryID);
                });
            }
        }
    }

    private void Close()
    {
        // The share step needs login type "4" and a cached toggle. The toggle value is written to
        // fbSign[1] first, so the next SetFacebookShareButtonState presets the same choice.
        if (Singleton<GameData>.Instance.loginData.loginType == "4" && sharFBSelect != null)
        {
            Singleton<GameData>.Instance.fbSign[1] = sharFBSelect.value;

            FacebookObject.fbType type;
            int mapid;
            // Elite battles share the elite win map id with link type3. Every other battle kind
            // shares the latest map id with type2.
            if (BattleType == BattleTypeEnum.Elite)
            {
                type = FacebookObject.fbType.type3;
                mapid = Singleton<GameData>.Instance.mapdata.EliteWin.mapid;
            }
            else
            {
                mapid = Singleton<GameData>.Instance.mapdata.LatestMapID;
                type = FacebookObject.fbType.type2;
            }

            if (Singleton<GameData>.Instance.fbSign[1])
            {
                FacebookObject.Instance.ShareLinks(string.Format(LanguageRead.TextById("FaceBookShare3001"), bossName), type, mapid);
            }
        }

        if (CloseAction != null) { CloseAction(); }

        Singleton<UIManager>.Instance.removeWindow(this);
    }

    public void ShowElite(W2C_ELITE_CHALLENGE_WIN data)
    {
        BattleType = BattleTypeEnum.Elite;

        // When the stored elite win is null only BattleType is set, and the window keeps whatever
        // its widgets already showed.
        if (Singleton<GameData>.Instance.mapdata.EliteWin != null)//精英副本胜利
        {
            //显示分享按钮
            SetFacebookShareButtonState();

            SetMapInfo(data.mapid, 1);
            //赢取道具展示
            tips.gameObject.SetActive(false);
            CoinLable.text = Singleton<GameData>.Instance.mapdata.EliteWin.gold.ToString();

            List<EliteSuccessItem> itemList = new List<EliteSuccessItem>();
            // The template slot shows the dropped equipment only when data.equip is nonzero. The
            // clone below is always added for item 10001 with the crystal count, so the row holds
            // one or two slots.
            if (data.equip != 0)
            {
                item.Show(data.equip);
                itemList.Add(item);
            }
            GameObject go = GameObjectTools.InstantiateToPoint(item.gameObject, item.transform.parent);
            EliteSuccessItem itembase = go.GetComponent<EliteSuccessItem>();
            itembase.Show(10001, data.strenCrystal);
            itemList.Add(itembase);
            SetPosition(itemList);

            // Moves the close button left to leave room for Rechallenge, which is switched on only
            // here; SetBtnPos centres it again for the other modes.
            CloseBtn.transform.localPosition = new Vector3(-145, -150, 0);
            Rechallenge.gameObject.SetActive(true);

        }
    }

    public void ShowCommon(W2C_COMMON_BOSS_WIN data)
    {
        BattleType = BattleTypeEnum.ordinary;

        if (data != null)   //主线关卡
        {
            // The share toggle appears only when the map id ends in 5: 1005 % 10 is 5 and shows
            // it, while 1004 % 10 is 4 and hides it.
            SetFacebookShareButtonState(data.mapId % 10 == 5);

            // Sprite index 2 here, against 1 in ShowElite, picks a different background and name
            // frame.
            SetMapInfo(data.mapId, 2);
            //赢取道具展示
            if (data.awards.Count > 0)
            {
                tips.gameObject.SetActive(false);
                List<EliteSuccessItem> itemList = new List<EliteSuccessItem>();
                // The coin row is hidden up front and shown again only when an award has resId 1.
                // That award's count goes to the coin label instead of a slot.
                CoinLable.transform.parent.gameObject.SetActive(false);
                // The first non-coin award fills the template and later ones get clones. Awards of
                // ids 1, 5 and 7 therefore give a coin label and two slots.
                for (int i = 0; i < data.awards.Count; i++)
                {
                    if (data.awards[i].resId == 1)
                    {
                        CoinLable.transform.parent.gameObject.SetActive(true);
                        CoinLable.text = data.awards[i].count.ToString();
                    }
                    else if (itemList.Count == 0)
                    {
                        item.Show(data.awards[i].resId, data.awards[i].count);
                        itemList.Add(item);
                    }
                    else
                    {
                        GameObject go = GameObjectTools.InstantiateToPoint(item.gameObject, item.transform.parent);
                        EliteSuccessItem itembase = go.GetComponent<EliteSuccessItem>();
                        itembase.Show(data.awards[i].resId, data.awards[i].count);
                        itemList.Add(itembase);
                    }
                }
                SetPosition(itemList);
            }
            else
            {
                // With no awards the tips label stands in for the reward row.
                tips.gameObject.SetActive(true);
            }
        }
        // Runs even when data is null, so the single centred close button layout always applies in
        // this mode.
        SetBtnPos();
    }

    public void ShowHellSuccess(R2CfgMonster bossConfig)
    {
        BattleType = BattleTypeEnum.Hell;

        SetFacebookShareButtonState();

        // A null boss config clears the icon and leaves the name label as it was.
        if (bossConfig != null)
        {
            Icon.spriteName = R2ConfigMgr.Instance.Get<R2CfgModel>(bossConfig.modelID).avatar;
            name.text = LanguageRead.TextById(bossConfig.lanNameID);
        }
        else
        {
            Icon.spriteName = string.Empty;
        }
        tips.gameObject.SetActive(false);

        List<EliteSuccessItem> itemList = new List<EliteSuccessItem>();
        int goldNum = 0;
        // Every slot in this mode is a clone, and the template is hidden afterwards. Each entry is
        // checked twice: a config with nonzero typeID adds a slot, and then resId 1 adds to
        // goldNum while resIds 12 and 2 add a slot. Two resId 1 entries of 100 and 50 give coin
        // text 150.
        foreach (INFO_RESOURCE info in Singleton<GameData>.Instance.hellData.curHellFightRewards)
        {
            R2CfgItem itemData = OBRANOR.Config.R2ConfigMgr.Instance.Get<R2CfgItem>((int)info.resId);
            if (itemData != null && itemData.typeID != 0)
            {
                GameObject go = GameObjectTools.InstantiateToPoint(item.gameObject, item.transform.parent);
                EliteSuccessItem itembase = go.GetComponent<EliteSuccessItem>();
                itembase.Show(info.resId, info.count);
                itemList.Add(itembase);
            }

            if (info.resId == 1)
            {
                goldNum += info.count;
            }
            else if (info.resId == 12 || info.resId == 2)
            {
                GameObject go = GameObjectTools.InstantiateToPoint(item.gameObject, item.transform.parent);
                EliteSuccessItem itembase = go.GetComponent<EliteSuccessItem>();
                itembase.Show(info.resId, info.count);
                itemList.Add(itembase);
            }
        }

        // Hidden because the laid-out row is made only of clones here.
        item.gameObject.SetActive(false);
        CoinLable.text = goldNum.ToString();
        if (itemList.Count > 0)
        {
            SetPosition(itemList);
        }
        SetBtnPos();
    }

    public void ShowGuildStage(W2C_GUILD_COPY_CHALLENGE data)
    {
        BattleType = BattleTypeEnum.GuildStage;

        if (data != null)   //公会副本
        {
            // The boss avatar comes from the first monster of the guild copy config for the
            // current guild stage map id.
            R2CfgGuildCopy guildcopy = Singleton<R2ConfigMgr>.Instance.Get<R2CfgGuildCopy>(Singleton<GameData>.Instance.guildStageData.mapId);
            R2CfgMonster monno = Singleton<R2ConfigMgr>.Instance.Get<R2CfgMonster>(guildcopy.monsters[0]);
            R2CfgModel model = Singleton<R2ConfigMgr>.Instance.Get<R2CfgModel>(monno.modelID);

            Icon.spriteName = model.avatar;

            // The coin row and map name are hidden through fixed child paths, and the GuildStage
            // group shows the response's guild gold instead.
            GameObject coin = this.transform.FindChild("Panel/Center/Coin_Exp").gameObject;
            coin.SetActive(false);
            GameObject mapname = this.transform.FindChild("Panel/Center/Name").gameObject;
            mapname.SetActive(false);
            UILabel mapLable = this.transform.FindChild("Panel/Center/GuildStage/GuildStageLabel").GetComponent<UILabel>();
            mapLable.gameObject.SetActive(false);
            mapLable.text = string.Format(LanguageRead.TextById("guildfb1016"), Singleton<GameData>.Instance.guildStageData.mapId);
            UILabel mapNum = this.transform.FindChild("Panel/Center/GuildStage/NumLabel").GetComponent<UILabel>();
            mapNum.gameObject.SetActive(true);
            this.transform.FindChild("Panel/Center/GuildStage").gameObject.SetActive(true);
            mapNum.text = "" + data.guildgold;
            shareFB.SetActive(false);

            // 赢取道具展示
            int rewardCount = 1;
            if (rewardCount > 0)
            {
                tips.gameObject.SetActive(false);
                List<EliteSuccessItem> itemList = new List<EliteSuccessItem>();
                for (int i = 0; i < rewardCount; i++)
                {
                    if (data.itemId == 1)
                    {
                        //coin 处理
                        CoinLable.text = data.num.ToString();
                    }
                    else if (itemList.Count == 0)
                    {
                        item.Show(data.itemId, data.num);
                        itemList.Add(item);
                    }
                    else
                    {
                        GameObject go = GameObjectTools.InstantiateToPoint(item.gameObject, item.transform.parent);
                        EliteSuccessItem itembase = go.GetComponent<EliteSuccessItem>();
                        itembase.Show(data.itemId, data.num);
                        itemList.Add(itembase);
                    }
                }
                SetPosition(itemList);
            }
            else
            {
                tips.gameObject.SetActive(true);
            }
        }
        SetBtnPos();
    }

    public void ShowSuit(string icName, List<SuccessItem> itemList, Action callBack, List<INFO_AWARD> rewards)
    {
        // Coin row, share container and name row are hidden in this mode, and only the icon name
        // passed in is shown.
        CoinLable.transform.parent.gameObject.SetActive(false);
        shareFB.SetActive(false);
        name.transform.parent.gameObject.SetActive(false);
        mCallBack = callBack;
        BattleType = BattleTypeEnum.SuitGrab;
        Icon.spriteName = icName;
        List<EliteSuccessItem> itemBaseList = new List<EliteSuccessItem>();
        // Slots for itemList come first. Entries with ItemID 1 only set CoinLable, whose row stays
        // hidden here.
        if (itemList.Count > 0)
        {
            SetBtnPos();
            tips.gameObject.SetActive(false);
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].ItemID == 1)
                {
                    CoinLable.text = itemList[i].Count.ToString();
                }
                else if (itemBaseList.Count == 0)
                {
                    item.Show(itemList[i].ItemID, itemList[i].Count);
                    itemBaseList.Add(item);
                }
                else
                {
                    GameObject go = GameObjectTools.InstantiateToPoint(item.gameObject, item.transform.parent);
                    EliteSuccessItem itembase = go.GetComponent<EliteSuccessItem>();
                    itembase.Show(itemList[i].ItemID, itemList[i].Count);
                    itemBaseList.Add(itembase);
                }
            }
            SetPosition(itemBaseList);
        }
        else
        {
            // With no items the template is hidden and tips shown, but the rewards step below
            // switches the template back on if any reward exists.
            item.gameObject.SetActive(false);
            tips.gameObject.SetActive(true);
        }
        // Rewards are appended to the same list, so the first reward reuses the template only when
        // itemList produced no slot. SetPosition then re-centres the combined row; two items plus
        // one reward give slots at x -160, 0 and 160.
        if (itemList.Count + rewards.Count > 0)
        {
            item.gameObject.SetActive(true);
            for (int i = 0; i < rewards.Count; i++)
            {
                if (itemBaseList.Count == 0)
                {
                    item.Show(rewards[i].itemId, rewards[i].stack);
                    itemBaseList.Add(item);
                }
                else
                {
                    GameObject go = GameObjectTools.InstantiateToPoint(item.gameObject, item.transform.parent);
                    EliteSuccessItem itembase = go.GetComponent<EliteSuccessItem>();
                    itembase.Show(rewards[i].itemId, rewards[i].stack);
                    itemBaseList.Add(itembase);
                }
            }
            SetPosition(itemBaseList);
        }
        else
        {
            item.gameObject.SetActive(false);
        }
    }

    public void ShowArenaResult(string iconName, int rankBefore, int rankAfter, List<INFO_AWARD> rewards)
    {
        CoinLable.transform.parent.gameObject.SetActive(false);
        shareFB.SetActive(false);
        name.transform.parent.gameObject.SetActive(false);
        BattleType = BattleTypeEnum.Arena;
        Icon.spriteName = iconName;
        SetBtnPos();
        // Same slot pattern as the other modes: the template for the first reward, clones for the
        // rest, and the template hidden when there are none.
        if (rewards.Count > 0)
        {
            item.gameObject.SetActive(true);
            List<EliteSuccessItem> itemBaseList = new List<EliteSuccessItem>();
            for (int i = 0; i < rewards.Count; i++)
            {
                if (itemBaseList.Count == 0)
                {
                    item.Show(rewards[i].itemId, rewards[i].stack);
                    itemBaseList.Add(item);
                }
                else
                {
                    GameObject go = GameObjectTools.InstantiateToPoint(item.gameObject, item.transform.parent);
                    EliteSuccessItem itembase = go.GetComponent<EliteSuccessItem>();
                    itembase.Show(rewards[i].itemId, rewards[i].stack);
                    itemBaseList.Add(itembase);
                }
            }
            SetPosition(itemBaseList);
        }
        else
        {
            item.gameObject.SetActive(false);
        }
        // Equal ranks show tips1006. A smaller rank number afterwards, for example 20 to 12, shows
        // tips1005 formatted with 12. A larger number leaves the tips text as it was.
        if (rankBefore == rankAfter)
        {
            tips.text = LanguageRead.TextById("tips1006");
        }
        else if (rankBefore > rankAfter)
        {
            tips.text = LanguageRead.TextById("tips1005", rankAfter);
        }
    }

    public void ShowMineResult(string iconName, int itemId, int itemNum, List<INFO_AWARD> rewards)
    {
        CoinLable.transform.parent.gameObject.SetActive(false);
        shareFB.SetActive(false);
        name.transform.parent.gameObject.SetActive(false);
        // Neither the retry branches of OnRechallenge nor the follow-up in OnDestroy apply to this
        // battle kind.
        BattleType = BattleTypeEnum.MineWarefare;
        Icon.spriteName = iconName;
        SetBtnPos();
        tips.gameObject.SetActive(false);
        if (rewards.Count > 0)
        {
            item.gameObject.SetActive(true);
            List<EliteSuccessItem> itemBaseList = new List<EliteSuccessItem>();
            for (int i = 0; i < rewards.Count; i++)
            {
                if (itemBaseList.Count == 0)
                {
                    item.Show(rewards[i].itemId, rewards[i].stack);
                    itemBaseList.Add(item);
                }
                else
                {
                    GameObject go = GameObjectTools.InstantiateToPoint(item.gameObject, item.transform.parent);
                    EliteSuccessItem itembase = go.GetComponent<EliteSuccessItem>();
                    itembase.Show(rewards[i].itemId, rewards[i].stack);
                    itemBaseList.Add(itembase);
                }
            }
            SetPosition(itemBaseList);
        }
        else
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the share container only when the login type is "4" and extraCondition holds, and
    /// caches its toggle preset from fbSign[1]. Otherwise it hides the container and keeps any
    /// toggle cached earlier.
    /// </summary>
    private void SetFacebookShareButtonState(bool extraCondition = true)
    {
        if (Singleton<GameData>.Instance.loginData.loginType == "4" && extraCondition)
        {
            shareFB.SetActive(true);
            sharFBSelect = shareFB.transform.FindChild("Select").GetComponent<UIToggle>();
            sharFBSelect.value = Singleton<GameData>.Instance.fbSign[1];
        }
        else
        {
            shareFB.SetActive(false);
        }
    }

    /// <summary>
    /// Returns with nothing changed when the map has no config. Otherwise it switches background
    /// and name frame to spriteId, shows the map rank as the name, and takes the first monster as
    /// the boss for the icon and bossName. With no monsters or no monster config the icon is
    /// cleared and bossName keeps its last value.
    /// </summary>
    private void SetMapInfo(short mapId, int spriteId)
    {
        R2CfgMap map = R2ConfigMgr.Instance.Get<R2CfgMap>(mapId);

        if (map == null)
        {
            return;
        }
        BG.ChangeSprite(spriteId);
        namebg.ChangeSprite(spriteId);
        name.text = map.maprank;

        if (map.monsters != null && map.monsters.Count > 0)
        {
            R2CfgMonster monno = Singleton<R2ConfigMgr>.Instance.Get<R2CfgMonster>(map.monsters[0]);

            if (monno != null)
            {
                R2CfgModel model = Singleton<R2ConfigMgr>.Instance.Get<R2CfgModel>(monno.modelID);

                Icon.spriteName = model.avatar;
                bossName = LanguageRead.TextById(monno.lanNameID);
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
    }

    /// <summary>
    /// Single-button layout: the close button is centred and Rechallenge is hidden.
    /// </summary>
    void SetBtnPos()
    {
        CloseBtn.transform.localPosition = new Vector3(0, -150, 0);
        Rechallenge.gameObject.SetActive(false);
    }

    /// <summary>
    /// Centres the slots in a row at y 27, spaced twice width apart around x 0. For three slots x
    /// starts at (1 - 3) * 80 = -160, then steps to 0 and 160; one slot sits at 0. An empty list
    /// changes nothing.
    /// </summary>
    void SetPosition(List<EliteSuccessItem> list)
    {
        if (list.Count == 0)
        {
            return;
        }
        int width = 80;
        int x = (1 - list.Count) * width;
        list[0].transform.localPosition = new Vector3(x, 27, 0);
        for (int i = 1; i < list.Count; i++)
        {
            x += 2 * width;
            list[i].transform.localPosition = new Vector3(x, 27, 0);
        }
    }

    /// <summary>
    /// Runs when the first effect's animation reports Complete. It hides that effect and starts the
    /// second one from its beginning.
    /// </summary>
    void Eff_back1SpineComplete(AnimationState state, int trackIndex, int loopCount)
    {
        Eff_back1.SetActive(false);
        Eff_back2.SetActive(true);
        SkeletonAnimation SA = Eff_back2.GetComponent<SkeletonAnimation>();
        SA.Reset();
    }

}
