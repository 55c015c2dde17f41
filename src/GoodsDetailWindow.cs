/*
 * Shows details for one consumable item and its actions, drawing the item from the bag, the
 * first-recharge reward list or an Init-built entry depending on GoodsStoregePos. Init runs before
 * Start; Start reloads by GameData.itemGuid when it is nonzero, then showUI fills the icon frame
 * and description and calls UIUpdate, showType and ShowCenter1. Center1 is the main view, Center2
 * the decompose view and PopFrame the multi-use popup. Button clicks are dispatched by GameObject
 * name to PackLogic requests or other windows. Registered events refresh Center1 or Center2
 * afterwards. Every batch action caps its count at 10.
 */
using System;
using System.Linq;
using UnityEngine;
using OBRANOR;
using Assets.Scripts.Common;
using Assets.Scripts.R2Core;

public class GoodsDetailWindow : WindowBase
{
    /// <summary>
    /// Current item; reloaded from GameData by itemGuid in Start, UIUpdate and ShowCenter2 for bag
    /// and reward positions.
    /// </summary>
    private ConsumeItemBagData m_consumeItemBagData;
    private GoodsStoregePos m_stotegePos;

    /// <summary>
    /// These properties look the child up by path on every access rather than caching it.
    /// </summary>
    public GameObject chestContent { get { return U3DUtils.GetObject(transform, "Center1/Contain"); } }
    public UILabel nameLabel { get { return U3DUtils.GetObject(transform,"Center1/Contain/Scroll View/Tabel/NameLabel").GetComponent<UILabel>(); } }
    public UILabel detailLabel { get { return U3DUtils.GetObject(transform, "Center1/Contain/Scroll View/Tabel/DetailLabel").GetComponent<UILabel>(); } }
    public UILabel hintLabel { get { return U3DUtils.GetObject(transform, "Center1/Contain/Scroll View/Tabel/HintLabel").GetComponent<UILabel>(); } }
    public UITable contentTable { get { return U3DUtils.GetObject(transform, "Center1/Contain/Scroll View/Tabel").GetComponent<UITable>(); } }
    public UIGrid chestRewardGrid { get { return U3DUtils.GetObject(transform, "Center1/Contain/Scroll View/Tabel/Gird").GetComponent<UIGrid>();  } }
    public GameObject RewardItemPrefab { get { return U3DUtils.GetObject(transform,"Center1/Contain/RewardItemPrefab"); } }
    /// <summary>
    /// Sets only the source; the item itself is loaded by Start through GameData.itemGuid.
    /// </summary>
    public void Init(GoodsStoregePos type)
    {
        m_stotegePos = type;
    }

    /// <summary>
    /// Builds a standalone entry from id and count; for the bag it also points itemGuid at the
    /// matching bag entry, so Start then replaces this entry with the real one.
    /// </summary>
    public void Init(GoodsStoregePos type, int itemID, int itemNum)
    {
        if (type == GoodsStoregePos.Bag)
        {
            if (Singleton<GameData>.Instance.consumeItemBagListData.findItemByItemID((short)itemID) != null)
            {
                Singleton<GameData>.Instance.itemGuid = Singleton<GameData>.Instance.consumeItemBagListData.findItemByItemID((short)itemID).iUId;
            }
        }

        m_stotegePos = type;

        ConsumeItemBagData dat = new ConsumeItemBagData();
        dat.Init(itemID, itemNum);
        m_consumeItemBagData = dat;
    }

    void Start()
    {
        // With itemGuid 0 the entry from Init is kept, and if none was set showUI returns without
        // drawing.
        if (Singleton<GameData>.Instance.itemGuid != 0)
        {
            if (m_stotegePos == GoodsStoregePos.Bag)
            {
                m_consumeItemBagData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[Singleton<GameData>.Instance.itemGuid];
            }
            else if (m_stotegePos == GoodsStoregePos.Reward)
            {
                m_consumeItemBagData = Singleton<GameData>.Instance.rechageData.mFirstRechageRewardItemDic[Singleton<GameData>.Instance.itemGuid];
            }
        }
        showUI();
    }

