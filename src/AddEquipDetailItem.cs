/*
 * Builds an equipment detail panel as a fixed column of 60 rows under a UITable, where each row's
 * position decides what it shows. ShowUI uses GameData.equipSign to pick the EquipBagData to
 * display and reads its suit ID. GridAddItems then loads the row prefab asynchronously, re-fills
 * the rows that already exist, creates the missing ones and passes each row to ShowItemUI with its
 * index. ShowItemUI's switch maps indices to sections: header, scores, main property, base stats,
 * gems, soul equipment, suit pieces, suit bonuses and seal. The Handle* helpers decide whether a
 * row is destroyed, hidden or kept. While the component is enabled, every UpdatePackEquip event
 * rebuilds the whole list.
 */
using OBRANOR;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class AddEquipDetailItem : MonoBehaviour
{
    /// <summary>
    /// Parent of all detail rows; GridAddItems counts its children to decide how many rows to reuse
    /// and how many to instantiate.
    /// </summary>
    public UITable tableObject;
    /// <summary>
    /// Equipment currently shown, set by ShowUI and read by nearly every row builder below. If
    /// equipSign matches no branch in ShowUI, it keeps its previous value, which is null before the
    /// first match.
    /// </summary>
    EquipBagData m_equipBagData;
    /// <summary>
    /// Suit ID copied from m_equipBagData.iSuit. A value of 0 makes HandleNotSuit and the suit
    /// builders drop every suit row (indices 26 to 49).
    /// </summary>
    int m_iSuitID;
	/// <summary>
	/// True only when the data comes from sign 3. It makes rows 53 and 57, which carry the unseal
	/// and refresh buttons, be destroyed instead of shown.
	/// </summary>
	bool fromChat = false;
    /// <summary>
    /// Lets the scroll view reset only on the first build, so later event-driven refreshes keep the
    /// player's scroll position.
    /// </summary>
    bool m_bHaveShowSign;

    void Awake()
    {

    }

    void Start()
    {
        // Cleared before the first ShowUI so that the first completed build resets the scroll
        // view.
        m_bHaveShowSign = false;
        ShowUI();
    }


    void OnEnable()
    {
        // Registered here and removed in OnDisable, so refreshes only reach this panel while it is
        // active.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateUIHandel);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateUIHandel);
    }

    /// <summary>
    /// The event arguments are ignored; any bag change rebuilds every row from the current GameData
    /// selection.
    /// </summary>
    private void UpdateUIHandel(params object[] par)
    {
        ShowUI();
    }

    /// <summary>
    /// Picks the data source by equipSign: 1 looks up the player's bag by itemGuid, 2 asks the
    /// friend data, 3 and 5 take the data already held by the open EquipDetailWindow, and 4 reads
    /// the first-recharge reward table by itemGuid.
    /// </summary>
    public void ShowUI()
    {
        // Reset on every call so a previous chat view cannot leave the action rows suppressed in a
        // later view.
        fromChat = false;
        if (Singleton<GameData>.Instance.equipSign == 1)
        {
            int itemGuid = Singleton<GameData>.Instance.itemGuid;
            m_equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuid];
        }
        else if (Singleton<GameData>.Instance.equipSign == 2)
        {
            int itemGuid = Singleton<GameData>.Instance.itemGuid;
            m_equipBagData = Singleton<GameData>.Instance.friendData.FindEquipData(itemGuid);
        }
        else if (Singleton<GameData>.Instance.equipSign == 3)
        {
            m_equipBagData = Singleton<UIManager>.Instance.getWindow<EquipDetailWindow>().m_equipBagData;
			fromChat = true;
        }
        else if (Singleton<GameData>.Instance.equipSign == 4) //运营活动，设备详情
        {
            int itemGuid = Singleton<GameData>.Instance.itemGuid;
            m_equipBagData = Singleton<GameData>.Instance.rechageData.mFirstRechageRewardEquipDic[itemGuid];
        }
        else if (Singleton<GameData>.Instance.equipSign == 5) //居所，设备详情
        {  
            m_equipBagData = Singleton<UIManager>.Instance.getWindow<EquipDetailWindow>().m_equipBagData;
        }

        // The suit ID is only refreshed when a record was found; otherwise the previous value is
        // kept.
        if (m_equipBagData != null)
        {
            m_iSuitID = m_equipBagData.iSuit;
        }

        GridAddItems();
    }

    void GridAddItems()
    {
        // The rows are built inside the load callback, so the panel is filled only once the prefab
        // is available.
        Singleton<AssetCacheMgr>.Instance.LoadResource("UI/EquipDetailItem.prefab", (GameObject thePrefabObject) =>
        {
            // The callback can arrive after this component or its object has been destroyed.
            // Unity's overloaded equality makes a destroyed object compare equal to null, so the
            // build is skipped.
            if (this == null || gameObject == null)
            {
                return;
            }

            // Indices 0 to 57 each have a case in ShowItemUI. Indices 58 and 59 fall to the
            // default branch and are destroyed.
            const int num = 60;

            // Existing rows are re-filled according to their current position, so a row may
            // receive a different section than it had on a previous build.
            for (int i = 0; i < tableObject.transform.childCount; i++)
            {
                GameObject imageBtn = (GameObject)tableObject.transform.GetChild(i).gameObject;
                ShowItemUI(imageBtn, i);
            }

            // Creates only the missing rows. For example, with 0 children all 60 are created, and
            // with 45 children rows 45 to 59 are created.
            for (int i = tableObject.transform.childCount; i < num; i++)
            {
                GameObject imageBtn = (GameObject)Object.Instantiate(thePrefabObject);

                // Setting transform.parent keeps the world transform, so the local scale is reset
                // to 1 to undo any scaling picked up from the table's hierarchy.
                imageBtn.transform.parent = tableObject.transform;
                imageBtn.transform.localScale = new Vector3(1f, 1f, 1f);

                ShowItemUI(imageBtn, i);
            }

            // Relayouts the table after rows were filled, hidden or destroyed, so gaps left by
            // removed sections close up.
            GetComponentInChildren<UITable>().Reposition();

            if (!m_bHaveShowSign)
            {
                GetComponent<UIScrollView>().ResetPosition();
                m_bHaveShowSign = true;
            }
        });
    }

    /// <summary>
    /// Fills one row by index. A row that has no EquipDetailItem component is left untouched.
    /// ResetItemDetails runs first because reused rows still hold content from the previous build.
    /// </summary>
    void ShowItemUI(GameObject go, int i)
    {
        EquipDetailItem detailItem = go.GetComponent<EquipDetailItem>();
        if (detailItem == null)
        {
            return;
        }
        detailItem.ResetItemDetails();

        // Layout of the switch: 0 header, 1 score, 2 enhancement, 3 main property, 4 to 9 base
        // stats, 10 to 20 gems, 21 to 25 soul equipment, 26 to 37 suit pieces, 38 to 49 suit
        // bonuses, and 50 to 57 seal. Several helpers return true when they have destroyed or
        // hidden the row, and the caller must then stop filling it.
        switch (i)
        {
            case 0:
                detailItem.setTitleLabel(true, LanguageRead.TextById("Basic_204"));
                break;
            case 1:
                ShowEquipScore(detailItem);
                break;
            case 2:
                ShowEnhanceScore(detailItem);
                break;
            case 3:
                ShowMainProperty(detailItem);
                break;
            case 4:
                // Row 4 is left blank after the reset and exists only to separate sections for
                // equipment whose quality is not 1.
                if (HandleWhiteEquip(go)) { return; }
                break;
            case 5:
                if (HandleWhiteEquip(go)) { return; }
                detailItem.setTitleLabel(true, LanguageRead.TextById("Basic_205"));
                break;


            // Each call passes the name of an EquipBagData property; ShowEquipProp also reads the
            // same name with "Base" appended.
            case 6:
                ShowEquipProp(detailItem, "iSTRValue", "Basic_1");
                break;
            case 7:
                ShowEquipProp(detailItem, "iAGIValue", "Basic_2");
                break;
            case 8:
                ShowEquipProp(detailItem, "iINTValue", "Basic_3");
                break;
            case 9:
                ShowEquipProp(detailItem, "iSTAValue", "Basic_4");
                break;
            case 10:
                // Rows 10 and 20 are blank rows that bracket the gem block and remain only when
                // the equipment has gems.
                if (HandleEmptyGem(go)) { return; }
                break;
            case 11:
                if (HandleEmptyGem(go)) { return; }
                detailItem.setTitleLabel(true, LanguageRead.TextById("Basic_206"));
                break;
            case 12:
                // Name and property rows for gem slots 0 to 3, in pairs. Each pair removes itself
                // when the equipment has fewer gems than the slot needs.
                ShowGemName(detailItem, 0);
                break;
            case 13:
                ShowGemProperty(detailItem, 0);
                break;
            case 14:
                ShowGemName(detailItem, 1);
                break;
            case 15:
                ShowGemProperty(detailItem, 1);
                break;
            case 16:
                ShowGemName(detailItem, 2);
                break;
            case 17:
                ShowGemProperty(detailItem, 2);
                break;
            case 18:
                ShowGemName(detailItem, 3);
                break;
            case 19:
                ShowGemProperty(detailItem, 3);
                break;

            case 20:
                if (HandleEmptyGem(go)) { return; }
                break;
            case 21:
                // Each soul row passes the same guard first, so the Show*Soul* methods run only
                // for equipSign 1 or 2 with a soul record of non-zero level.
                if (HandleLockSoulEquip(go)) { return; }
                ShowSoulEquipInfo(detailItem);
                break;
            case 22:
                if (HandleLockSoulEquip(go)) { return; }
                ShowSoulEquipMainAttr1(detailItem);
                break;
            case 23:
                if (HandleLockSoulEquip(go)) { return; }
                ShowSoulEquipMainAttr2(detailItem);
                break;
            case 24:
                if (HandleLockSoulEquip(go)) { return; }
                ShowActiveSoulEquipMainAttr1(detailItem);
                break;
            case 25:
                if (HandleLockSoulEquip(go)) { return; }
                ShowActiveSoulEquipMainAttr2(detailItem);
                break;

            case 26:
                // Blank spacer that is only removed when there is no suit; the return value is not
                // needed because nothing else is set on this row.
                HandleNotSuit(go);
                break;
            case 27:
                if (HandleNotSuit(go)) { return; }
                // Safe to index the suit table here only because HandleNotSuit has just ruled out
                // suit ID 0.
                OBRANOR.Config.R2CfgSuit r2CfgSuit = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSuit>.dataMap.Get(m_iSuitID);
                detailItem.setTitleLabel(true, LanguageRead.TextById(r2CfgSuit.lanNameID));
                break;
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
                // Rows 28 to 37 map to suit pieces 1 to 10 through i - 27; for example, row 28
                // shows piece 1 and row 37 shows piece 10. A false result means the suit has no
                // such piece, so the row is removed.
                if (!ShowSuitEquip(go, m_iSuitID, i - 27))
                {
                    Object.Destroy(go);
                    return;
                }
                break;

            case 38:
                HandleNotSuit(go);
                break;
            case 39:
                if (HandleNotSuit(go)) { return; }
                detailItem.setTitleLabel(true, LanguageRead.TextById("suit1001"));
                break;
            // Even rows show a bonus header for piece count i - 38: 40 gives 2, 42 gives 4, and 48
            // gives 10. The odd row after each one uses i - 39 for the same count, so the header
            // and body for a count sit next to each other.
            case 40:	// 40	42	44	46	48 (ShowSuitAffectName)
            case 42:
            case 44:
            case 46:
            case 48:
                if (!ShowSuitAffectName(go, m_iSuitID, i - 38))
                {
                    Object.Destroy(go);
                    return;
                }
                break;
			case 41:
            case 43:
            case 45:
            case 47:
            case 49:
                if (!ShowSuitAffect(go, m_iSuitID, i - 39))
                {
                    Object.Destroy(go);
                    return;
                }
                break;


            case 50:
                // Blank spacer for the seal section. It is destroyed when there is no source
                // record and hidden when the equipment is not sealed.
                HandleNotsealEquip(go);
                break;
            case 51:
                if (HandleNotsealEquip(go)) { return; }
                detailItem.setTitleLabel(true, LanguageRead.TextById("sealequip1002"));
                // The tips button receives the unseal cost held on the equipment record.
                detailItem.setTipsBtn2(true, m_equipBagData.UnSealCost);
                break;

            case 52:
                if (HandleNotsealEquip(go)) { return; }
                if (HandleUnSealEquip(go)) { return; }
                // Visible only for sealed equipment that has no seal attributes yet;
                // HandleUnSealEquip hides the row once attributes exist.
                detailItem.setText4Label(true, LanguageRead.TextById("sealequip1004"));
                break;
            case 53:
				// Views opened with equipSign 3 never get the action buttons.
				if (fromChat) {
					Object.Destroy(go);
					return;
				}
                if (HandleNotsealEquip(go)) { return; }
                if (HandleUnSealEquip(go)) { return; }

                // The first delegate requests an unseal of this equipment. The second opens the
                // goods window for item 10200 so the player can get more of it.
                detailItem.setUnSealBtn(true, delegate
                {   //主动解封
                    EquipLogic.ReqEquipSeal(m_equipBagData);
                }, delegate
                {   //买道具
                    Singleton<UIManager>.Instance.openDialogWindow<GoodsDetailWindow>(delegate (GoodsDetailWindow c)
                    {
                        c.Init(GoodsStoregePos.ActivityReward, 10200, 0);
                    });
                });

                // Shows the required UnSealCost next to how many of item 10200 the player
                // currently holds.
                detailItem.setUnSealCost(true, m_equipBagData.UnSealCost, Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10200));
                break;

            case 54:
                if (HandleNotsealEquip(go)) { return; }
                if (HandleSealEquip(go)) { return; }
                // Rows 54 to 56 show seal attributes 1 to 3 (1-based), only once the equipment has
                // seal attributes.
                ShowSealProperty(detailItem, 1);
                break;
            case 55:
                if (HandleNotsealEquip(go)) { return; }
                if (HandleSealEquip(go)) { return; }
                ShowSealProperty(detailItem, 2);
                break;
            case 56:
                if (HandleNotsealEquip(go)) { return; }
                if (HandleSealEquip(go)) { return; }
                ShowSealProperty(detailItem, 3);
                break;

            case 57:
				if (fromChat) {
					Object.Destroy(go);
					return;
				}
                if (HandleNotsealEquip(go)) { return; }
                if (HandleSealEquip(go)) { return; }

                // The refresh button uses the same buy-item path as unsealing but sends a refresh
                // request instead.
                detailItem.setRefreshBtn(true, delegate
                {   //光池刷新
                    EquipLogic.ReqEquipRefreshSeal(m_equipBagData);
                }, delegate
                {    //买道具
                    Singleton<UIManager>.Instance.openDialogWindow<GoodsDetailWindow>(delegate (GoodsDetailWindow c)
                    {
                        c.Init(GoodsStoregePos.ActivityReward, 10200, 0);
                    });
                });

                // The refresh cost is a fixed 5 of item 10200, unlike the per-equipment cost used
                // for unsealing.
                detailItem.setUnSealCost(true, 5, Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10200));
                break;


            default:
                // Reached by indices 58 and 59 and by any index that has no case.
                Object.Destroy(go);
                break;
        }
    }


    /// <summary>
    /// Returns true when the caller must stop. A missing source record destroys the row
    /// permanently. Existing seal attributes only hide the row, so a later refresh can show it
    /// again through SetActive(true).
    /// </summary>
    bool HandleUnSealEquip(GameObject go)
    {
        if (m_equipBagData.source == null)
        {
            Object.Destroy(go);
            return true;
        }

        if (m_equipBagData.source.sealAttrs.Count > 0)
        {
            go.SetActive(false);
            return true;
        }
        else
        {
            go.SetActive(true);
            return false;
        }
    }

    /// <summary>
    /// Mirror of HandleUnSealEquip: hides the row while the equipment has no seal attributes and
    /// keeps it once there is at least one.
    /// </summary>
    bool HandleSealEquip(GameObject go)
    {
        if (m_equipBagData.source == null)
        {
            Object.Destroy(go);
            return true;
        }

        if (m_equipBagData.source.sealAttrs.Count == 0)
        {
            go.SetActive(false);
            return true;
        }
        else
        {
            go.SetActive(true);
            return false;
        }
    }

    /// <summary>
    /// Controls the whole seal section: an isseal value of 0 hides the row, and any other value
    /// shows it.
    /// </summary>
    bool HandleNotsealEquip(GameObject go)
    {
        if (m_equipBagData.source == null)
        {
            Object.Destroy(go);
            return true;
        }

        if (m_equipBagData.source.isseal == 0)
        {
            go.SetActive(false);
            return true;
        }
        else
        {
            go.SetActive(true);
            return false;
        }
    }

    /// <summary>
    /// attrIndex is 1-based. With 2 seal attributes, the rows for indices 1 and 2 show and the row
    /// for 3 is hidden.
    /// </summary>
    void ShowSealProperty(EquipDetailItem detailItem, int attrIndex)
    {
        if (m_equipBagData.source == null)
        {
            Object.Destroy(detailItem.gameObject);
            return;
        }

        if (attrIndex > m_equipBagData.source.sealAttrs.Count)
        {
            detailItem.gameObject.SetActive(false);
            return;
        }
        detailItem.gameObject.SetActive(true);

        LanveTo.INFO_ATTR attr = m_equipBagData.source.sealAttrs[attrIndex - 1];
        // The seal-rate table is keyed by the raw attribute ID, while the name lookup below
        // subtracts 100 from that ID.
        OBRANOR.Config.R2CfgSealRate config = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSealRate>.dataMap[(int)attr.attrId];

        // Star count comes from whichever inclusive config range contains the value. A value
        // outside all three ranges shows 0 stars.
        int star = 0;
        if (attr.attrVal >= config.range1[0] && attr.attrVal <= config.range1[1])
        {
            star = 1;
        }
        else if (attr.attrVal >= config.range2[0] && attr.attrVal <= config.range2[1])
        {
            star = 2;
        }
        else if (attr.attrVal >= config.range3[0] && attr.attrVal <= config.range3[1])
        {
            star = 3;
        }

        detailItem.setImg(true, "B_point");
        var attrName = LanguageRead.TextById(Singleton<GameData>.Instance.attrDictionary[(attr.attrId - 100)].strAttrName);
        // The value is stored in hundredths of a percent; for example, 1250 is shown as "+12.5%".
        var attrVal = (float)attr.attrVal / 100;
        detailItem.setText1Label(true, attrName + "+" + attrVal.ToString() + "%");
        detailItem.setStarNum(true, star);
    }

    /// <summary>
    /// Shows iFirstScore. For equipSign 5 the label is replaced with "first-current", for example
    /// "120-150".
    /// </summary>
    void ShowEquipScore(EquipDetailItem detailItem)
    {
        detailItem.setImg(true, "B_ShuXing1");
        detailItem.setText1Label(true, LanguageRead.TextById("Basic_279"));
        detailItem.setValue1Label(true, m_equipBagData.iFirstScore.ToString());
        if (Singleton<GameData>.Instance.equipSign == 5)//居所
        {
            string equipScore = m_equipBagData.iFirstScore + "-" + m_equipBagData.iScore;
            detailItem.setValue1Label(true, equipScore);
        }
    }

    void ShowEnhanceScore(EquipDetailItem detailItem)
    {
        detailItem.setImg(true, "B_ShuXing1");
        detailItem.setText1Label(true, LanguageRead.TextById("Basic_203"));
        detailItem.setValue1Label(true, m_equipBagData.iTransform.ToString());
    }

    /// <summary>
    /// When a second main attribute ID is set, the row shows a generic label with the range of both
    /// values, for example "[30-45]". Otherwise it shows the first attribute's name and value.
    /// </summary>
    void ShowMainProperty(EquipDetailItem detailItem)
    {
        string propDesp = string.Empty;
        string propName = string.Empty;
        if (m_equipBagData.iMainAttrId2 > 0)
        {
            propDesp = LanguageRead.TextById("Basic_209");
            propName = "[" + m_equipBagData.iMainAttrId1Val + "-" + m_equipBagData.iMainAttrId2Val + "]";
        }
        else
        {
            Dictionary<int, AttrData> _ = Singleton<GameData>.Instance.attrDictionary;
            propDesp = LanguageRead.TextById(_[m_equipBagData.iMainAttrId1].strAttrName);
            propName = m_equipBagData.iMainAttrId1Val.ToString();
        }

        detailItem.setImg(true, "B_ShuXing1");
        detailItem.setText1Label(true, propDesp);
        detailItem.setValue2Label(true, propName);
    }

    /// <summary>
    /// Quality 1 equipment loses the spacer and base-stat header rows.
    /// </summary>
    bool HandleWhiteEquip(GameObject go)
    {
        if (m_equipBagData.iQuality == 1)
        {
            Object.Destroy(go);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads the stat and its "Base" counterpart through reflection, so both properties must exist
    /// on EquipBagData as ints. A stat of 0 removes the row.
    /// </summary>
    void ShowEquipProp(EquipDetailItem detailItem, string propName, string propTitleId)
    {
        System.Type itemType = typeof(EquipBagData);
        PropertyInfo propertyInfo = itemType.GetProperty(propName);
        PropertyInfo propertyInfoBase = itemType.GetProperty(propName + "Base");
        int propVal = (int)propertyInfo.GetGetMethod().Invoke(m_equipBagData, null);
        int propBase = (int)propertyInfoBase.GetGetMethod().Invoke(m_equipBagData, null);
        if (propVal == 0)
        {
            Object.Destroy(detailItem.gameObject);
            return;
        }

        detailItem.setImg(true, "B_ShuXing2");
        // The color prefix is chosen by iQuality - 1, so quality 3 uses the third entry of
        // itemQualityFontColor.
        detailItem.setText2Label(true, Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + LanguageRead.TextById(propTitleId));
        detailItem.setValue3Label(true, Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + propVal);
        if (Singleton<GameData>.Instance.equipSign == 5)//居所
        {
            // For equipSign 5 the value is shown as "base-current", for example "40-55".
            string equipProp = Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + propBase + "-" + propVal;
            detailItem.setValue3Label(true, equipProp);
        }
    }

    /// <summary>
    /// Returns true after destroying the row when the equipment has no gems.
    /// </summary>
    bool HandleEmptyGem(GameObject go)
    {
        if (m_equipBagData.gemIconNames.Count == 0)
        {
            Object.Destroy(go);
            return true;
        }

        return false;
    }

    /// <summary>
    /// The slot count comes from gemIconNames, but the config ID is read from gems at the same
    /// index. The icon is chosen by the gem's first main attribute ID: 1 gives B_Gem1, 2 gives
    /// B_Gem3, 3 gives B_Gem2, 4 gives B_Gem4, and any other value falls back to B_Gem1.
    /// </summary>
    void ShowGemName(EquipDetailItem detailItem, int gemIndex)
    {
        if (m_equipBagData.gemIconNames.Count < gemIndex + 1)
        {
            Object.Destroy(detailItem.gameObject);
            return;
        }

        OBRANOR.Config.R2CfgItem itemData = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)m_equipBagData.gems[gemIndex]);
        string imageName = string.Empty;
        switch (itemData.mainAttrID1)
        {
            case 1:
                imageName = "B_Gem1";
                break;
            case 2:
                imageName = "B_Gem3";
                break;
            case 3:
                imageName = "B_Gem2";
                break;
            case 4:
                imageName = "B_Gem4";
                break;
            default:
                imageName = "B_Gem1";
                break;
        }

        string gemName = LanguageRead.TextById(itemData.lanNameID);
        detailItem.setImg(true, imageName);
        detailItem.setText1Label(true, gemName);
    }

    /// <summary>
    /// Shows the gem's first main attribute name and its configured value with a leading "+". Slots
    /// beyond the gem count are destroyed.
    /// </summary>
    void ShowGemProperty(EquipDetailItem detailItem, int gemIndex)
    {
        if (m_equipBagData.gemIconNames.Count < gemIndex + 1)
        {
            Object.Destroy(detailItem.gameObject);
            return;
        }

        OBRANOR.Config.R2CfgItem r2CfgItem = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)m_equipBagData.gems[gemIndex]);
        Dictionary<int, AttrData> _ = Singleton<GameData>.Instance.attrDictionary;
        string gemPropName = LanguageRead.TextById(_[r2CfgItem.mainAttrID1].strAttrName);
        detailItem.setText3Label(true, gemPropName);
        detailItem.setValue4Label(true, "+" + r2CfgItem.mainAttrVal1);
    }

    /// <summary>
    /// Removes the soul row when GameData.iRoleID is non-zero and differs from the player's account
    /// ID, when SoulSign finds no levelled soul record, when the equipment's iRoleId is 0, or when
    /// viewing from chat. Because SoulSign is false for every sign other than 1 and 2, signs 4 and
    /// 5 also lose all soul rows.
    /// </summary>
    bool HandleLockSoulEquip(GameObject go)
    {
        byte bodyType = (byte)m_equipBagData.iBodyPartType;
        if ((Singleton<GameData>.Instance.iRoleID != Singleton<GameData>.Instance.playerData.iAccId && Singleton<GameData>.Instance.iRoleID != 0) ||
            (!this.SoulSign(bodyType) ||
            m_equipBagData.iRoleId == 0 ||
            Singleton<GameData>.Instance.equipSign == 3))
        {
            Object.Destroy(go);
            return true;
        }

        return false;
    }

    /// <summary>
    /// The soul record comes from the player's list for sign 1 or the friend data for sign 2.
    /// HandleLockSoulEquip has already ensured it exists.
    /// </summary>
    void ShowSoulEquipInfo(EquipDetailItem detailItem)
    {
        byte bodyType = (byte)m_equipBagData.iBodyPartType;
        EquipSoulData soulData = null;
        if (Singleton<GameData>.Instance.equipSign == 1)
        {
            soulData = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyType];
        }
        else if (Singleton<GameData>.Instance.equipSign == 2)
        {
            soulData = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyType);
        }

        detailItem.setTitleLabel(true, LanguageRead.TextById("Basic_207"));
        detailItem.setValue5Label(true, "x" + soulData.lv);
        detailItem.setTipsBtn(true, bodyType);
    }

    /// <summary>
    /// The soul config key is bodyType * 100 + level; body type 3 at level 12 gives 312. The three
    /// penetration attributes are shown as plain numbers and all other attributes as percentages,
    /// so 0.05 becomes "+5%".
    /// </summary>
    void ShowSoulEquipMainAttr1(EquipDetailItem detailItem)
    {
        byte bodyType = (byte)m_equipBagData.iBodyPartType;
        EquipSoulData soulData = null;
        if (Singleton<GameData>.Instance.equipSign == 1)
        {
            soulData = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyType];
        }
        else if (Singleton<GameData>.Instance.equipSign == 2)
        {
            soulData = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyType);
        }

        int nIndex = bodyType * 100 + soulData.lv;
        OBRANOR.Config.R2CfgSoul r2CfgSoul = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoul>.dataMap.Get(nIndex);
        string attrName = AttrData.GetAttName((AttrEnum)r2CfgSoul.mainAttrID1);
        string attrValue = string.Empty;
        AttrEnum attrEnum = (AttrEnum)r2CfgSoul.mainAttrID1;
        if (attrEnum == AttrEnum.ATTR_ARM_PEN || attrEnum == AttrEnum.ATTR_PR_PEN || attrEnum == AttrEnum.ATTR_MR_PEN)
        {
            attrValue = "+" + (float)r2CfgSoul.mainAttrFixedVal1;
        }
        else
        {
            attrValue = "+" + r2CfgSoul.mainAttrFixedVal1 * 100f + "%";
        }

        detailItem.setImg(true, "B_HunQi");
        detailItem.setText1Label(true, attrName);
        detailItem.setValue2Label(true, attrValue);
    }

    /// <summary>
    /// Same as the first attribute but for the second one, and only when the soul record has
    /// isDoubleAttr set.
    /// </summary>
    void ShowSoulEquipMainAttr2(EquipDetailItem detailItem)
    {
        byte bodyType = (byte)m_equipBagData.iBodyPartType;
        EquipSoulData soulData = null;
        if (Singleton<GameData>.Instance.equipSign == 1)
        {
            soulData = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyType];
        }
        else if (Singleton<GameData>.Instance.equipSign == 2)
        {
            soulData = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyType);
        }

        if (soulData.isDoubleAttr == 0)
        {
            Object.Destroy(detailItem.gameObject);
            return;
        }

        int nIndex = bodyType * 100 + soulData.lv;
        OBRANOR.Config.R2CfgSoul r2CfgSoul = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoul>.dataMap.Get(nIndex);
        string attrName = AttrData.GetAttName((AttrEnum)r2CfgSoul.mainAttrID2);
        string attrValue = string.Empty;
        AttrEnum attrEnum = (AttrEnum)r2CfgSoul.mainAttrID2;
        if (attrEnum == AttrEnum.ATTR_ARM_PEN || attrEnum == AttrEnum.ATTR_PR_PEN || attrEnum == AttrEnum.ATTR_MR_PEN)
        {
            attrValue = "+" + (float)r2CfgSoul.mainAttrFixedVal2;
        }
        else
        {
            attrValue = "+" + r2CfgSoul.mainAttrFixedVal2 * 100f + "%";
        }

        detailItem.setImg(true, "B_HunQi");
        detailItem.setText1Label(true, attrName);
        detailItem.setValue2Label(true, attrValue);
    }

    /// <summary>
    /// Uses reallyLv instead of lv for the config key and shows only the amount above the fixed
    /// value (mainAttrVal1 - mainAttrFixedVal1). A reallyLv of 0 removes the row.
    /// </summary>
    void ShowActiveSoulEquipMainAttr1(EquipDetailItem detailItem)
    {
        byte bodyType = (byte)m_equipBagData.iBodyPartType;
        EquipSoulData soulData = null;
        if (Singleton<GameData>.Instance.equipSign == 1)
        {
            soulData = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyType];
        }
        else if (Singleton<GameData>.Instance.equipSign == 2)
        {
            soulData = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyType);
        }

        if (soulData.reallyLv == 0)
        {
            Object.Destroy(detailItem.gameObject);
            return;
        }

        int nIndex = bodyType * 100 + soulData.reallyLv;
        OBRANOR.Config.R2CfgSoul r2CfgSoul = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoul>.dataMap.Get(nIndex);
        string attrName = AttrData.GetAttName((AttrEnum)r2CfgSoul.mainAttrID1);
        string attrValue = string.Empty;
        AttrEnum attrEnum = (AttrEnum)r2CfgSoul.mainAttrID1;
        if (attrEnum == AttrEnum.ATTR_ARM_PEN || attrEnum == AttrEnum.ATTR_PR_PEN || attrEnum == AttrEnum.ATTR_MR_PEN)
        {
            attrValue = "+" + (r2CfgSoul.mainAttrVal1 - r2CfgSoul.mainAttrFixedVal1);
        }
        else
        {
            attrValue = "+" + (r2CfgSoul.mainAttrVal1 - r2CfgSoul.mainAttrFixedVal1) * 100f + "%";
        }

        detailItem.setImg(true, "B_HunQi_2");
        detailItem.setText1Label(true, attrName);
        detailItem.setValue2Label(true, attrValue);
    }

    /// <summary>
    /// Second-attribute version of the active bonus. It requires both a double-attribute soul and a
    /// non-zero reallyLv.
    /// </summary>
    void ShowActiveSoulEquipMainAttr2(EquipDetailItem detailItem)
    {
        byte bodyType = (byte)m_equipBagData.iBodyPartType;
        EquipSoulData soulData = null;
        if (Singleton<GameData>.Instance.equipSign == 1)
        {
            soulData = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyType];
        }
        else if (Singleton<GameData>.Instance.equipSign == 2)
        {
            soulData = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyType);
        }

        if (soulData.isDoubleAttr == 0)
        {
            Object.Destroy(detailItem.gameObject);
            return;
        }

        if (soulData.reallyLv == 0)
        {
            Object.Destroy(detailItem.gameObject);
            return;
        }

        int nIndex = bodyType * 100 + soulData.reallyLv;
        OBRANOR.Config.R2CfgSoul r2CfgSoul = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoul>.dataMap.Get(nIndex);
        string attrName = AttrData.GetAttName((AttrEnum)r2CfgSoul.mainAttrID2);
        string attrValue = string.Empty;
        AttrEnum attrEnum = (AttrEnum)r2CfgSoul.mainAttrID2;
        if (attrEnum == AttrEnum.ATTR_ARM_PEN || attrEnum == AttrEnum.ATTR_PR_PEN || attrEnum == AttrEnum.ATTR_MR_PEN)
        {
            attrValue = "+" + (r2CfgSoul.mainAttrVal2 - r2CfgSoul.mainAttrFixedVal2);
        }
        else
        {
            attrValue = "+" + (r2CfgSoul.mainAttrVal2 - r2CfgSoul.mainAttrFixedVal2) * 100f + "%";
        }

        detailItem.setImg(true, "B_HunQi_2");
        detailItem.setText1Label(true, attrName);
        detailItem.setValue2Label(true, attrValue);
    }

    /// <summary>
    /// Returns true after destroying the row when the equipment has no suit (ID 0).
    /// </summary>
    bool HandleNotSuit(GameObject go)
    {
        if (m_iSuitID == 0)
        {
            Object.Destroy(go);
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only when a soul record is found for this body part and its level is non-zero. Sign 1
    /// checks IsEquipSoulByBodyId before indexing the player's list, sign 2 asks the friend data,
    /// and every other sign finds no record.
    /// </summary>
    bool SoulSign(byte bodyType)
    {
        EquipSoulData soulData = null;

        if (Singleton<GameData>.Instance.equipSign == 1)
        {
            if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)bodyType))
            {
                soulData = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[bodyType];
            }
        }
        else if (Singleton<GameData>.Instance.equipSign == 2)
        {
            soulData = Singleton<GameData>.Instance.friendData.FindEquipSoulData(bodyType);
        }

        bool isSoul = false;
        if (soulData == null)
        {
            isSoul = false;
        }
        else if (soulData.lv == 0)
        {
            isSoul = false;
        }
        else
        {
            isSoul = true;
        }

        return isSoul;
    }

    /// <summary>
    /// equipIndex is 1-based. For a suit of 4 items, pieces 5 to 10 return false and their rows are
    /// destroyed.
    /// </summary>
    bool ShowSuitEquip(GameObject go, int suitID, int equipIndex)
    {
        if (suitID == 0)
        {
            return false;
        }

        OBRANOR.Config.R2CfgSuit r2CfgSuit = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSuit>.dataMap.Get(suitID);
        if (r2CfgSuit.item.Count < equipIndex)
        {
            return false;
        }

        OBRANOR.Config.R2CfgItem r2CfgItem = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(r2CfgSuit.item[equipIndex - 1]);

        string equipName = string.Empty;
        // Signs 3, 4 and 5 always show piece names in white. Sign 1 shows a piece in green when
        // the equipment's role wears it, sign 2 when the friend wears it, and any other sign
        // leaves the name empty.
        if (Singleton<GameData>.Instance.equipSign == 3 || Singleton<GameData>.Instance.equipSign == 4 || Singleton<GameData>.Instance.equipSign == 5)
        {
            equipName = ColorUtil.SetTextColor(LanguageRead.TextById(r2CfgItem.lanNameID), R2Color.White);
        }
		else if (Singleton<GameData>.Instance.equipSign == 1)
        {
            if (Singleton<GameData>.Instance.equipBagListData.IsequipOn(m_equipBagData.iRoleId, r2CfgItem.itemID))
            {
                equipName = ColorUtil.SetTextColor(LanguageRead.TextById(r2CfgItem.lanNameID), R2Color.Green);
            }
            else
            {
                equipName = ColorUtil.SetTextColor(LanguageRead.TextById(r2CfgItem.lanNameID), R2Color.White);
            }
        }
        else if (Singleton<GameData>.Instance.equipSign == 2)
        {
            if (Singleton<GameData>.Instance.friendData.isEquipOn(r2CfgItem.itemID))
            {
                equipName = ColorUtil.SetTextColor(LanguageRead.TextById(r2CfgItem.lanNameID), R2Color.Green);
            }
            else
            {
                equipName = ColorUtil.SetTextColor(LanguageRead.TextById(r2CfgItem.lanNameID), R2Color.White);
            }
        }

        go.GetComponent<EquipDetailItem>().setImg(true, "B_point");
        go.GetComponent<EquipDetailItem>().setText2Label(true, equipName);

        return true;
    }

    /// <summary>
    /// Bonus rows are keyed by suitID * 100 + piece count; suit 12 with 4 pieces gives 1204. A
    /// missing key, or a haveAttr value other than 1, returns false so the caller destroys the row.
    /// </summary>
    public bool ShowSuitAffectName(GameObject go, int suitID, int affectNum)
    {
        if (suitID == 0)
        {
            return false;
        }

        int AffectIndex = suitID * 100 + affectNum;
        if (!OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSuitAffect>.dataMap.ContainsKey(AffectIndex))
        {
            return false;
        }

        OBRANOR.Config.R2CfgSuitAffect r2CfgSuitAffect = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSuitAffect>.dataMap[AffectIndex];
        if (r2CfgSuitAffect.haveAttr != 1)
        {
            return false;
        }

        go.GetComponent<EquipDetailItem>().setText1Label(true, string.Format(LanguageRead.TextById("suit1002"), affectNum));

        return true;
    }

    /// <summary>
    /// Builds one text from up to three blocks, namely attribute bonuses, skill bonuses and the
    /// extra effect. The blocks are joined with newlines, and no leading newline is added when the
    /// text is still empty.
    /// </summary>
    public bool ShowSuitAffect(GameObject go, int suitID, int affectNum)
    {
        if (suitID == 0)
        {
            return false;
        }

        int affectIndex = suitID * 100 + affectNum;
        if (!OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSuitAffect>.dataMap.ContainsKey(affectIndex))
        {
            return false;
        }

        OBRANOR.Config.R2CfgSuitAffect r2CfgSuitAffect = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSuitAffect>.dataMap[affectIndex];
        if (r2CfgSuitAffect.haveAttr != 1)
        {
            return false;
        }

        string suitAffectStr = string.Empty;
        string tempStr = string.Empty;
        if (r2CfgSuitAffect.attr != null)
        {
            foreach (string attrstr in r2CfgSuitAffect.attr)
            {
                // Each attribute entry has the form "id,value", split at the first comma. Values
                // below 1 are treated as ratios, so "0.15" shows as "15%", while "200" is shown as
                // written.
                int index = attrstr.IndexOf(",");
                string sindex = attrstr.Substring(0, index);
                int AttrID = int.Parse(sindex);
                string AttrStr = LanguageRead.TextById(AttrData.AttNameDic[(AttrEnum)AttrID]);

                string temp = attrstr.Remove(0, index + 1);
                float val = float.Parse(temp);
                if (val < 1)
                {
                    temp = val * 100 + "%";
                }
                string str = string.Format(LanguageRead.TextById("suiteffect1001"), AttrStr, temp);
                if (0 == tempStr.Length)
                {
                    tempStr += str;
                }
                else
                {
                    tempStr = tempStr + "\n" + str;
                }
            }
            suitAffectStr += tempStr;
        }

        string suit_skilldesp = string.Empty;
        if (r2CfgSuitAffect.skill != null)
        {
            foreach (string skillstr in r2CfgSuitAffect.skill)
            {
                // Each skill entry has the form "skillId,text". The part after the comma goes into
                // the format string unchanged.
                int index = skillstr.IndexOf(",");
                string sindex = skillstr.Substring(0, index);
                int skillid = int.Parse(sindex);
                Dictionary<int, OBRANOR.Config.R2CfgSkill> skill = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkill>.dataMap;
                string skillname = LanguageRead.TextById(skill.Get(skillid).lanNameID);

                string val = skillstr.Remove(0, index + 1);
                string str = string.Format(LanguageRead.TextById("suiteffect1002"), skillname, val);
                if (0 == suit_skilldesp.Length)
                {
                    suit_skilldesp += str;
                }
                else
                {
                    suit_skilldesp = suit_skilldesp + "\n" + str;
                }
            }

            if (0 == suitAffectStr.Length)
            {
                suitAffectStr += suit_skilldesp;
            }
            else
            {
                suitAffectStr = suitAffectStr + "\n" + suit_skilldesp;
            }
        }
        //扩展属性
        string effectString = string.Empty;
        if (r2CfgSuitAffect.effect != 0)
        {
            Dictionary<int, OBRANOR.Config.R2CfgSuitEffectType> effectType = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSuitEffectType>.dataMap;
            int effectInex = r2CfgSuitAffect.effect;
            OBRANOR.Config.R2CfgSuitEffectType effect = effectType.Get(effectInex);
            // The effect rate is stored in hundredths of a percent; 1500 shows as "15%".
            string rate = string.Format("{0}%", effect.rate / 100f);
            int etype = effect.etype;
            // etype 1 shows param1 as a heal amount, while 2 and 3 look up a buff name through
            // param1 for the enemy and friendly texts. Any other etype produces empty effect text.
            if (etype == 1)   //治疗BUFF
            {
                string heal = effect.param1.ToString();
                effectString = string.Format(LanguageRead.TextById("suiteffect1006"), rate, heal);
            }
            else if (etype == 2)   //敌方BUFF
            {
                Dictionary<int, OBRANOR.Config.R2CfgBuff> buffTable = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgBuff>.dataMap;
                string enemyBuff = LanguageRead.TextById(buffTable.Get(effect.param1).lanNameID);
                effectString = string.Format(LanguageRead.TextById("suiteffect1005"), rate, enemyBuff);
            }
            else if (etype == 3)    //友方BUFF
            {
                Dictionary<int, OBRANOR.Config.R2CfgBuff> buffTable = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgBuff>.dataMap;
                string friendBuff = LanguageRead.TextById(buffTable.Get(effect.param1).lanNameID);
                effectString = string.Format(LanguageRead.TextById("suiteffect1004"), rate, friendBuff);
            }

            if (0 == suitAffectStr.Length)
            {
                suitAffectStr += effectString;
            }
            else
            {
                suitAffectStr = suitAffectStr + "\n" + effectString;
            }
        }

        // Number of worn pieces of this suit. It is 0 for signs 3, 4 and 5, so their bonuses
        // always show in white.
        int iNum = 0;

        if (Singleton<GameData>.Instance.equipSign == 3 || Singleton<GameData>.Instance.equipSign == 4 || Singleton<GameData>.Instance.equipSign == 5)
        {
            iNum = 0;
        }
        else if (Singleton<GameData>.Instance.equipSign == 1)
        {
            iNum = Singleton<GameData>.Instance.equipBagListData.suitNumOn(m_equipBagData.iRoleId, suitID);
        }
        else if (Singleton<GameData>.Instance.equipSign == 2)
        {
            iNum = Singleton<GameData>.Instance.friendData.suitNumOn(suitID);
        }

        // With 4 pieces worn, the bonuses for 2 and 4 pieces turn green and the bonus for 6 stays
        // white.
        if (iNum >= affectNum)
        {
            suitAffectStr = ColorUtil.SetTextColor(suitAffectStr, R2Color.Green);
        }
        else
        {
            suitAffectStr = ColorUtil.SetTextColor(suitAffectStr, R2Color.White);
        }

        go.GetComponent<EquipDetailItem>().setImg(true, "B_point");
        go.GetComponent<EquipDetailItem>().setText2Label(true, suitAffectStr);
        return true;
    }
}
