/*
 * Shows one compose recipe from config: the source and target item icons, their qualities and bag
 * counts, and a batch count that the add and subtract buttons change. Init must run first with a
 * compose config id, because it loads the recipe and both item records that every click handler
 * and UpdateCount read. While the window is enabled it listens for consumable-bag updates and
 * refreshes both counts. The compose button sends the recipe's item id and the chosen batch count
 * to pack logic.
 */
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class ComposeWindow : WindowBase
{
    public UISprite SrcItemSpr;
    public UISprite TarItemSpr;
    public SpriteSwitch qualitySrc;
    public SpriteSwitch qualityTar;
    public UILabel srcItemCount;
    public UILabel TarItemCount;

    public UIButton subBtn;
    public UIButton AddBtn;
    public UILabel comcountLabel;
    public UILabel tipsLabel;
    public UIButton ComBtn;
    public UIButton CloseBtn;

    /// <summary>
    /// Number of batches to compose. Init resets it to 1, and the subtract button never lowers it
    /// below 1.
    /// </summary>
    private int comCount;
    private R2CfgCompose com;
    private R2CfgItem srcitem;
    private R2CfgItem tarItem;
    void Awake()
    {
        EventDelegate.Add(subBtn.onClick, OnSubClick);
        EventDelegate.Add(AddBtn.onClick, OnAddBtnClick);
        EventDelegate.Add(ComBtn.onClick, OnComBtnClick);
        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackConsume, OnItemUpdate);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackConsume, OnItemUpdate);
    }

    void OnItemUpdate(params object[] par)
    {
        UpdateCount();
    }

    void OnCloseBtnClick()
    {
        Singleton<UIManager>.Instance.removeWindow(this, null);
    }

    void OnComBtnClick()
    {
        // The request carries the recipe's itemID, the same id UpdateCount reads for the source
        // item, not the target id.
        Singleton<PackLogic>.Instance.SendCompose((short)com.itemID, comCount);
    }

    void OnAddBtnClick()
    {
        // Raises the count only if the bag holds enough source items for one more batch. For
        // example, with fromNum 3 and comCount 2 it needs at least 9. The label is rewritten even
        // when the count is unchanged.
        if (Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)srcitem.itemID) >= (comCount + 1) * com.fromNum)
        {
            comCount++;
        }
        comcountLabel.text = comCount.ToString();
    }

    void OnSubClick()
    {
        if (comCount > 1)
        {
            comCount--;
        }
        comcountLabel.text = comCount.ToString();
    }


    public void Init(int id)
    {
        comCount = 1;
        com = R2ConfigBase<int, R2CfgCompose>.dataMap.Get(id);
        srcitem = R2ConfigBase<int, R2CfgItem>.dataMap.Get(com.itemID);
        tarItem = R2ConfigBase<int, R2CfgItem>.dataMap.Get(com.targetID);
        SrcItemSpr.spriteName = srcitem.icon;
        qualitySrc.ChangeSprite(srcitem.quality);
        qualityTar.ChangeSprite(tarItem.quality);
        TarItemSpr.spriteName = tarItem.icon;
        UpdateCount();
        comcountLabel.text = comCount.ToString();
        // The tip text is formatted with how many source items one batch consumes.
        tipsLabel.text = LanguageRead.TextById("mercenaryStrengthen1007", com.fromNum);
    }
    void UpdateCount()
    {
        srcItemCount.text = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)srcitem.itemID).ToString();
        TarItemCount.text = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)tarItem.itemID).ToString();
    }

}
