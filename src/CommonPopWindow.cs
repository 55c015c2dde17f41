/*
 * Drives a shared popup with three child panels, Type1, Type2 and Type3, and picks one of them
 * from the type property. UiSHow hides all three panels, turns on the matching one and fills its
 * labels from GameData singletons and LanguageRead texts. Because of this, type must be set before
 * UiSHow is called. Clicks reach buttonEventBase, which routes by the clicked object's name: it
 * opens TransfChsWindow, calls OpenHole on an open TransformWindow, or checks diamonds before
 * calling PackLogic.SendBagExp.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonPopWindow : WindowBase
{
    /// <summary>
    /// Selects which panel UiSHow activates. A value outside the three cases leaves all panels
    /// hidden.
    /// </summary>
    public commonPopType type
    {
        get;
        set;
    }

    public int m_holeID
    {
        get;
        set;
    }

	// Use this for initialization
	void Start () 
	{

	}

    void Awake()
    {

    }

	public override void buttonEventBase (GameObject go)
	{
		// The base handler runs first, then this switch acts only on the three names below. Any
		// other button name falls through with no extra effect.
		base.buttonEventBase (go);

		switch(go.name)
		{
		case "Type1Btn":
			Singleton<UIManager>.Instance.removeWindow (this);
			Singleton<UIManager>.Instance.openDialogWindow<TransfChsWindow> ();
			break;

		case "Type2Confirm":
			// Type2Confirm does something only while a TransformWindow is open. If none is open,
			// this popup stays up and no hole is opened.
			TransformWindow window = Singleton<UIManager>.Instance.getWindow<TransformWindow> ();
			if (window != null)
			{ 
				Singleton<UIManager>.Instance.removeWindow (this);
				window.OpenHole ();
			}
			break;
        case "Type3Confirm":
            // The popup is removed before the diamond check, so it closes whether or not the
            // request is sent.
            Singleton<UIManager>.Instance.removeWindow(this);
            // Holding fewer diamonds than GameData.bagExpDiamond shows the shortage tip, and no
            // request is sent.
            if (Singleton<GameData>.Instance.playerData.iDiamond < GameData.bagExpDiamond)
            {
                Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
            }
            else
            {
                Singleton<PackLogic>.Instance.SendBagExp();
            }
            break;
		}
	}

    public void DestroyThisWindow()
    {
    }

    public void UiSHow()
    {
        //Type1
        GameObject type1ui = transform.FindChild("Type1").gameObject;
        if (type1ui) type1ui.SetActive(false);
        //Type2
        GameObject type2ui = transform.FindChild("Type2").gameObject;
        if (type2ui) type2ui.SetActive(false);

        GameObject type3ui = transform.FindChild("Type3").gameObject;
        if (type3ui) type3ui.SetActive(false);

        // All three panels were deactivated above, so exactly one panel at most ends up visible.
        switch (type)
        {
            case commonPopType.commonPopType_type1:
                type1ui.SetActive(true);
                break;

            case commonPopType.commonPopType_type2:
                {
                    type2ui.SetActive(true);
                    //道具改变
                    EquipBagData equipBagListItemData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.itemGuid];
                    var gems = equipBagListItemData.gems;

                    // The number of gems already on the selected equipment picks the cost row: 0
                    // gems gives 1, 1 gem gives 2, and so on. With 4 or more gems the default case
                    // runs and the icon, count and instruction stay empty.
                    int itemLevel = gems.Count + 1;//=1就是1级孔的消耗，以此类推

                    string strIcon = string.Empty;
                    string strNum = string.Empty;

                    string strCall = string.Empty;

                    //1级孔的,道具id, 道具数量, 说明字符串，//2-4级孔
                    switch (itemLevel)
                    {
                        case 1:
                            {
                                strIcon = "Gold";
                                // The count shows the player's current gold, not the cost. The
                                // cost appears only in the instruction text.
                                strNum = "x" + Utils.NumConvert(Singleton<GameData>.Instance.playerData.iGold);

                                // The gold cost shown is the item level times 1000, so an item of
                                // level 3 puts "3000" into the EquipTransform3010 text.
                                string strName = (equipBagListItemData.iLv * 1000).ToString() + "";
                                strCall = LanguageRead.TextById("EquipTransform3010");
                                strCall = string.Format(strCall, strName);
                            }
                            break;

                        case 2:
                            {
                                strIcon = "item_10013";
                                // Levels 2 to 4 differ only in item ID (10013, 10014, 10015). Each
                                // shows how many of that item the player owns and names it in the
                                // shared EquipTransform3006 text.
                                strNum = "x" + Utils.NumConvert(Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10013));

                                string strName = LanguageRead.TextById("ItemName_10013");
                                strCall = LanguageRead.TextById("EquipTransform3006");
                                strCall = string.Format(strCall, strName);
                            }
                            break;
                        case 3:
                            {
                                strIcon = "item_10014";
                                strNum = "x" + Utils.NumConvert(Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10014));

                                string strName = LanguageRead.TextById("ItemName_10014");
                                strCall = LanguageRead.TextById("EquipTransform3006");
                                strCall = string.Format(strCall, strName);
                            }
                            break;
                        case 4:
                            {
                                strIcon = "item_10015";
                                strNum = "x" + Utils.NumConvert(Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10015));

                                string strName = LanguageRead.TextById("ItemName_10015");
                                strCall = LanguageRead.TextById("EquipTransform3006");
                                strCall = string.Format(strCall, strName);
                            }
                            break;

                        default:
                            break;
                    }

                    //IconBg  图片变了，能用这个 
                    UISprite sprite = transform.FindChild("Type2/IconBg/Sprite").GetComponent<UISprite>();
                    if (sprite != null)
                    {
                        sprite.spriteName = strIcon;
                    }

                    //图片上的字符串
					UILabel labelbg = transform.FindChild("Type2/IconBg/Label").GetComponent<UILabel>();
                    if (labelbg != null)
                    {
                        labelbg.text = strNum;
                    }

                    //说明字符串
                    UILabel labelInfo = transform.FindChild("Type2/Instruction").GetComponent<UILabel>();
                    if (labelInfo != null)
                    {
                        labelInfo.text = strCall;
                    }

                 }
                 break;

            case commonPopType.commonPopType_type3:
                {
                    type3ui.SetActive(true);

                    string text = LanguageRead.TextById("Backpack1008");
                    // Integer division of 200 minus the current capcity by 10. For example,
                    // capcity 150 gives (200 − 150) / 10 = 5, which is formatted into the
                    // Backpack1008 text.
                    text = string.Format(text, (200 - Singleton<GameData>.Instance.capcity) / 10);

                    UILabel dimondText = transform.FindChild("Type3/Instruction1").GetComponent<UILabel>();
                    if(dimondText != null)
                    {
                        dimondText.text = text;
                    }
                }
                break;

            default:
                break;
        }
    }
}
