/*
 * Shows a floating tooltip panel, the Tips child, sized to its text and kept on screen. Text is
 * drawn by cloning the hidden Label1 template under the panel. ShowText makes one label at the
 * mouse, and ShowUI stacks several labels for an equipment or goods entry at a given screen point.
 * ShowTipsItem enlarges a tip made by ShowText to add an item count. Each layout records the
 * unclamped local position in tipsAnchor and then calls CheckInsideScreen, and doDestroy invokes
 * RemoveDelegate when one is set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using OBRANOR.Config;

public enum ItemType
{
    ItemType_equip = 1,  //装备，是提供一些文本Label 就好了
    ItemType_goods = 2,  //物品
    // As R2CfgItem.typeID numbers them (AtlasManager.getItemAtlas): 0 currencies, 1 equipment, 2 goods.
    ItemType_resource = 0, ItemType_gold = 0, ItemType_Currency = 0, ItemType_Equip = 1, ITEM_TYPE_EQUIP = 1,
}

public class ItemTipsWindow : WindowBase
{
    //奖励总表物品显示调整为375*667
    const int half_width = 375;
    /// <summary>
    /// CheckInsideScreen treats the visible area as -375..375 horizontally and -667..667 vertically
    /// in the panel's local units.
    /// </summary>
    const int half_height = 667;
   
    public GameObject tipsBgBtn;

    private UISprite tipsSprite;
    private Transform tipsTF;
    /// <summary>
    /// Local position of the tip before CheckInsideScreen shifts it, kept so that a later resize
    /// can clamp again from the original point.
    /// </summary>
    private Vector3 tipsAnchor;
    public Action RemoveDelegate;

    private void Awake()
    {
        // Clicking the background closes the whole window. tipsTF and tipsSprite are cached here
        // and every show method uses them, so none may run before Awake.
        UIEventListener.Get(tipsBgBtn).onClick = BgClick;

        tipsTF = transform.FindChild("Tips");
        tipsSprite = tipsTF.GetComponent<UISprite>();
    }

    //================================================================================
    public void ShowLanText(string lanTextID)
    {
        ShowText(LanguageRead.TextById(lanTextID));
    }

    //经验满了的显示
    public void ShowEXPTime()
    {
        var curMap =  Singleton<GameData>.Instance.mapdata.CurMap;

        // When the current map's expr is zero or below, no tip is shown.
        if (curMap.expr > 0)
        {
            // Remaining experience is the level-up requirement from the role exp config for the
            // current level minus the current experience.
            var expRemain = R2ConfigBase<int, R2CfgRoleExp>.dataMap.Get((int)Singleton<GameData>.Instance.playerData.iLv).lvexp - (int)Singleton<GameData>.Instance.playerData.iExpr;
            // The quotient is multiplied by 3600, so it is handled as hours, and integer division
            // drops the fraction first: 2500 remaining at a rate of 1000 gives 2, then 7200
            // seconds. A rate of zero throws DivideByZeroException.
            int sec = expRemain / PlayerData.Data.expgoldRate.expRate * 60 * 60;
            string timeText = TimeKit.TimeTransformMaxUnit(sec, TimeKit.TimeUnit.Second);

            ShowText(LanguageRead.TextById("rush1003", timeText));    
        }        
    }

    //战力不足时，挑战次数的获得
    public void ShowRushRecoverTime()
    {
        var timeSpan = Singleton<GameData>.Instance.mapdata.RushPointRecoverTime;
        string timeStr = TimeKit.TimeTransformMaxUnit((float)timeSpan.TotalSeconds, TimeKit.TimeUnit.Minite);

        ShowText(LanguageRead.TextById("rush1004", timeStr));
    }

    //======================================================================================    
    public void ShowText(string content)
    {
        GameObjectTools.ClearChild(tipsTF.transform);
        tipsTF.position = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
        tipsAnchor = tipsTF.localPosition;
        GameObject Label1 = transform.FindChild("Label1").gameObject;

        Transform label1Clone = GameObject.Instantiate(Label1).transform;
        Label1.SetActive(false);
        label1Clone.gameObject.SetActive(true);

        label1Clone.parent = tipsTF;
        label1Clone.localScale = Vector3.one;
        label1Clone.localPosition = new Vector3(20, -20, 0);

        UILabel tipsLabel = label1Clone.GetComponent<UILabel>();
        // The label width is fixed at 360, and the background is sized from the resulting label
        // size plus 40, which leaves a 20-unit margin that matches the clone's (20, -20) offset.
        tipsLabel.width = 360;
        tipsLabel.text = content;

        tipsSprite.height = tipsLabel.height + 40;
        tipsSprite.width = tipsLabel.width + 40;

        CheckInsideScreen();
    }

    //战力不足时购买钥匙
    public void ShowTipsItem(int itemnum)
    {
        GameObject tipsItem = transform.FindChild("TipsItem").gameObject;
        tipsItem.SetActive(true);
        GameObject ItemNumLabel = tipsItem.transform.FindChild("ItemNumLabel").gameObject;
        UILabel tipsLabel = ItemNumLabel.GetComponent<UILabel>();
        tipsLabel.text = "X" + itemnum.ToString();
        // This depends on a prior ShowText call, because the clone made there carries Unity's
        // (Clone) name suffix; without it the lookup returns null and throws.
        GameObject tipsLabel1 = transform.FindChild("Tips/Label1(Clone)").gameObject;
        UILabel tipsLabe2 = tipsLabel1.GetComponent<UILabel>();

        tipsSprite.height += 60;
        // The extra 60 units make room for the item row. Resetting to tipsAnchor lets
        // CheckInsideScreen clamp from the original point instead of shifting an already shifted
        // position a second time.
        tipsTF.localPosition = tipsAnchor;
        CheckInsideScreen();
        tipsItem.transform.position = tipsLabel1.transform.position;
        // The item row starts at the label's position and is then moved down by the label's
        // height, so it sits directly below the text.
        tipsItem.transform.localPosition = tipsItem.transform.localPosition - (new Vector3(0, tipsLabe2.height, 0));
    }

    //================================================================================
    public void ShowUI(ItemType type, int itemID, Vector3 screenPos)
    {
        // Only the equip and goods types lay anything out; for any other value the panel is just
        // cleared and is neither resized nor moved.
        GameObjectTools.ClearChild(tipsTF);

        GameObject Label1 = transform.FindChild("Label1").gameObject;
        Label1.SetActive(false);


        float startX = 20;
        float startY = -20;
        float padding = 6;

        float currentY = 0;

        if (type == ItemType.ItemType_equip)
        {
            List<string> tipsStrList = new List<string>();

            // Here itemID is a key into the equipment bag, not a config item id; PackEquipItem
            // passes its pack UId.
            EquipBagData equipData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemID];

            string nameStr = "[ffe7bc]" + equipData.strName + "     + " + equipData.iStrenLv.ToString(); ;
            tipsStrList.Add(nameStr);

            string nameColor = ColorUtil.SetSecondTextColorByQuality(LanguageRead.TextById(Singleton<GameData>.Instance.itemQualityNames[equipData.iQuality - 1]), equipData.iQuality);
            tipsStrList.Add(nameColor);

            string gradeValue = LanguageRead.TextById("Basic_279", new object[] { }) + "     " + equipData.iFirstScore.ToString();
            tipsStrList.Add(gradeValue);

            string lvStr = LanguageRead.TextById("Basic_302", new object[] { }) + equipData.iLv.ToString();
            tipsStrList.Add(lvStr);

            string mainAttrName = string.Empty;
            string mainAttrVal = string.Empty;
            // A second main attribute id above zero switches to a range: the Basic_209 caption
            // with [val1-val2]. Otherwise the caption is the attribute's own name from
            // attrDictionary, which throws if the id is absent.
            if (equipData.iMainAttrId2 > 0)
            {
                mainAttrName = LanguageRead.TextById("Basic_209");
                mainAttrVal = "[" + equipData.iMainAttrId1Val + "-" + equipData.iMainAttrId2Val + "]";
            }
            else
            {
                Dictionary<int, AttrData> attrDictionary = Singleton<GameData>.Instance.attrDictionary;
                mainAttrName = LanguageRead.TextById(attrDictionary[equipData.iMainAttrId1].strAttrName);
                mainAttrVal = equipData.iMainAttrId1Val.ToString();
            }

            string mainAttrStr = mainAttrName + "     " + mainAttrVal;
            tipsStrList.Add(mainAttrStr);

            string attr1 = string.Empty;
            int power = equipData.iSTRValue;
            // Each of the four stat lines is added only when its value is non-zero, so the tip
            // holds between five and nine lines.
            if (power != 0)
            {
                attr1 = LanguageRead.TextById("Basic_1") + "     +" + power;
                tipsStrList.Add(attr1);
            }

            string attr2 = string.Empty;
            int dex = equipData.iAGIValue;
            if (dex != 0)
            {
                attr2 = LanguageRead.TextById("Basic_2") + "     +" + dex;
                tipsStrList.Add(attr2);
            }

            string attr3 = string.Empty;
            int intelli = equipData.iINTValue;
            if (intelli != 0)
            {
                attr3 = LanguageRead.TextById("Basic_3") + "     +" + intelli;
                tipsStrList.Add(attr3);
            }

            string attr4 = string.Empty;
            int stamina = equipData.iSTAValue;
            if (stamina != 0)
            {
                attr4 = LanguageRead.TextById("Basic_4") + "     +" + stamina;
                tipsStrList.Add(attr4);
            }
			
            currentY = startY;
            for (int i = 0; i < tipsStrList.Count; i++)
            {
                string content = tipsStrList[i];
                Transform label1Clone = GameObject.Instantiate(Label1).transform;
                label1Clone.gameObject.transform.parent = tipsTF;
                label1Clone.localScale = Vector3.one;
                label1Clone.localPosition = new Vector3(startX, currentY, 0);
                label1Clone.gameObject.SetActive(true);

                var tipsLabel = label1Clone.GetComponent<UILabel>();
                tipsLabel.text = content;

                // Each label goes below the previous one by its height plus 6 units of padding.
                currentY = currentY - (tipsLabel.localSize.y + padding);
            }
            UISprite tipsSprite = tipsTF.GetComponent<UISprite>();
            // The height is the stack depth plus the top margin. Two 24-unit labels take currentY
            // from -20 to -80, giving 80 - (-20) = 100: 20 above, 60 for the rows and 20 below.
            // The width is left unchanged.
            tipsSprite.height = (int)(-currentY - startY);
            
            tipsTF.position = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
            tipsAnchor = tipsTF.localPosition;
            CheckInsideScreen();
        }
        else if (type == ItemType.ItemType_goods)
        {
            List<string> tipsStrList = new List<string>();

            R2CfgItem itemData = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemID);

            string nameStr = LanguageRead.TextById(itemData.lanNameID);
            tipsStrList.Add(nameStr);

            string desc = LanguageRead.TextById(itemData.lanDescID);
            tipsStrList.Add(desc);

            currentY = startY;
            for (int i = 0; i < tipsStrList.Count; i++)
            {
                string content = tipsStrList[i];
                Transform label1Clone = GameObject.Instantiate(Label1).transform;
                label1Clone.gameObject.transform.parent = tipsTF;
                label1Clone.localScale = Vector3.one;
                label1Clone.localPosition = new Vector3(startX, currentY, 0);
                label1Clone.gameObject.SetActive(true);

                UILabel tipsLabel = label1Clone.GetComponent<UILabel>();
                tipsLabel.text = content;

                currentY = currentY - (tipsLabel.localSize.y + padding);
            }
            UISprite tipsSprite = tipsTF.GetComponent<UISprite>();
            tipsSprite.height = (int)(-currentY - startY);

            tipsTF.position = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
            tipsAnchor = tipsTF.localPosition;
            CheckInsideScreen();
        }
    }

    /// <summary>
    /// This treats localPosition as the tip's top-left corner. A point on the left half keeps the
    /// tip to its right unless it would pass 375, so x -100 with width 500 becomes -125. A point on
    /// the right half moves the tip left by its width, so x 200 with width 400 becomes -200, pinned
    /// at -375 if it would go further.
    /// </summary>
    private void CheckInsideScreen()
    {
        Vector3 pos = tipsTF.localPosition;

        if (pos.x <= 0)
        {
            if (pos.x + tipsSprite.width > half_width)
            {
                pos.x = half_width - tipsSprite.width;
            }
        }
        else
        {
            if (pos.x - tipsSprite.width < -half_width)
            {
                pos.x = -half_width;
            }
            else
            {
                pos.x -= tipsSprite.width;
            }
        }
        // Vertically the same idea applies. In the upper half the tip hangs down and is raised
        // only if its bottom would pass -667. In the lower half it is moved up by its height to
        // sit above the point, pinned at 667 if that overshoots.
        if (pos.y >= 0)
        {
            if (pos.y - tipsSprite.height < -half_height)
            {
                pos.y = tipsSprite.height - half_height;
            }
        }
        else
        {
            if (pos.y + tipsSprite.height > half_height)
            {
                pos.y = half_height;
            }
            else
            {
                pos.y += tipsSprite.height;
            }
        }

        tipsTF.localPosition = pos;
    }

    private void BgClick(GameObject go)
    {
        Singleton<UIManager>.Instance.removeWindow(this, null);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        if (RemoveDelegate != null)
        {
            RemoveDelegate();
        }
    }
}