    void OnEnable()
    {
        // Goods updates redraw Center1 through UIUpdate and gem decompose updates redraw Center2;
        // both are unregistered on disable and again in doDestroy.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateGoodsDetail, UpdateUIHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateGemDecompose, UpdateItemUIHandel);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateGoodsDetail, UpdateUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateGemDecompose, UpdateItemUIHandel);
    }

    public override void doDestroy()
    {
        base.doDestroy();

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateGoodsDetail, UpdateUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateGemDecompose, UpdateItemUIHandel);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        string goName = go.name;
        switch (goName)
        {
            case "Type2Decompose":
                ShowCenter2();
                break;
            case "Type2Upgrade":
                // GemUpWindow reads the same GameData.itemGuid, so it opens on this gem before
                // this window is removed.
                Singleton<UIManager>.Instance.openDialogWindow<GemUpWindow>();
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
            case "Type5Left":
                // Decomposes a single gem and closes only when that was the last one.
                Singleton<PackLogic>.Instance.SendGemDecompose(m_consumeItemBagData.iItemID, 1);
                if (m_consumeItemBagData.iNum == 1)
                {
                    Singleton<UIManager>.Instance.removeWindow(this);
                }
                break;
            case "Type5Confirm":
                // Sends at most 10, e.g. 25 gems sends 10 and keeps the window open, while 7 sends
                // all 7 and closes it.
                int itemNum = m_consumeItemBagData.iNum;
                int count = 0;
                if (itemNum > 10)
                {
                    count = 10;
                }
                else
                {
                    count = itemNum;
                }

                Singleton<PackLogic>.Instance.SendGemDecompose(m_consumeItemBagData.iItemID, count);
                if (itemNum <= 10)
                {
                    Singleton<UIManager>.Instance.removeWindow(this);
                }
                break;
            case "Type3Hecheng":
                Singleton<UIManager>.Instance.openDialogWindow<ComposeWindow>((c) =>
                {
                    c.Init(m_consumeItemBagData.iItemID);
                });
                break;
            case "Type3Get":
                break;
            case "Type4Use":
                Singleton<PackLogic>.Instance.SendUseGift(m_consumeItemBagData.iItemID, 1);
                break;
            case "Type4MultiUse":
                ShowPopFrame();
                break;
            case "Type5Use":
                Singleton<PackLogic>.Instance.SendUseItem(m_consumeItemBagData.iItemID, 1);
                break;
            case "Type5MultiUse":
                ShowPopFrame();
                // For chests the reward preview is hidden while the popup is open and restored by
                // FrameCloseBtn.
                if (m_consumeItemBagData.iItemSubType == (short)ItemSubType.ItemSubType_Box)
                {
                    chestContent.SetActive(false);
                }
                break;
            case "FrameCloseBtn":
                ClosePopFrame();
                if (m_consumeItemBagData.iItemSubType == (short)ItemSubType.ItemSubType_Box)
                {
                    chestContent.SetActive(true);
                }
                break;
            case "NumUse":
                // Same at-most-10 rule as the popup label; only useProp, oem and Box subtypes send
                // anything.
                int multiNum = m_consumeItemBagData.iNum > 10 ? 10 : m_consumeItemBagData.iNum;
                switch ((ItemSubType)m_consumeItemBagData.iItemSubType)
                {
                    case ItemSubType.ItemSubType_useProp:
                        Singleton<PackLogic>.Instance.SendUseItem(m_consumeItemBagData.iItemID, (short)multiNum);
                        break;
                    case ItemSubType.ItemSubType_oem:
                        Singleton<PackLogic>.Instance.SendUseGift(m_consumeItemBagData.iItemID, (short)multiNum);
                        break;
                    case ItemSubType.ItemSubType_Box:
                       Singleton<PackLogic>.Instance.SendUseItem(m_consumeItemBagData.iItemID, (short)multiNum);
                        break;
                    default:
                        break;
                }
                break;
            case "AllUse":
                switch ((ItemSubType)m_consumeItemBagData.iItemSubType)
                {
                    case ItemSubType.ItemSubType_useProp:
                        Singleton<PackLogic>.Instance.SendUseItem(m_consumeItemBagData.iItemID, (short)m_consumeItemBagData.iNum);
                        break;
                    case ItemSubType.ItemSubType_oem:
                        Singleton<PackLogic>.Instance.SendUseGift(m_consumeItemBagData.iItemID, (short)m_consumeItemBagData.iNum);
                        break;
                    case ItemSubType.ItemSubType_Box:
                        var cfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgChest>.dataMap.Get(m_consumeItemBagData.iItemID);
                        // A chest also consumes cfg.costItemId, so the count is the smaller of
                        // chests held and cost items held, e.g. 8 chests and 3 cost items sends 3.
                        var myHaveNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)cfg.costItemId);
                        var myUseNum = m_consumeItemBagData.iNum > myHaveNum ? myHaveNum : m_consumeItemBagData.iNum;
                        Singleton<PackLogic>.Instance.SendUseItem(m_consumeItemBagData.iItemID, (short)myUseNum);
                        break;
                    default:
                        break;
                }
                break;
            case "Ask":
                Singleton<UIManager>.Instance.openDialogWindow<WingAskWindow>((c) =>
                {
                    c.ShowUI(m_consumeItemBagData.iItemID);
                });
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
            default:
                break;
        }
    }

    void showUI()
    {
        if (m_consumeItemBagData == null)
        {
            return;
        }

        GameObject frag = transform.FindChild("Center1/IconBg/FragSprite").gameObject;
        // The fragment marker shows for item id 10086 and for the equipFrag and soulStone
        // subtypes.
        if (m_consumeItemBagData.iItemID == 10086 ||
            m_consumeItemBagData.iItemSubType == (short)ItemSubType.ItemSubType_equipFrag ||
            m_consumeItemBagData.iItemSubType == (short)ItemSubType.ItemSubType_soulStone)
        {
            frag.SetActive(true);

        }
        else
        {
            frag.SetActive(false);
        }

        UISprite iconBg = transform.FindChild("Center1/IconBg/KuangSprite").GetComponent<UISprite>();
        // Quality is 1-based, so quality 1 picks the first frame name; a quality of 0 or below
        // gives an index outside the array.
        iconBg.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[m_consumeItemBagData.iQuality - 1];
        // The quality frame stays visible only for chests.
        if (m_consumeItemBagData.iItemSubType == (short)ItemSubType.ItemSubType_Box)
        {
            iconBg.gameObject.SetActive(true);
        }
        else
        {
            iconBg.gameObject.SetActive(false);
        }

        UILabel des = transform.FindChild("Center1/Instruction").GetComponent<UILabel>();
        des.text = m_consumeItemBagData.strDes;
        // Order matters: UIUpdate reloads the entry that showType switches on, and ShowCenter1
        // then brings the main view back over Center2.
        UIUpdate();
        showType();
        ShowCenter1();
    }

    public void UIUpdate()
    {
        // Once the guid is missing from the bag key list, the window closes without drawing.
        if (m_stotegePos == GoodsStoregePos.Bag && !Singleton<GameData>.Instance.consumeItemBagKeyList.Contains(Singleton<GameData>.Instance.itemGuid))
        {
            Singleton<UIManager>.Instance.removeWindow(this);
            return;
        }

        if (m_stotegePos == GoodsStoregePos.Bag)
        {
            m_consumeItemBagData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[Singleton<GameData>.Instance.itemGuid];
        }
        else if(m_stotegePos == GoodsStoregePos.Reward && Singleton<GameData>.Instance.itemGuid != 0)
        {
            m_consumeItemBagData = Singleton<GameData>.Instance.rechageData.mFirstRechageRewardItemDic[Singleton<GameData>.Instance.itemGuid];
        }

        var center1UiParent = transform.FindChild("Center1");

        // Only a missing component is guarded here; the child at this path must exist.
        var rewardItem = center1UiParent.FindChild("RewardItem").GetComponent<RewardItem>();
        if (rewardItem != null)
        {
            rewardItem.UpdateInfo(m_consumeItemBagData.iItemID, m_consumeItemBagData.iNum, false, false, false);
        }

        UILabel nameNum = center1UiParent.FindChild("NameNum").GetComponent<UILabel>();
        nameNum.text = m_consumeItemBagData.strName;

        // A chest moves its name and description out of the plain labels into the scroll table and
        // lists its preview items below them.
        if (m_consumeItemBagData.iItemSubType == (short)ItemSubType.ItemSubType_Box)
        {
            chestContent.SetActive(true);
            nameNum.text = string.Empty;

            UILabel des = center1UiParent.FindChild("Instruction").GetComponent<UILabel>();
            des.text = string.Empty;

            nameLabel.text = m_consumeItemBagData.strName;
            detailLabel.text = m_consumeItemBagData.strDes;

            var chestCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgChest>.dataMap.Get(m_consumeItemBagData.iItemID);
            if (chestCfg != null)
            {
                // Adds one preview item per configured entry. Earlier children are removed first, so
                // each refresh shows a single set in the grid.
                for (int c = chestRewardGrid.transform.childCount - 1; c >= 0; c--)
                {
                    // Destroy only takes effect after the current frame, so detaching first keeps
                    // old children out of the Reposition calls below.
                    var oldChild = chestRewardGrid.transform.GetChild(c);
                    oldChild.SetParent(null);
                    Destroy(oldChild.gameObject);
                }
                for (int i = 0; i < chestCfg.showItems.Count; i++)
                {

                    var itemID = chestCfg.showItems[i];

                    var go = Instantiate(RewardItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    go.transform.SetParent(chestRewardGrid.transform);
                    go.SetActive(true);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    var r = go.GetComponent<RewardItem>();
                    r.UpdateInfo(itemID, -1, false, true, false);
                }
                chestRewardGrid.Reposition();
            }
            // The table is repositioned after the grid so the table's layout accounts for the
            // rebuilt grid.
            contentTable.Reposition();
        }
        else
        {
            chestContent.SetActive(false);
        }

        UILabel numLabel = transform.FindChild("PopFrame/IconBg/Num").GetComponent<UILabel>();
        numLabel.text = "x" + m_consumeItemBagData.iNum;
        // Popup labels use the same cap: 25 items show "x25" and "x10", and 7 items show "x7"
        // twice.
        var perUse = m_consumeItemBagData.iNum > 10 ? 10 : m_consumeItemBagData.iNum;
        UILabel multiNum = transform.FindChild("PopFrame/NumUse/Label").GetComponent<UILabel>();
        multiNum.text = "x" + perUse;
    }

    private void showType()
    {
        // All six action groups are hidden first so exactly one, or none, is shown for the current
        // subtype.
        GameObject type1Go = transform.FindChild("Type1").gameObject;
        type1Go.SetActive(false);
        GameObject type2Go = transform.FindChild("Type2").gameObject;
        type2Go.SetActive(false);
        GameObject type3Go = transform.FindChild("Type3").gameObject;
        type3Go.SetActive(false);
        GameObject type4Go = transform.FindChild("Type4").gameObject;
        type4Go.SetActive(false);
        GameObject type5Go = transform.FindChild("Type5").gameObject;
        type5Go.SetActive(false);
        GameObject type6Go = transform.FindChild("Type6").gameObject;
        type6Go.SetActive(false);

        // Activity rewards always get the Type1 group whatever their subtype.
        if (m_stotegePos == GoodsStoregePos.ActivityReward)
        {
            type1Go.SetActive(true);
            return;
        }

        switch ((ItemSubType)m_consumeItemBagData.iItemSubType)
        {
            case ItemSubType.ItemSubType_material:
                type1Go.SetActive(true);
                break;
            case ItemSubType.ItemSubType_syntheticMaterial:
                type3Go.SetActive(true);
                break;
            case ItemSubType.ItemSubType_gem:
                type2Go.SetActive(true);
                var gemData = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgGem>.dataMap.Get(m_consumeItemBagData.iItemID);
                int toID = gemData.toID;

                GameObject decomposeGo = transform.FindChild("Type2/Type2Decompose").gameObject;
                GameObject upGrade = transform.FindChild("Type2/Type2Upgrade").gameObject;
                Vector3 initPos = decomposeGo.transform.localPosition;

                // A gem with no decompose target hides the decompose button and centres upgrade at
                // local x 0; otherwise upgrade is placed at the mirrored x of the decompose
                // button.
                if (toID == 0)
                {
                    decomposeGo.SetActive(false);
                    upGrade.transform.localPosition = new Vector3(0, initPos.y, initPos.z);
                }
                else
                {
                    decomposeGo.SetActive(true);
                    upGrade.transform.localPosition = new Vector3(-initPos.x, initPos.y, initPos.z);
                }
                break;
            case ItemSubType.ItemSubType_useProp:
                type5Go.SetActive(true);

                bool haveMulti = false;
                // Only iMultiUse 1 shows the multi-use button; any other value leaves it hidden.
                if (m_consumeItemBagData.iMultiUse == 0)
                {
                    haveMulti = false;
                }
                else if (m_consumeItemBagData.iMultiUse == 1)
                {
                    haveMulti = true;
                }

                GameObject Type5MultiUse = type5Go.transform.FindChild("Type5MultiUse").gameObject;
                Type5MultiUse.SetActive(haveMulti);

                break;
            // Mercenary and mount items show no action group.
            case ItemSubType.ItemSubType_goMercenary:
                break;
            case ItemSubType.ItemSubType_goMount:
                break;
            case ItemSubType.ItemSubType_oem:
                type4Go.SetActive(true);
                bool haveMulti2 = false;
                if (m_consumeItemBagData.iMultiUse == 0)
                {
                    haveMulti2 = false;
                }
                else if (m_consumeItemBagData.iMultiUse == 1)
                {
                    haveMulti2 = true;
                }
                GameObject Type4MultiUse = type4Go.transform.FindChild("Type4MultiUse").gameObject;
                Type4MultiUse.SetActive(haveMulti2);
                break;
            case ItemSubType.ItemSubType_festivalProp:
                type1Go.SetActive(true);
                break;
            case ItemSubType.ItemSubType_equipFrag:
            case ItemSubType.ItemSubType_soulStone:
                type1Go.SetActive(true);
                break;
            case ItemSubType.ItemSubType_Box:
                type5Go.SetActive(true);

                bool haveMulti1 = false;
                if (m_consumeItemBagData.iMultiUse == 0)
                {
                    haveMulti1 = false;
                }
                else if (m_consumeItemBagData.iMultiUse == 1)
                {
                    haveMulti1 = true;
                }

                GameObject Type5MultiUse1 = type5Go.transform.FindChild("Type5MultiUse").gameObject;
                Type5MultiUse1.SetActive(haveMulti1);
                break;
            case ItemSubType.ItemSubType_Yumao:
                // These three ids get Type1; every other item of this subtype gets Type6.
                if (m_consumeItemBagData.iItemID == 10094 ||
                    m_consumeItemBagData.iItemID == 10095 ||
                    m_consumeItemBagData.iItemID == 10096) 
                {
                    type1Go.SetActive(true);
                }
                else
                {
                    type6Go.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    private void ShowCenter1()
    {
        GameObject go = transform.FindChild("Center1").gameObject;
        go.SetActive(true);
        GameObject go2 = transform.FindChild("Center2").gameObject;
        go2.SetActive(false);
    }

    private void ShowCenter2()
    {
        // Reloads the entry so the decompose view shows counts from the latest update; unlike
        // UIUpdate it does not close when the bag entry is gone.
        if (m_stotegePos == GoodsStoregePos.Bag)
        {
            m_consumeItemBagData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[Singleton<GameData>.Instance.itemGuid];
        }
        else if (m_stotegePos == GoodsStoregePos.Reward && Singleton<GameData>.Instance.itemGuid != 0)
        {
            m_consumeItemBagData = Singleton<GameData>.Instance.rechageData.mFirstRechageRewardItemDic[Singleton<GameData>.Instance.itemGuid];
        }

        GameObject go = transform.FindChild("Center1").gameObject;
        go.SetActive(false);
        GameObject go2 = transform.FindChild("Center2").gameObject;
        go2.SetActive(true);

        // Only Type1 to Type4 are hidden here; Center2 carries its own Type5 decompose buttons.
        GameObject type1Go = transform.FindChild("Type1").gameObject;
        type1Go.SetActive(false);
        GameObject type2Go = transform.FindChild("Type2").gameObject;
        type2Go.SetActive(false);
        GameObject type3Go = transform.FindChild("Type3").gameObject;
        type3Go.SetActive(false);
        GameObject type4Go = transform.FindChild("Type4").gameObject;
        type4Go.SetActive(false);

        UISprite icon = transform.FindChild("Center2/IconBg/Icon").GetComponent<UISprite>();
        icon.spriteName = m_consumeItemBagData.strIcon;

        UILabel numLabel = transform.FindChild("Center2/IconBg/Num").GetComponent<UILabel>();
        numLabel.text = "x" + m_consumeItemBagData.iNum;

        //reward
        UILabel rewardNum = transform.FindChild("Center2/Instruction").GetComponent<UILabel>();
        var itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(m_consumeItemBagData.iItemID);
        var gemCofig = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgGem>.dataMap.Get(m_consumeItemBagData.iItemID);
        int toID = gemCofig.toID;
        int toNum = gemCofig.toNum;
        var toItemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(toID);
        // Without a decompose target the instruction label keeps its previous text; otherwise the
        // "Backpack1042" format gets the source name, target name and target count.
        if (toID > 0)
        {
            string str = LanguageRead.TextById("Backpack1042");
            str = string.Format(str, LanguageRead.TextById(itemCfg.lanNameID), LanguageRead.TextById(toItemCfg.lanNameID), toNum);
            rewardNum.text = str;
        }
        

        UILabel leftNum = transform.FindChild("Center2/Type5/Type5Left/Label").GetComponent<UILabel>();
        // The left button always decomposes one gem; the confirm label shows min(count, 10),
        // matching what Type5Confirm sends.
        leftNum.text = "x1";

        int count = 0;
        if (m_consumeItemBagData.iNum > 10)
        {
            count = 10;
        }
        else
        {
            count = m_consumeItemBagData.iNum;
        }
        UILabel confirmNum = transform.FindChild("Center2/Type5/Type5Confirm/Label").GetComponent<UILabel>();
        confirmNum.text = "x" + count;
    }

    public void ShowPopFrame()
    {
        GameObject go2 = transform.FindChild("PopFrame").gameObject;
        go2.SetActive(true);

        UISprite icon = transform.FindChild("PopFrame/IconBg/Icon").GetComponent<UISprite>();
        icon.spriteName = m_consumeItemBagData.strIcon;

        UILabel numLabel = transform.FindChild("PopFrame/IconBg/Num").GetComponent<UILabel>();
        numLabel.text = "x" + m_consumeItemBagData.iNum;

        var count = m_consumeItemBagData.iNum > 10 ? 10 : m_consumeItemBagData.iNum;
        UILabel multiNum = transform.FindChild("PopFrame/NumUse/Label").GetComponent<UILabel>();
        multiNum.text = "x" + count;
    }

    public void ClosePopFrame()
    {
        GameObject go2 = transform.FindChild("PopFrame").gameObject;
        go2.SetActive(false);
    }

    void UpdateUIHandel(params object[] par)
    {
        // Event arguments are ignored; the window redraws from GameData.
        UIUpdate();
    }
    void UpdateItemUIHandel(params object[] par)
    {
        // After a decompose the Center2 counts are redrawn, which also shows Center2 if it was
        // hidden.
        ShowCenter2();
    }
}
