/*
 * Fills one equipment row prefab from the bag entry keyed by iEquipId, then sets up its button or
 * toggle according to type. Start calls ShowUI, so iEquipId and type must be set before Start
 * runs; ShowUI caches the entry that ChooseToggleUpdate later reads. The equipChange and
 * equipChoose rows act through gotoTransformWindow, which sends equip requests or opens the
 * transform window. Smelt rows keep GameData's shared equipSmeltKeyListCopy and
 * smeltChooseDictionary in step through SmeltChoose, with at most six picks. A positive
 * GameData.itemGuid makes equipChoose rows show stat differences against that item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class EquipChooseItem : MonoBehaviour {
	
	/// <summary>
	/// Entry cached by ShowUI; ChooseToggleUpdate reads it, so it stays null until ShowUI has run.
	/// </summary>
	private EquipBagData m_equipBagData;

	/// <summary>
	/// Set in Awake so SmeltChoose ignores its first call on each instance; only later calls change
	/// the smelt selection.
	/// </summary>
	private bool m_bFirst = true;

    // Use this for initialization
    void Awake()
    {
        m_bFirst = true;
    }

	void Start () {
		ShowUI();
	}
	
	/// <summary>
	/// Key into equipBagListData; smelt rows also store it in equipSmeltKeyListCopy and
	/// smeltChooseDictionary.
	/// </summary>
	public int iEquipId { get ; set ; }

    /// <summary>
    /// Decides whether the row shows GetBtn or ChooseToggle, and what gotoTransformWindow and
    /// SmeltChoose do.
    /// </summary>
    public EquipChooseItemType type { get ; set ; }

	/// <summary>
	/// True only for equipChoose rows while GameData.itemGuid is positive; decided anew on each
	/// ShowUI call.
	/// </summary>
	private bool m_bExchange;

	public void ShowUI()
	{
		Debug.Log("************************  EquipID:" + iEquipId + "*****************************");
		m_equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[iEquipId];
		// With no entry the method returns before touching any child, leaving the prefab as it is
		// and skipping the guide call at the end.
		if (m_equipBagData == null)
		{
			return;
		}
		
		// The seal frame shows while the item is sealed and the effect shows when it is unsealed;
		// either child may be missing.
		Transform tfEquipSeal = this.transform.FindChild("LeftBg/SealFrame");
		Transform tfEquipFx = this.transform.FindChild("LeftBg/SealFx");
		
		if (tfEquipSeal != null)
		{
			tfEquipSeal.gameObject.SetActive(m_equipBagData.IsInSeal);
		}
		if (tfEquipFx != null)
		{
			tfEquipFx.gameObject.SetActive(m_equipBagData.IsUnSeal);
		}
		
		UISprite uiSpriteEquipIcon = this.transform.FindChild("LeftBg/Icon").GetComponent<UISprite>();
		if (uiSpriteEquipIcon != null)
		{
			uiSpriteEquipIcon.spriteName = m_equipBagData.strIcon;
		}
		
		UISprite uiSpriteEquipIconKuang = this.transform.FindChild("LeftBg/IconKuang").GetComponent<UISprite>();
		if (uiSpriteEquipIconKuang != null)
		{
			// Quality is 1-based: iQuality 1 reads index 0 of itemQualityPicNames, and the same
			// offset picks the font colors below.
			uiSpriteEquipIconKuang.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[m_equipBagData.iQuality-1];
		}
		
		// There are four gem slots: slot i shows only if gems has at least i entries, and its
		// inner sprite shows only if that gem id is nonzero. For example, gems {5, 0} shows Gem1
		// with its icon and Gem2 as an empty frame, and hides Gem3 and Gem4.
		for (int i=1; i<=4; ++i)
		{
			UISprite uiSPriteEquipGemKuang = this.transform.FindChild("LeftBg/Gems/Gem" + i).GetComponent<UISprite>();
			if (uiSPriteEquipGemKuang != null)
			{
                if (i <= m_equipBagData.gems.Count)
                {
					uiSPriteEquipGemKuang.gameObject.SetActive(true);
					UISprite uiSpriteEquipGem = this.transform.FindChild("LeftBg/Gems/Gem" + i + "/Sprite").gameObject.GetComponent<UISprite>();
					if (m_equipBagData.gems[i - 1] != 0)
					{
						uiSpriteEquipGem.spriteName = m_equipBagData.gemIconNames[i - 1];
						uiSpriteEquipGem.gameObject.SetActive(true);
					}
					else
					{
						uiSpriteEquipGem.gameObject.SetActive(false);
					}
                }
                else
                {
					uiSPriteEquipGemKuang.gameObject.SetActive(false);
                }
				
            }
        }
		
		UILabel uiLabelEquipLv = transform.FindChild("LeftBg/EquipLv").GetComponent<UILabel>();
		if (uiLabelEquipLv != null)
		{
			uiLabelEquipLv.text = LanguageRead.TextById("Basic_302")+m_equipBagData.iLv.ToString();
		}
		
		UISprite uiSpriteJobType = this.transform.FindChild("LeftBg/Profession/Sprite").GetComponent<UISprite>();
		// Job type 0 hides the whole Profession node; any other value indexes careerIconName for
		// the icon.
		if (m_equipBagData.iJobType == 0)
		{
			uiSpriteJobType.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			uiSpriteJobType.transform.parent.gameObject.SetActive(true);
			uiSpriteJobType.spriteName = PlayerData.careerIconName[m_equipBagData.iJobType];
		}

        UILabel uiLabelPartBg = transform.FindChild("LeftBg/PartBg/PartType").GetComponent<UILabel>();
        if (uiLabelPartBg != null)
        {
			// The body part text id is 209 plus the part type, so iBodyPartType 3 reads
			// "Basic_212".
			uiLabelPartBg.text = LanguageRead.TextById("Basic_" + (209 + m_equipBagData.iBodyPartType));
        }
		
		UILabel uiLabelGradeBgName = transform.FindChild("LeftBg/GradeBg/Name").GetComponent<UILabel>();
		if (uiLabelGradeBgName != null)
		{
			uiLabelGradeBgName.text = LanguageRead.TextById("Basic_201");
		}
        UILabel uiLabelGradeBgValue = transform.FindChild("LeftBg/GradeBg/Value").GetComponent<UILabel>();
        if (uiLabelGradeBgValue != null)
        {
            uiLabelGradeBgValue.text = m_equipBagData.iScore.ToString();
        }
		
		UILabel uiLabelEquipName = transform.FindChild("EquipName").GetComponent<UILabel>();
		if (uiLabelEquipName != null)
		{
			uiLabelEquipName.text = Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality-1] + m_equipBagData.strName;
		}
        UILabel uiLabelStrengthLv = transform.FindChild("StrengthLv").GetComponent<UILabel>();
        if (uiLabelStrengthLv != null)
        {
            uiLabelStrengthLv.text = "+" + m_equipBagData.iStrenLv.ToString();
        }

		string strMainAtt = string.Empty;
		string strMainAttVal = string.Empty;

        // A positive second main attribute id shows a range, so values 10 and 20 give "[10-20]".
        // Otherwise the first attribute's name is looked up through attrDictionary and its single
        // value is shown.
        if (m_equipBagData.iMainAttrId2 > 0)
        {
			strMainAtt = LanguageRead.TextById("Basic_209");
            strMainAttVal = "[" + m_equipBagData.iMainAttrId1Val + "-" + m_equipBagData.iMainAttrId2Val + "]";
        }
        else
        {
			Dictionary<int, AttrData> dicAttrData = Singleton<GameData>.Instance.attrDictionary;
			strMainAtt = LanguageRead.TextById(dicAttrData[m_equipBagData.iMainAttrId1].strAttrName);
            strMainAttVal = m_equipBagData.iMainAttrId1Val.ToString();
        }

        UILabel uiLabelMainName = transform.FindChild("MainBg/MainName").GetComponent<UILabel>();
        if (uiLabelMainName != null)
        {
            uiLabelMainName.text = strMainAtt;
        }
        UILabel uiLabelMainValue = transform.FindChild("MainBg/MainValue").GetComponent<UILabel>();
        if (uiLabelMainValue != null)
        {
            uiLabelMainValue.text = strMainAttVal;
        }

        // Three parallel lists hold the names and values of the positive stats in STR, AGI, INT,
        // STA order, plus each stat's difference from the compared item when exchanging.
        // lstSecAttValTemp holds that item's four stats at fixed indexes 0 to 3.
        List<string> lstSecAttName = new List<string>();
        lstSecAttName.Clear();
        List<int> lstSecAttValue = new List<int>();
        lstSecAttValue.Clear();
        List<int> lstEvaluSecAttValue = new List<int>();
        lstEvaluSecAttValue.Clear();
        List<int> lstSecAttValTemp = new List<int>();
        lstSecAttValTemp.Clear();

        if (this.type == EquipChooseItemType.EquipChooseItemType_equipChoose && Singleton<GameData>.Instance.itemGuid > 0)
        {
            m_bExchange = true;
        }
        else
        {
            m_bExchange = false;
        }

        if (m_bExchange)
        {
            // The compared item is the one whose id gotoTransformWindow stored in itemGuid.
            EquipBagData equip = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.itemGuid];
            if (equip != null)
            {
                lstSecAttValTemp.Add(equip.iSTRValue);
                lstSecAttValTemp.Add(equip.iAGIValue);
                lstSecAttValTemp.Add(equip.iINTValue);
                lstSecAttValTemp.Add(equip.iSTAValue);
            }
		}

        // Only positive stats take a slot, so the rows stay packed: STR 0, AGI 10, INT 0, STA 5
        // puts AGI in Text1 and STA in Text2, and hides Text3 and Text4.
        int temp = 0;
        temp = m_equipBagData.iSTRValue;
        if (temp > 0)
        {
            lstSecAttValue.Add(temp);
            lstSecAttName.Add(LanguageRead.TextById("Basic_1"));

            if (m_bExchange)
            {
                // The difference is this item's value minus the compared item's value for the same
                // stat, so 30 against 25 gives 5.
                int iEval = temp - lstSecAttValTemp[0];
                lstEvaluSecAttValue.Add(iEval);
            }
        }
        temp = 0;
        temp = m_equipBagData.iAGIValue;
        if (temp > 0)
        {
            lstSecAttValue.Add(temp);
            lstSecAttName.Add(LanguageRead.TextById("Basic_2"));
            
            if (m_bExchange)
            {
                int iEval = temp - lstSecAttValTemp[1];
                lstEvaluSecAttValue.Add(iEval);
            }
        }
        temp = 0;
        temp = m_equipBagData.iINTValue;
        if (temp > 0)
        {
            lstSecAttValue.Add(temp);
			lstSecAttName.Add(LanguageRead.TextById("Basic_3"));
            
            if (m_bExchange)
            {
                int iEval = temp - lstSecAttValTemp[2];
                lstEvaluSecAttValue.Add(iEval);
            }
        }
        temp = 0;
        temp = m_equipBagData.iSTAValue;
        if (temp > 0)
        {
            lstSecAttValue.Add(temp);
			lstSecAttName.Add(LanguageRead.TextById("Basic_4"));
            
            if (m_bExchange)
            {
                int iEval = temp - lstSecAttValTemp[3];
                lstEvaluSecAttValue.Add(iEval);
            }
        }
		for (int i=1; i<5; ++i)
		{
			UILabel uiLabelSecAttName = transform.FindChild("FirstBg/Text" + i).GetComponent<UILabel>();
			UILabel uiLabelSecAttValue = transform.FindChild("FirstBg/Value" + i).GetComponent<UILabel>();
			
			// Slots past the number of positive stats are hidden.
			if (i > lstSecAttValue.Count)
			{
				uiLabelSecAttName.gameObject.SetActive(false);
				uiLabelSecAttValue.gameObject.SetActive(false);
			}
			else
			{
				uiLabelSecAttName.text = Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + lstSecAttName[i-1];
				uiLabelSecAttValue.text = Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + "+" + lstSecAttValue[i-1];

                if (m_bExchange)
                {
                    string s1 = Singleton<GameData>.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + "+" + lstSecAttValue[i - 1];
                    string s2;
                    // Negative differences show in red as "( -5 )", and zero or more show in green
                    // with a plus, as "( +5 )"; the value label then moves 80 units left.
                    if (lstEvaluSecAttValue[i-1] < 0)
                    {
                        s2 = "[dd0000]  ( " + lstEvaluSecAttValue[i-1] + " )";
                    }
                    else
                    {
                        s2 = "[13710f]  ( +" + lstEvaluSecAttValue[i-1] + " )";
                    }
                    uiLabelSecAttValue.text = s1 + s2;

                    Vector3 s3 = uiLabelSecAttValue.transform.localPosition;
                    uiLabelSecAttValue.transform.localPosition = new Vector3(s3.x - 80, s3.y, s3.z);
                }
			}
		}
        GameObject GetBtn = this.transform.FindChild("GetBtn").gameObject;
        GameObject ChooseToggle = this.transform.FindChild("ChooseToggle").gameObject;

        // The equipChange and equipChoose rows use GetBtn; smelt rows use the toggle instead.
        switch (this.type)
        {
            case EquipChooseItemType.EquipChooseItemType_equipChange:
            case EquipChooseItemType.EquipChooseItemType_equipChoose:
                GetBtn.SetActive(true);
                ChooseToggle.SetActive(false);
                break;
            case EquipChooseItemType.EquipChooseItemType_smeltChoose:
                // The toggle state comes from smeltChooseDictionary under the entry's iUId. Once
                // six items are picked, the toggles of unpicked rows are hidden so no seventh can
                // be chosen.
                GetBtn.SetActive(false);
                ChooseToggle.SetActive(true);
			
                //如果成功选中了或者已经选中了目标，改按钮可选
			bool _bValue = Singleton<GameData>.Instance.smeltChooseDictionary[m_equipBagData.iUId];
                UIToggle currentToggle = ChooseToggle.GetComponent<UIToggle>();
                currentToggle.value = _bValue;
                
                //如果6位空间已经选完，则将未选中的变灰
                if (Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count == 6 && _bValue == false)
                    ChooseToggle.SetActive(false);
                
                break;
            default:
                break;
        }

        /**************** 引导相关 ********************/
        GuideManager.Instance.BeginGuide(UIManager.WindowID.EquipChangeWindow);
        /**************** 引导相关 ********************/
	}

    /// <summary>
    /// Re-applies the smelt toggle state to a row already shown, for example after another row
    /// changes the shared selection. Unlike ShowUI, it also shows the toggle again when fewer than
    /// six items are picked or this row is picked. ShowUI must have run first.
    /// </summary>
    public void ChooseToggleUpdate()
    {
        GameObject ChooseToggle = this.transform.FindChild("ChooseToggle").gameObject;
        if (this.type == EquipChooseItemType.EquipChooseItemType_smeltChoose)
        {
            //如果成功选中了或者已经选中了目标，该按钮可选
			bool _bValue = Singleton<GameData>.Instance.smeltChooseDictionary[m_equipBagData.iUId];
            UIToggle currentToggle = ChooseToggle.GetComponent<UIToggle>();
            currentToggle.value = _bValue;
            //如果6位空间已经选完，等未选中的变灰(锁住)
            if (Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count == 6 && _bValue == false)
                ChooseToggle.SetActive(false);
            else
                ChooseToggle.SetActive(true);
        }
    }
    
    /// <summary>
    /// GetBtn handler: equipChange rows send an equip request, and equipChoose rows hand their id
    /// to the transform window.
    /// </summary>
    public void gotoTransformWindow()
    {
        switch (this.type)
        {
            case EquipChooseItemType.EquipChooseItemType_equipChange:
                // The player's own role equips directly. Otherwise the target is the mercenary
                // slot in the current queue whose roldId matches mercenaryRoleID.
                if (Singleton<GameData>.Instance.iRoleID == Singleton<GameData>.Instance.playerData.iAccId)
                {
					Singleton<EquipLogic>.Instance.SendWareEquip(Singleton<GameData>.Instance.iRoleID, this.iEquipId);
				}
				else
				{
					MercenaryQueueMember member = MercenaryData.CurQueueSlot;
					List<MercenarySlotInfo> lstSlotInfo = new List<MercenarySlotInfo>(member.SlotList);
					MercenarySlotInfo tempSlotInfo = lstSlotInfo.Find(delegate(MercenarySlotInfo info) {
						return	info.roldId == Singleton<GameData>.Instance.mercenaryRoleID;
					});
					
					// A missing slot, or a slot without a mercenary, shows the same red tip
					// instead of sending.
					if (tempSlotInfo != null)
					{
						if(tempSlotInfo.Ownmercnary == null)
						{
							TipsManager.Instance.ShowTips(LanguageRead.TextById("Merce_40021"), R2Color.Red);
						}
						else
						{
							Singleton<EquipLogic>.Instance.SendMercenarySlotEquip(Singleton<GameData>.Instance.mercenaryRoleID,1, this.iEquipId);
						}
					}
					else
					{
						TipsManager.Instance.ShowTips(LanguageRead.TextById("Merce_40021"), R2Color.Red);
					}
				}

                // The change window closes whether or not a request was sent.
                UIManager.Instance.removeWindowByName(UIManager.Instance.getWindow<EquipChangeWindow>().gameObject.name);
                Debug.Log("change equip");
                break;
            case EquipChooseItemType.EquipChooseItemType_equipChoose:
                // Later ShowUI calls on equipChoose rows compare against this item while itemGuid
                // stays positive.
                Singleton<GameData>.Instance.itemGuid = this.iEquipId;
                UIManager.Instance.openDialogWindow<TransformWindow>();
                UIManager.Instance.removeWindowByName(UIManager.Instance.getWindow<TransfChsWindow>().gameObject.name);
                Debug.Log("gotoTransformWindow");
                break;
            default:
                break;
        }
    }
	
    /// <summary>
    /// Toggle handler for smelt rows; it keeps the shared pick list and flag dictionary in step.
    /// </summary>
    public void SmeltChoose()
    {
        if (m_bFirst)
        {
            m_bFirst = false;
            return;
        }
		
        if (this.type == EquipChooseItemType.EquipChooseItemType_smeltChoose)
        {
            UIToggle tog = this.transform.FindChild("ChooseToggle").GetComponent<UIToggle>();
            // Picking adds the id only while fewer than six are stored; at six, GameData is left
            // unchanged. Unpicking removes the first matching id and clears its flag.
            if (tog.value == true)
            {
                if (Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count < 6)
                {
                    Singleton<GameData>.Instance.equipSmeltKeyListCopy.Add(this.iEquipId);
                    Singleton<GameData>.Instance.smeltChooseDictionary[this.iEquipId] = true;
                }
            }
            else
            {
                for (int i = 0; i < Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count; i++)
                {
                    if (Singleton<GameData>.Instance.equipSmeltKeyListCopy[i] == this.iEquipId)
                    {
                        Singleton<GameData>.Instance.equipSmeltKeyListCopy.RemoveAt(i);
                        Singleton<GameData>.Instance.smeltChooseDictionary[this.iEquipId] = false;
                        break;
                    }
                }
            }
            // The search starts at the parent. It then refreshes the item list and the count in
            // SmeltChsWindow.
            AddSmeltChooseItem addSmeltChooseItem = this.transform.parent.GetComponentInParent<AddSmeltChooseItem>();
            if (addSmeltChooseItem != null)
            {
                addSmeltChooseItem.TabUpdateItems();
            }
			
            Singleton<UIManager>.Instance.getWindow<SmeltChsWindow>().SetNum();
        }
    }
}
