/*
 * Drives the equipment upgrade window, which has three tabs: strengthening, gem inlay and
 * attribute refining. Awake loads the selected equipment from the shared game data. Each tab's
 * Show method redraws its panels from that record and stores the current tab in tabType, so that
 * the UpdatePackEquip event can redraw that same tab. Button presses are routed by object name in
 * buttonEventBase, which checks costs and selections before sending requests through EquipLogic.
 * The refining tab keeps its checkbox state in m_attrChoose and the pending server preview in
 * m_attrPreviewData, and its result panel blocks tab switching and closing until the player
 * confirms.
 */
using UnityEngine;
using System.Collections;
using LanveTo;
using System.Collections.Generic;
using OBRANOR.Config;
using OBRANOR;
using System;
using System.Linq;

/// <summary>
/// The equipment record is looked up again by m_equipID in every panel method, so each redraw
/// reflects the latest data after a server update.
/// </summary>
public class TransformWindow : WindowBase
{
	/// <summary>
	/// 3个Tab的UIToggle.
	/// </summary>
	public UIToggle[] toggles;
	/// <summary>
	/// Only these two toggles feed the defType property; when neither is on, gold is used.
	/// </summary>
	public UIToggle coinCostToggle;
	public UIToggle diamondCostToggle;

	/// <summary>
	/// The cost labels are filled by BottomObj3_1Show: gold is equipment level times 1000, and
	/// diamonds are a fixed 20.
	/// </summary>
	public UILabel coinCostLabel;
	public UILabel diamondCostLabel;

	/// <summary>
	/// This is the key of the selected item, taken from GameData.Instance.itemGuid in Awake and
	/// sent with every strengthen, hole, gem and refine request.
	/// </summary>
	private int m_equipID;
	private EquipBagData m_equipBagData;
	/// <summary>
	/// This is the maximum number of attributes that may be ticked for refining, set from quality
	/// in Awake: blue 1, purple 2, orange and darkgreen 3. Any other quality leaves it at 0, and
	/// then attrCoverShow covers every checkbox.
	/// </summary>
	private int m_effectNum;
	private AttrPreviewData m_attrPreviewData;
	/// <summary>
	/// These are round counters from the last refine response. When they are equal and above zero,
	/// the discard button also clears the local preview.
	/// </summary>
	private byte m_endRound;
	private byte m_totalRound;
	private int BottomObj3_2Instruction_num; //BottomObj3_2/Instruction话语的替换参数,BottomObj3_2InstructionShow方法可修改
	/// <summary>
	/// BottomObj2Show replaces this with the equipment's own gem list, so it holds the same list
	/// object as the record. A count below 4 means the later holes are still locked, and an entry
	/// of 0 means an open hole with no gem.
	/// </summary>
	private List<short> m_gems = new List<short>();
	/// <summary>
	/// This is the hole that OpenHole will pay for. gemClicCallback sets it to the next locked
	/// hole, not the clicked one.
	/// </summary>
	private int m_holeID = 1;
	/// <summary>
	/// These flags record whether the last BottomObj1Show found enough strengthening stones and
	/// enough gold. StrenthBtn checks them, in that order, before sending a request.
	/// </summary>
	private bool m_bStrengthJinhuaSign = true; 
	private bool m_bStrengthJinbiSign = true; 
	/// <summary>
	/// Each entry holds one of four states: 1 means ticked, 0 means free, -1 means the equipment
	/// has no base value for that attribute, and -2 means it is blocked because the pick limit is
	/// reached. Both -1 and -2 show a cover over the checkbox.
	/// </summary>
	private int[] m_attrChoose = new int[] { 0, 0, 0, 0 }; //跳转到选择洗练的属性界面里面的选择信息，对应 力量，敏捷，智力，耐力
	/// <summary>
	/// The first call to each tab's Show method only clears its flag here and draws nothing.
	/// </summary>
	private bool[] m_tabFirstSign = new bool[] { true, true, true }; //3个窗口第一次进入的标记
	private bool[] m_UIToggleFirstSign = new bool[] { true, true, true, true }; //跳转到选择洗练的属性界面里面的4个toggle的第一次标志
	/// <summary>
	/// This returns the refine cost type from the two cost toggles, with coin taking priority and
	/// gold as the fallback.
	/// </summary>
	DefType defType { get { if (coinCostToggle.value) return DefType.DefType_gold; if (diamondCostToggle.value) return DefType.DefType_diamond; return DefType.DefType_gold; } }

	//当前面板的类型
	int tabType = 1;//1:强化             2:镶嵌            			3:炫彩

	/// <summary>
	/// This throws if the item key is absent from the equipment list, because the lookup is not
	/// guarded.
	/// </summary>
	void Awake()
	{
		try
		{
			m_equipID = GameData.Instance.itemGuid;
			m_equipBagData = GameData.Instance.equipBagListData.m_equipBagListData[m_equipID];
			
			// iQuality is used 1-based elsewhere, where iQuality - 1 indexes the quality sprite
			// and colour arrays.
			switch ((ItemQualityType)m_equipBagData.iQuality)
			{
				case ItemQualityType.ItemQualityType_blue:
					m_effectNum = 1;
					break;
				case ItemQualityType.ItemQualityType_purple:
					m_effectNum = 2;
					break;
				case ItemQualityType.ItemQualityType_orange:
					m_effectNum = 3;
					break;
                case ItemQualityType.ItemQualityType_darkgreen:
                    m_effectNum = 3;
                    break;
					
			}
		}
		catch (Exception ex)
		{
			throw new Exception(ex.Message);
		}
		m_bStrengthJinhuaSign = true;
		m_bStrengthJinbiSign = true      ;
	}

	/// <summary>
	/// The refining result panel starts hidden, so the tab methods' checks for an unsaved result
	/// pass.
	/// </summary>
	void Start()
	{
		GameObject BottomObj3_2 = transform.FindChild("BottomObj3/BottomObj3_2").gameObject;
		BottomObj3_2.SetActive(false);
		// Because m_tabFirstSign[0] is still set, this call only consumes the first-call flag.
		// tabType is then set to 1 explicitly.
		StengthShow();
		tabType = 1;

		//开始强化的指引
		GuideManager.Instance.BeginGuide(UIManager.WindowID.TransformWindow);
	}

	/// <summary>
	/// The handler is added here and removed both in OnDisable and in doDestroy, so a disabled
	/// window does not redraw.
	/// </summary>
	void OnEnable()
	{
		//注册UpdatePackEquip事件
		EventManager.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateInlayUIHandel);
	}

	void OnDisable()
	{
		//注销UpdatePackEquip事件
		EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateInlayUIHandel);
	}

	public override void doDestroy()
	{
		base.doDestroy();
		EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateInlayUIHandel);
	}

	/// <summary>
	/// This redraws whichever tab tabType names, so equipment changes from the server refresh only
	/// the visible tab.
	/// </summary>
	private void UpdateInlayUIHandel(params object[] par)
	{
		switch (tabType)
		{
			//强化
			case 1:
				StengthShow();
				break;
			//镶嵌
			case 2:
				InlayShow();
				break;
			//炫彩
			case 3:
				GorgeousShow();
				break;
		}
	}

	protected override bool HandlesOwnClose
	{
		get { return true; }
	}

	/// <summary>
	/// The feature-unlock check comes first in each branch; if it shows a tip, the press is
	/// ignored.
	/// </summary>
	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase(go);
		switch (go.name)
		{
			case "StrenthBtn"://强化按钮
				if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_EQUIP_STRENGTHEN)) return;

				// Running out of stones takes priority. The confirm box offers to close this
				// window and the detail window and open the battle window, while running out of
				// gold only shows the gold tip.
				if (m_bStrengthJinhuaSign == false)
				{
					MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Transform2,
						LanguageRead.TextById("EquipTransform2015"),
						LanguageRead.TextById("EquipTransform2016"),
						delegate(bool ok)
						{
							if (ok)
							{
								UIManager.Instance.removeWindow(this);
								UIManager.Instance.removeWindow<EquipDetailWindow>();
								UIManager.Instance.openWindow<BattleWindow>(
								delegate(BattleWindow c)
								{
									c.DefulteElite();
								});
							}
						});
				}
				else if (m_bStrengthJinbiSign == false)
				{
					MsgBoxMgr.Instance.GoldNotEnouthTips();
				}
				else
				{
					EquipLogic.Instance.SendStrengthenEquip(m_equipID);
				}
				break;
			case "Gem1Bg"://宝石1
				if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_EQUIP_STONE_INLAY)) return;
				gemClicCallback(1);
				break;
			case "Gem2Bg"://宝石2
				if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_EQUIP_STONE_INLAY)) return;
				gemClicCallback(2);
				break;
			case "Gem3Bg"://宝石3
				if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_EQUIP_STONE_INLAY)) return;
				gemClicCallback(3);
				break;
			case "Gem4Bg"://宝石4
				if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_EQUIP_STONE_INLAY)) return;
				gemClicCallback(4);
				break;
			case "GoldBtn"://炫彩_金币
				if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_XUAN_CAI)) return;

				// The gold and diamond refines need at least one attribute ticked (entry 1). The
				// dialog then gets m_attrChoose through GoldBtnCallback or DiamondBtnCallback.
				bool goldStatChosen = false;
				for (int i = 0; i < m_attrChoose.Length; i++)
				{
					if (m_attrChoose[i] == 1)
					{
						goldStatChosen = true;
						break;
					}
				}

				if (goldStatChosen)
				{
					UIManager.Instance.openDialogWindow<DeftNumsWindow>(GoldBtnCallback);
				}
				else
				{
					TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3012"));
				}
				break;
			case "DiamondBtn"://炫彩_钻石
				if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_XUAN_CAI)) return;

				bool diamondStatChosen = false;
				for (int i = 0; i < m_attrChoose.Length; i++)
				{
					if (m_attrChoose[i] == 1)
					{
						diamondStatChosen = true;
						break;
					}
				}

				if (diamondStatChosen)
				{
					UIManager.Instance.openDialogWindow<DeftNumsWindow>(DiamondBtnCallback);
				}
				else
				{
					TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3012"));
				}
				break;
			case "TransformButton":	//随机
				if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_XUAN_CAI)) return;

				// A random refine ignores the checkboxes. EquipLogic picks the attribute list, and
				// the cost type comes from defType.
				List<short> attrChoose = EquipLogic.Instance.RandomRefreshAttrChoose();
				EquipLogic.Instance.RefreshEquip(1, defType, attrChoose);
				break;

			case "MoreTransformButton"://多次
				if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_XUAN_CAI_DOUBLE)) return;

				UIManager.Instance.openDialogWindow<DeftNumsWindow>(MultiRefreshWinCallback);
				break;
			case "UnSaveBtn"://放弃
				// When every round has been received (for example 5 of 5), the preview is cleared
				// and the refining panels are redrawn before the discard request (0) is sent.
				// Otherwise only the request is sent.
				if (m_totalRound > 0 && m_totalRound == m_endRound)
				{
					clearTemporaryData();
					BottomObj3Show();
					BottomObj3_1Show();
					EquipLogic.Instance.SendSaveRefreshAttr(m_equipID, 0);
				}
				else
				{
					EquipLogic.Instance.SendSaveRefreshAttr(m_equipID, 0);
				}
				break;
			case "SaveBtn"://保存
				EquipLogic.Instance.SendSaveRefreshAttr(m_equipID, 1);
				break;
			case "CloseBtn":
				// If an unsaved refining result is on screen, closing needs confirmation.
				// Otherwise the window is removed at once.
				GameObject BottomObj3_2 = transform.FindChild("BottomObj3/BottomObj3_2").gameObject;
				if (BottomObj3_2.activeSelf == true)
				{
					MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Transform2,
						  LanguageRead.TextById("Basic_301"),
						  LanguageRead.TextById("EquipTransform3013"),
						  delegate(bool ok)
						  {
							  if (ok)
							  {
								  UIManager.Instance.removeWindowByName(this.gameObject.name);
							  }
						  });
				}
				else
				{
					UIManager.Instance.removeWindowByName(this.gameObject.name);
				}
				break;
		}
	}

	/// <summary>
	/// The dialog gets the same m_attrChoose array object, not a copy, so changes it makes are seen
	/// here. maxAttr limits it to m_effectNum picks.
	/// </summary>
	public void MultiRefreshWinCallback(DeftNumsWindow arg)
	{
		arg.defType = defType;
		arg.maxAttr = m_effectNum;
		arg.m_attrChoose = m_attrChoose;
	}

	/// <summary>
	/// This and DiamondBtnCallback fix the cost type instead of reading the toggles, then tell the
	/// dialog to draw.
	/// </summary>
	public void GoldBtnCallback(DeftNumsWindow arg)
	{
		arg.defType = DefType.DefType_gold;
		arg.m_attrChoose = m_attrChoose;
        arg.UIShow();
	}

	public void DiamondBtnCallback(DeftNumsWindow arg)
	{
		arg.defType = DefType.DefType_diamond;
		arg.m_attrChoose = m_attrChoose;
        arg.UIShow();
	}

	//点击宝石栏回调
	public void gemClicCallback(int gemBgType)
	{
		// A slot number above the gem count is locked. The popup then opens the next locked hole:
		// with 1 open hole, clicking slot 4 sets m_holeID to 2. For an open slot, a 0 entry opens
		// gem selection, and any other value sends a request to remove that gem id.
		if (m_gems.Count < gemBgType)
		{
			m_holeID = m_gems.Count + 1;
			UIManager.Instance.openDialogWindow<CommonPopWindow>(OpenPopwindow);
		}
		else
		{
			//镶嵌时此时有宝石 和 没有宝石
			if (m_gems[gemBgType - 1] == 0)
			{
				UIManager.Instance.openDialogWindow<ChooseGemsWindow>();
			}
			else
			{
				EquipLogic.Instance.SendGemOff(m_equipID, m_gems[gemBgType - 1]);
			}
		}
	}

	public void OpenPopwindow(CommonPopWindow arg1)
	{
		arg1.type = commonPopType.commonPopType_type2;
		arg1.m_holeID = m_holeID;
		arg1.UiSHow();
	}

	/// <summary>
	/// Hole 1 is paid in gold (equipment level × 1000, so 30000 at level 30). Holes 2 to 4 each
	/// need at least one of the consumable listed for them. When the check fails, a tip is shown
	/// and nothing is sent.
	/// </summary>
	public void OpenHole()
	{
		switch (m_holeID)
		{
			case 1:
				if (GameData.Instance.playerData.iGold < m_equipBagData.iLv * 1000)
				{
					MsgBoxMgr.Instance.GoldNotEnouthTips();
					TipsManager.Instance.ShowTips(LanguageRead.TextById("err1003"));
					return;
				}
				break;
			case 2:
				if (GameData.Instance.consumeItemBagListData.findItemNumByItemID(10013) == 0)
				{
					TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3016"));
					return;
				}
				break;
			case 3:
				if (GameData.Instance.consumeItemBagListData.findItemNumByItemID(10014) == 0)
				{
					TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3015"));
					return;
				}
				break;
			case 4:
				if (GameData.Instance.consumeItemBagListData.findItemNumByItemID(10015) == 0)
				{
					TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3014"));
					return;
				}
				break;
		}
		EquipLogic.Instance.SendEquipOpenHole(m_equipID);
	}

	//强化界面
	public void StengthShow()
	{
		// While a refining result is open, the player must confirm leaving. On OK the result panel
		// is hidden, this method runs again, and the strengthen toggle is set.
		if (m_tabFirstSign[0])
		{
			m_tabFirstSign[0] = false;
			return;
		}

		GameObject BottomObj3_2 = transform.FindChild("BottomObj3/BottomObj3_2").gameObject;
		if (BottomObj3_2.activeSelf == true)
		{
			MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Transform2,
				LanguageRead.TextById("Basic_301"),
				LanguageRead.TextById("EquipTransform3013"),
				delegate(bool ok)
				{
					if (ok)
					{
						BottomObj3_2.SetActive(false);
						StengthShow();
						toggles[0].value = true;
					}
				});
			// Until the confirmation, the tab toggles are reset to the current tabType so that the
			// switch does not appear to have happened.
			ShowToggle();
			return;
		}
		Contain1Show();
		Contain2Show();

		BottomObj1Show();
		BottomObj2Hide();
		BottomObj3Hide();
		tabType = 1;
	}

	//镶嵌界面
	public void InlayShow()
	{
		if (m_tabFirstSign[1])
		{
			m_tabFirstSign[1] = false;
			return;
		}

		// If inlay is still locked, the unlock tip is shown and the toggles revert to the current
		// tab.
		if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_EQUIP_STONE_INLAY))
		{
			ShowToggle();
			return;
		}
		GameObject BottomObj3_2 = transform.FindChild("BottomObj3/BottomObj3_2").gameObject;
		if (BottomObj3_2.activeSelf == true)
		{
			MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Transform2,
				LanguageRead.TextById("Basic_301"),
				LanguageRead.TextById("EquipTransform3013"),
				delegate(bool ok)
				{
					if (ok)
					{
						BottomObj3_2.SetActive(false);
						InlayShow();
						toggles[1].value = true;
					}
				});
			ShowToggle();
			return;
		}

		Contain1Show();
		Contain2Show();

		BottomObj1Hide();
		BottomObj2Show();
		BottomObj3Hide();
		tabType = 2;
	}

	//炫彩界面
	public void GorgeousShow()
	{
		if (m_tabFirstSign[2])
		{
			m_tabFirstSign[2] = false;
			return;
		}

		if (GameLogic.ShowFuncEnableTip(MSG_GUIDE.MSG_GUIDE_XUAN_CAI))
		{
			ShowToggle();
			return;
		}
		// Unlike the other two tabs, switching here while a result is shown does nothing. The
		// preview is then cleared, so the refining panel opens without an old comparison.
		GameObject BottomObj3_2 = transform.FindChild("BottomObj3/BottomObj3_2").gameObject;
		if (BottomObj3_2.activeSelf == true)
		{
			return;
		}
		// clearTemporaryData must run before BottomObj3Show, which compares against
		// m_attrPreviewData. BottomObj3Show must also run before BottomObj3_1Show, which relies on
		// the -1 entries it writes.
		clearTemporaryData();

		Contain1Show();
		Contain2Hide();

		BottomObj1Hide();
		BottomObj2Hide();
		BottomObj3Show();

		BottomObj3_1Show();

		tabType = 3;
	}

	/// <summary>
	/// 设置对应tab的Toggle的选择状态
	/// </summary>
	void ShowToggle()
	{
		// This marks only the toggle at index tabType - 1, so tab 2 selects toggles[1], and every
		// other toggle is turned off.
		for (int i = 0; i < toggles.Length; i++)
		{
			if (i == tabType - 1)
			{
				toggles[i].value = true;
			}
			else
			{
				toggles[i].value = false;
			}
		}
	}

	/// <summary>
	/// This returns without drawing if the equipment entry is null. The label lookups below assume
	/// the child objects exist, because FindChild is not null-checked before GetComponent.
	/// </summary>
	public void Contain1Show()
	{
		//装备显示数据
		m_equipBagData = GameData.Instance.equipBagListData.m_equipBagListData[m_equipID];
		if (m_equipBagData == null) return;
		GameObject Contain1 = transform.FindChild("Contain1").gameObject;
		Contain1.SetActive(true);
		//icon
		UISprite icon = transform.FindChild("Contain1/Icon").GetComponent<UISprite>();
		if (icon != null)
		{
			icon.spriteName = m_equipBagData.strIcon;
		}
		//iconkuang
		UISprite iconKuang = transform.FindChild("Contain1/IconKuang").GetComponent<UISprite>();
		if (iconKuang != null)
		{
			// Quality indexes the frame sprite table from 1, so quality 1 uses entry 0.
			iconKuang.spriteName = GameData.Instance.itemQualityPicNames[m_equipBagData.iQuality - 1];
		}
		//装备等级
		UILabel equipLv = transform.FindChild("Contain1/EquipLv").GetComponent<UILabel>();
		if (equipLv != null)
		{
			equipLv.text = LanguageRead.TextById ("Basic_302") + m_equipBagData.iLv.ToString();
		}
		//装备名字
		UILabel equipName = transform.FindChild("Contain1/NameBg/EquipName").GetComponent<UILabel>();
		if (equipName != null)
		{
			equipName.text = GameData.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + m_equipBagData.strName;
		}
		//强化等级
		UILabel strengthLv = transform.FindChild("Contain1/NameBg/StrengthLv").GetComponent<UILabel>();
		if (strengthLv != null)
		{
			strengthLv.text = "+" + m_equipBagData.iStrenLv.ToString();
		}
		//职业icon
		UISprite careerIcon = transform.FindChild("Contain1/Profession/Sprite").GetComponent<UISprite>();
		if (m_equipBagData.iJobType == 0)
		{
			careerIcon.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			careerIcon.transform.parent.gameObject.SetActive(true);
			careerIcon.spriteName = PlayerData.careerIconName[m_equipBagData.iJobType];
		}
		//部位类型
		UILabel partType = transform.FindChild("Contain1/PartBg/PartType").GetComponent<UILabel>();
		if (partType != null)
		{
			// The body-part text key is "Basic_" plus 209 plus the part type, so part 3 reads
			// "Basic_212".
			partType.text = LanguageRead.TextById ("Basic_" + (209 + m_equipBagData.iBodyPartType).ToString ());
		}
		//装备评分
		UILabel scoreLabel = transform.FindChild("Contain1/GradeBg/Name").GetComponent<UILabel>();
		if (scoreLabel != null)
		{
			scoreLabel.text = LanguageRead.TextById ("Basic_201");
		}
		UILabel scoreValue = transform.FindChild("Contain1/GradeBg/Value").GetComponent<UILabel>();
		if (scoreValue != null)
		{
			scoreValue.text = m_equipBagData.iScore.ToString();
		}
		//装备主属性
		string mainAttrName = string.Empty;
		string mainAttrValue = string.Empty;
		// A second main attribute id makes this a range: it is shown as "[min-max]" under a fixed
		// name. Otherwise the name of the single attribute comes from the attribute dictionary.
		if (m_equipBagData.iMainAttrId2 > 0)
		{
			mainAttrName = LanguageRead.TextById ("Basic_209");
			mainAttrValue = "[" + m_equipBagData.iMainAttrId1Val + "-" + m_equipBagData.iMainAttrId2Val + "]";
		}
		else
		{
			Dictionary<int, AttrData> attrDicts = GameData.Instance.attrDictionary;
			mainAttrName = LanguageRead.TextById(attrDicts[m_equipBagData.iMainAttrId1].strAttrName);
			mainAttrValue = m_equipBagData.iMainAttrId1Val.ToString();
		}
		UILabel mainName = transform.FindChild("Contain1/MainName").GetComponent<UILabel>();
		if (mainName != null)
		{
			mainName.text = mainAttrName;
		}
		UILabel mainValue = transform.FindChild("Contain1/MainValue").GetComponent<UILabel>();
		if (mainValue != null)
		{
			mainValue.text = mainAttrValue;
		}

		// The seal frame follows IsInSeal and the seal effect follows IsUnSeal, each set
		// independently.
		if (m_equipBagData != null)
		{
			Transform SealFrame = transform.FindChild("Contain1/SealFrame");
			Transform SealFx = transform.FindChild("Contain1/SealFx");
			
			if (SealFrame != null)
				SealFrame.gameObject.SetActive(m_equipBagData.IsInSeal);
			if (SealFx != null)
				SealFx.gameObject.SetActive(m_equipBagData.IsUnSeal);
		}
	}

	public void Contain1Hide()
	{
		GameObject Contain1 = transform.FindChild("Contain1").gameObject;
		Contain1.SetActive(false);
	}

	/// <summary>
	/// The four stats are collected in order (strength, agility, intellect, stamina), keeping only
	/// those above zero. They fill label slots 1 to 4 without gaps, so with only strength and
	/// stamina, slot 2 shows stamina.
	/// </summary>
	public void Contain2Show()
	{
		//装备基础属性
		m_equipBagData = GameData.Instance.equipBagListData.m_equipBagListData[m_equipID];
		if (m_equipBagData == null) return;
		GameObject Contain2 = transform.FindChild("Contain2").gameObject;
		Contain2.SetActive(true);
		List<string> attrName = new List<string> { };
		attrName.Clear();
		List<int> attrValue = new List<int> { };
		attrValue.Clear();
		//力量
		int iSTRValue = 0;
		iSTRValue = m_equipBagData.iSTRValue;
		if (iSTRValue > 0)
		{
			attrValue.Add(iSTRValue);
			attrName.Add(LanguageRead.TextById("Basic_1"));
		}
		//敏捷
		int iAGIValue = 0;
		iAGIValue = m_equipBagData.iAGIValue;
		if (iAGIValue > 0)
		{
			attrValue.Add(iAGIValue);
			attrName.Add(LanguageRead.TextById("Basic_2"));
		}
		//智力
		int iINTValue = 0;
		iINTValue = m_equipBagData.iINTValue;
		if (iINTValue > 0)
		{
			attrValue.Add(iINTValue);
			attrName.Add(LanguageRead.TextById("Basic_3"));
		}
		//耐力
		int iSTAValue = 0;
		iSTAValue = m_equipBagData.iSTAValue;
		if (iSTAValue > 0)
		{
			attrValue.Add(iSTAValue);
			attrName.Add(LanguageRead.TextById("Basic_4"));
		}
		//显示装备基础属性
		for (int i = 1; i < 5; i++)
		{
			UILabel attrNameLabel = transform.FindChild("Contain2/Text" + i).GetComponent<UILabel>();
			UILabel attrValueLabel = transform.FindChild("Contain2/Value" + i).GetComponent<UILabel>();
			// Slots past the number of positive stats are hidden. The else branch does not turn
			// them back on.
			if (i > attrValue.Count)
			{
				attrNameLabel.gameObject.SetActive(false);
				attrValueLabel.gameObject.SetActive(false);
			}
			else
			{
				attrNameLabel.text = attrName[i - 1];
				attrValueLabel.text = "+" + attrValue[i - 1];
			}
		}
	}

	public void Contain2Hide()
	{
		GameObject Contain2 = transform.FindChild("Contain2").gameObject;
		Contain2.SetActive(false);
	}

	/// <summary>
	/// This draws the strengthen panel and refreshes both cost flags that StrenthBtn relies on.
	/// </summary>
	public void BottomObj1Show()
	{
		m_equipBagData = GameData.Instance.equipBagListData.m_equipBagListData[m_equipID];
		if (m_equipBagData == null) return;
		GameObject BottomObj1 = transform.FindChild("BottomObj1").gameObject;
		BottomObj1.SetActive(true);
		//强化的属性名字
		string attrName = string.Empty;
		if (m_equipBagData.iMainAttrId2 > 0)
		{
			attrName = LanguageRead.TextById ("Basic_209");
		}
		else
		{
			Dictionary<int, AttrData> attrDicts = GameData.Instance.attrDictionary;
			attrName = LanguageRead.TextById(attrDicts[m_equipBagData.iMainAttrId1].strAttrName);
		}
		UILabel strenthName = transform.FindChild("BottomObj1/StrenthName").GetComponent<UILabel>();
		if (strenthName != null)
		{
			strenthName.text = attrName;
		}
		//强化一次的进度
		int strenLv = m_equipBagData.iStrenLv;
		R2CfgStrengthen cfgStrengthen = R2ConfigBase<int, R2CfgStrengthen>.dataMap.Get<int, R2CfgStrengthen>(strenLv);
		// The per-strengthen gain is shown as a rounded percentage. For example, 0.125 becomes
		// 12.5, which rounds away from zero to 13.
		float strenRate = cfgStrengthen.strenRate_onetime[m_equipBagData.iQuality - 1] * 100;
		int progress = (int)Math.Round(strenRate, MidpointRounding.AwayFromZero);
		UILabel strenthRate = transform.FindChild("BottomObj1/StrenthRate").GetComponent<UILabel>();
		if (strenthRate != null)
		{
			strenthRate.text = "+" + progress + "%";
		}
		//强化石进化费用
		int jinhuaValue = (int)Mathf.Floor(Mathf.Pow(strenLv + 1, 3.2f) + Mathf.Pow((float)m_equipBagData.iLv / 5, 1.6f));
		ConsumeItemBagData jingshiBag = GameData.Instance.consumeItemBagListData.findItemByItemID(10001);
		int jingshiNum = 0;
		if (jingshiBag != null)
		{
			jingshiNum = (int)jingshiBag.iNum;
		}
		string textJinhua = string.Empty;
		// The stone cost is floor((strenLv+1)^3.2 + (iLv/5)^1.6). At strengthen level 0 and item
		// level 10, that is floor(1 + 2^1.6 ≈ 3.03) = 4. The NGUI colour tags show the owned count
		// in red when it is short and in green otherwise.
		if (jinhuaValue > jingshiNum)
		{
			textJinhua = "[dd0000]" + jingshiNum + "[ffffff]/" + jinhuaValue;
			m_bStrengthJinhuaSign = false;
		}
		else
		{
			textJinhua = "[00dd1f]" + jingshiNum + "[ffffff]/" + jinhuaValue;
			m_bStrengthJinhuaSign = true;
		}
		UILabel jinhuaLabel = transform.FindChild("BottomObj1/JinhuaLabel").GetComponent<UILabel>();
		if (jinhuaLabel != null)
		{
			jinhuaLabel.text = textJinhua;
		}
		//强化石进化金钱费用
		int jinbiValue = (int)Mathf.Floor(Mathf.Pow(strenLv + 1, 2.5f) * m_equipBagData.iLv * 60);
		long jinbiNum = GameData.Instance.playerData.iGold;
		string textJinbi = string.Empty;
		if (jinbiValue > jinbiNum)
		{
			textJinbi = "[dd0000]" + jinbiNum + "[ffffff]/" + jinbiValue;
			m_bStrengthJinbiSign = false;
		}
		else
		{
			textJinbi = "[00dd1f]" + jinbiNum + "[ffffff]/" + jinbiValue;
			m_bStrengthJinbiSign = true;
		}
		UILabel jinbiLabel = transform.FindChild("BottomObj1/JinbiLabel").GetComponent<UILabel>();
		if (jinbiLabel != null)
		{
			jinbiLabel.text = textJinbi;
		}
	}

	public void BottomObj1Hide()
	{
		GameObject BottomObj1 = transform.FindChild("BottomObj1").gameObject;
		BottomObj1.SetActive(false);
	}

	public void BottomObj2Show()
	{
		m_equipBagData = GameData.Instance.equipBagListData.m_equipBagListData[m_equipID];
		if (m_equipBagData == null) return;
		// The gem list is taken from the current record here, and gemClicCallback depends on it
		// being refreshed this way.
		m_gems = m_equipBagData.gems;

		GameObject BottomObj2 = transform.FindChild("BottomObj2").gameObject;
		BottomObj2.SetActive(true);
		//宝石孔
		for (int i = 1; i < 5; i++)
		{
			UISprite gemPic = transform.FindChild("BottomObj2/Gem" + i + "Bg/Sprite").GetComponent<UISprite>();
			GameObject gemBg = transform.FindChild("BottomObj2/Gem" + i + "Bg/Label").gameObject;
			if (gemPic != null)
			{
				// There are three slot states: past the list end shows the lock sprite and locked
				// text, an id of 0 shows the add sprite with no label, and any other id shows its
				// icon plus its name and main attribute from the item config, coloured by gem
				// quality.
				if (m_gems.Count < i)
				{
					gemPic.spriteName = "M_Lock2";
					gemBg.SetActive(true);
					string textValue = LanguageRead.TextById("EquipTransform3011");
					gemBg.GetComponent<UILabel>().text = textValue;
				}
				else
				{
					if (m_gems[i - 1] == 0)
					{
						gemPic.spriteName = "T_add";
						gemBg.SetActive(false);
					}
					else
					{
						gemBg.SetActive(true);
						gemPic.spriteName = m_equipBagData.gemIconNames[i - 1];
						string textNull = string.Empty;
						R2CfgItem cfgItem = R2ConfigBase<int, R2CfgItem>.dataMap.Get<int, R2CfgItem>(m_gems[i - 1]);
						string gemName = LanguageRead.TextById(cfgItem.lanNameID);
						int gemMainAttrId = cfgItem.mainAttrID1;
						int gemMainAttrVal = cfgItem.mainAttrVal1;
						string attrName = LanguageRead.TextById(AttrData.AttNameDic[(AttrEnum)gemMainAttrId]);
						textNull = gemName + "\n" + attrName + "+" + gemMainAttrVal;

						gemBg.GetComponent<UILabel>().text = GameData.Instance.gemQualityFontColor[cfgItem.quality - 1] + textNull;
					}
				}
			}
		}
	}

	public void BottomObj2Hide()
	{
		GameObject BottomObj2 = transform.FindChild("BottomObj2").gameObject;
		BottomObj2.SetActive(false);
	}

	///  BottomObj3显示  炫彩界面
	public void BottomObj3Show()
	{
		// This draws the refining bars. Each attribute's share of the summed base values is
		// compared with its share in the server preview, and the checkbox states are reset for a
		// new pick.
		m_equipBagData = GameData.Instance.equipBagListData.m_equipBagListData[m_equipID];
		if (m_equipBagData == null) return;
		GameObject BottomObj3 = transform.FindChild("BottomObj3").gameObject;
		BottomObj3.SetActive(true);
		List<string> attrName = new List<string> { };
		attrName.Clear();
		List<int> attrValue = new List<int> { };
		attrValue.Clear();
		List<float> progress = new List<float> { };
		progress.Clear();
		List<float> beforeProgress = new List<float> { };
		beforeProgress.Clear();
		//力量
		int iSTRValue = 0;
		iSTRValue = m_equipBagData.iSTRValueBase;
		if (iSTRValue > 0)
		{
			attrValue.Add(iSTRValue);
			attrName.Add(LanguageRead.TextById("Basic_1"));
		}
		//敏捷
		int iAGIValue = 0;
		iAGIValue = m_equipBagData.iAGIValueBase;
		if (iAGIValue > 0)
		{
			attrValue.Add(iAGIValue);
			attrName.Add(LanguageRead.TextById("Basic_2"));
		}
		//智力
		int iINTValue = 0;
		iINTValue = m_equipBagData.iINTValueBase;
		if (iINTValue > 0)
		{
			attrValue.Add(iINTValue);
			attrName.Add(LanguageRead.TextById("Basic_3"));
		}
		//耐力
		int iSTAValue = 0;
		iSTAValue = m_equipBagData.iSTAValueBase;
		if (iSTAValue > 0)
		{
			attrValue.Add(iSTAValue);
			attrName.Add(LanguageRead.TextById("Basic_4"));
		}

		int iSTRValueAfter = 0;
		int iAGIValueAfter = 0;
		int iINTValueAfter = 0;
		int iSTAValueAfter = 0;
		if (m_attrPreviewData != null)
		{
			iSTRValueAfter = m_attrPreviewData.GetAttrValById(1);
			iAGIValueAfter = m_attrPreviewData.GetAttrValById(2);
			iINTValueAfter = m_attrPreviewData.GetAttrValById(3);
			iSTAValueAfter = m_attrPreviewData.GetAttrValById(4);
		}

		// The shares are fractions of the summed base values. Preview values are divided by the
		// same base sum, so they can exceed 1.
		int valuesum = iSTRValue + iAGIValue + iINTValue + iSTAValue;
		float str = (float)iSTRValue / valuesum;
		float agi = (float)iAGIValue / valuesum;
		float intt = (float)iINTValue / valuesum;
		float sta = (float)iSTAValue / valuesum;
		float strAfter = (float)iSTRValueAfter / valuesum;
		float agiAfter = (float)iAGIValueAfter / valuesum;
		float inttAfter = (float)iINTValueAfter / valuesum;
		float staAfter = (float)iSTAValueAfter / valuesum;
		// An attribute with no base value is marked -1 here. The reset loop near the end keeps -1
		// entries, and BottomObj3_1Show skips them.
		if (iSTRValue > 0)
		{
			progress.Add(str);
			beforeProgress.Add(strAfter);
		}
		else
		{
			m_attrChoose[0] = -1;
		}
		if (iAGIValue > 0)
		{
			progress.Add(agi);
			beforeProgress.Add(agiAfter);
		}
		else
		{
			m_attrChoose[1] = -1;
		}
		if (iINTValue > 0)
		{
			progress.Add(intt);
			beforeProgress.Add(inttAfter);
		}
		else
		{
			m_attrChoose[2] = -1;
		}
		if (iSTAValue > 0)
		{
			progress.Add(sta);
			beforeProgress.Add(staAfter);
		}
		else
		{
			m_attrChoose[3] = -1;
		}
		//基础属性
		for (int i = 1; i < 5; i++)
		{
			UILabel attrNameLabel = transform.FindChild("BottomObj3/Text" + i).GetComponent<UILabel>();
			UILabel attrValueLabel = transform.FindChild("BottomObj3/Value" + i).GetComponent<UILabel>();

			UIProgressBar attrProgress = transform.FindChild("BottomObj3/SliderBg" + i).GetComponent<UIProgressBar>();
			UIProgressBar attrProgress1 = transform.FindChild("BottomObj3/SliderBg" + i + "/Foreground1").GetComponent<UIProgressBar>();
			UILabel progressLabel = transform.FindChild("BottomObj3/SliderBg" + i + "/Label").GetComponent<UILabel>();
			UISprite colorChange = transform.FindChild("BottomObj3/SliderBg" + i + "/Foreground2").GetComponent<UISprite>();
			TweenAlpha colorAlp = transform.FindChild("BottomObj3/SliderBg" + i + "/Foreground2").GetComponent<TweenAlpha>();

			if (i > attrValue.Count)
			{
				attrNameLabel.gameObject.SetActive(false);
				attrValueLabel.gameObject.SetActive(false);
				attrProgress.gameObject.SetActive(false);
				attrProgress1.gameObject.SetActive(false);
				progressLabel.gameObject.SetActive(false);
				colorChange.gameObject.SetActive(false);
			}
			else
			{
				attrNameLabel.text = attrName[i - 1];
				attrValueLabel.text = "+" + attrValue[i - 1];
				// The lists are compact, so slot i is the i-th present attribute. In an example
				// with base strength 30 and agility 70, with a preview strength of 40, slot 1
				// shows 30 and gets a difference of round((0.40 - 0.30) × 100) = 10.
				int noProgress = (int)Math.Round(progress[i - 1] * 100, MidpointRounding.AwayFromZero);
				int jiaProgress = 0;
				// A preview share of about zero means no preview, so the difference stays 0 and no
				// sign is shown.
				if (beforeProgress[i - 1] > 0.0000001f)
				{
					jiaProgress = (int)Math.Round((beforeProgress[i - 1] - progress[i - 1]) * 100, MidpointRounding.AwayFromZero);
				}
				string before = string.Empty;
				// For a gain, the base bar sits under a longer green preview bar. For a loss, the
				// bar values are swapped so the longer base bar shows red behind, and the fade
				// tween restarts, giving the label, for example, "30%(-10%)".
				if (jiaProgress > 0)
				{
					colorChange.spriteName = "Schedule_Green";
					colorChange.color = new Color(1, 1, 1, 1);
					attrProgress.value = progress[i - 1];
					attrProgress1.value = beforeProgress[i - 1];
					before = "+" + jiaProgress;
					colorAlp.enabled = false;
				}
				else if (jiaProgress < 0)
				{
					colorChange.spriteName = "Schedule_Red";
					colorChange.color = new Color(1, 1, 1, 1);
					attrProgress.value = beforeProgress[i - 1];
					attrProgress1.value = progress[i - 1];
					before = jiaProgress + "";
					colorAlp.enabled = true;
					colorAlp.ResetToBeginning();
				}
				else
				{
					attrProgress.value = progress[i - 1];
					attrProgress1.value = beforeProgress[i - 1];
				}

				// The bracketed difference appears only when a preview exists and its share
				// differs from the base share.
				if (m_attrPreviewData == null || beforeProgress[i - 1] == progress[i - 1])
				{
					progressLabel.text = noProgress + "%";
				}
				else
				{
					progressLabel.text = noProgress + "%(" + before + "%)";
				}
			}
		}
		GameObject AboveBg = transform.FindChild("BottomObj3/AboveBg").gameObject;
		// The overlay is shown for qualities 1 and 2 and hidden from 3 up.
		if (m_equipBagData.iQuality < 3)
		{
			AboveBg.SetActive(true);
		}
		else
		{
			AboveBg.SetActive(false);
		}
		// Every pick and block is cleared back to 0, keeping only the -1 marks for absent
		// attributes. attrCoverShow then recomputes the covers.
		for (int i = 0; i < m_attrChoose.Length; i++)
		{
			if (m_attrChoose[i] != -1)
			{
				m_attrChoose[i] = 0;
			}
		}
		// The animation overlay is hidden on every redraw, which is how WaitAnimation ends it.
		attrCoverShow();
		AnimationHide();
	}

	public void BottomObj3Hide()
	{
		GameObject BottomObj3 = transform.FindChild("BottomObj3").gameObject;
		BottomObj3.SetActive(false);
	}

	public void AnimationShow()
	{
		GameObject AnimationBg = transform.FindChild("BottomObj3/AnimationBg").gameObject;
		AnimationBg.SetActive(true);
	}

	public void AnimationHide()
	{
		GameObject AnimationBg = transform.FindChild("BottomObj3/AnimationBg").gameObject;
		AnimationBg.SetActive(false);
	}

	/// <summary>
	/// The overlay is shown now. After the given number of seconds, WaitAnimation redraws the bars
	/// and switches to the result panel.
	/// </summary>
	public void DoAnimation(float time)
	{
		AnimationShow();
		StartCoroutine(WaitAnimation(time));
	}

	private IEnumerator WaitAnimation(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		// BottomObj3Show reads m_attrPreviewData, so the preview must already be stored by the
		// time the wait ends.
		BottomObj3Show();

		BottomObj3_2Show();
	}

	/// <summary>
	/// BottomObj3_1炫彩界面使用的方法
	/// </summary>
	public void BottomObj3_1Show()
	{
		//1.激活BottomObj3_1和BottomObj3_2，并将后者隐藏。
		GameObject BottomObj3_1 = transform.FindChild("BottomObj3/BottomObj3_1").gameObject;
		// This shows the pick panel in place of the result panel and clears all four checkboxes.
		BottomObj3_1.SetActive(true);

		GameObject BottomObj3_2 = transform.FindChild("BottomObj3/BottomObj3_2").gameObject;
		BottomObj3_2.SetActive(false);

		//2.生存toggle集合，图标的位置集合，属性话语集合
		List<UIToggle> toggleList = new List<UIToggle>();
		toggleList.Clear();
		UIToggle str = transform.FindChild("BottomObj3/BottomObj3_1/StrCheck").GetComponent<UIToggle>();
		str.value = false;
		toggleList.Add(str);
		UIToggle agi = transform.FindChild("BottomObj3/BottomObj3_1/AgiCheck").GetComponent<UIToggle>();
		agi.value = false;
		toggleList.Add(agi);
		UIToggle intt = transform.FindChild("BottomObj3/BottomObj3_1/IntCheck").GetComponent<UIToggle>();
		intt.value = false;
		toggleList.Add(intt);
		UIToggle sta = transform.FindChild("BottomObj3/BottomObj3_1/StaCheck").GetComponent<UIToggle>();
		sta.value = false;
		toggleList.Add(sta);
		UISprite strPos = transform.FindChild("BottomObj3/BottomObj3_1/StrPosImg").GetComponent<UISprite>();
		UISprite agiPos = transform.FindChild("BottomObj3/BottomObj3_1/AgiPosImg").GetComponent<UISprite>();
		UISprite intPos = transform.FindChild("BottomObj3/BottomObj3_1/IntPosImg").GetComponent<UISprite>();
		UISprite staPos = transform.FindChild("BottomObj3/BottomObj3_1/StaPosImg").GetComponent<UISprite>();
		List<Vector3> attrPos = new List<Vector3>();
		attrPos.Clear();
		attrPos.Add(strPos.transform.localPosition);
		attrPos.Add(agiPos.transform.localPosition);
		attrPos.Add(intPos.transform.localPosition);
		attrPos.Add(staPos.transform.localPosition);
		List<string> attrName = new List<string>();
		attrName.Clear();
		//3.得到话语信息
		int iSTRValue = 0;
		iSTRValue = m_equipBagData.iSTRValueBase;
		if (iSTRValue > 0)
		{
			attrName.Add(LanguageRead.TextById("Basic_1"));
		}

		int iAGIValue = 0;
		iAGIValue = m_equipBagData.iAGIValueBase;
		if (iAGIValue > 0)
		{
			attrName.Add(LanguageRead.TextById("Basic_2"));
		}

		int iINTValue = 0;
		iINTValue = m_equipBagData.iINTValueBase;
		if (iINTValue > 0)
		{
			attrName.Add(LanguageRead.TextById("Basic_3"));
		}

		int iSTAValue = 0;
		iSTAValue = m_equipBagData.iSTAValueBase;
		if (iSTAValue > 0)
		{
			attrName.Add(LanguageRead.TextById("Basic_4"));
		}

		//4.赋值图标话语并显示图标的位置
		int jingyingNum = 0;
		for (int i = 0; i < m_attrChoose.Length; i++)
		{
			// Attributes marked -1 are skipped and keep their position. Each present attribute
			// takes the next label text and the next position, so if agility is absent, intellect
			// moves to the second position. This matches only when m_attrChoose was marked from
			// the same base values as attrName.
			if (m_attrChoose[i] == -1) continue;
			UILabel labelText = toggleList[i].gameObject.transform.FindChild("Label").GetComponent<UILabel>();
			labelText.text = attrName[jingyingNum];
			toggleList[i].transform.localPosition = attrPos[jingyingNum];
			jingyingNum++;
		}


		//5.计算聚灵费用
		int coinValue = m_equipBagData.iLv * 1000;
		// The diamond cost does not depend on the equipment.
		int diamondValue = 20;

		coinCostLabel.text = coinValue + "";
		diamondCostLabel.text = diamondValue + "";
	}

	/// <summary>
	/// BottomObj3_2炫彩界面使用的方法
	/// </summary>
	public void BottomObj3_2Show()
	{
		//1.激活BottomObj3_2，并将BottomObj3_1隐藏
		GameObject BottomObj3_1 = transform.FindChild("BottomObj3/BottomObj3_1").gameObject;
		BottomObj3_1.SetActive(false);

		// The result text is rebuilt from the stored number, so the count last given to
		// BottomObj3_2InstructionShow appears again.
		GameObject BottomObj3_2 = transform.FindChild("BottomObj3/BottomObj3_2").gameObject;
		BottomObj3_2.SetActive(true);

		//2.更新话语
		UILabel label = transform.FindChild("BottomObj3/BottomObj3_2/Instruction").GetComponent<UILabel>();
		string str = LanguageRead.TextById("EquipTransform2003");
		str = string.Format(str, BottomObj3_2Instruction_num);
		label.text = str;
	}

	/// <summary>
	/// BottomObj3_2炫彩界面的话语使用的方法(仅仅设值，没有显示)
	/// </summary>
	public void BottomObj3_2InstructionShow(int num)
	{
		UILabel label = transform.FindChild("BottomObj3/BottomObj3_2/Instruction").GetComponent<UILabel>();
		string str = LanguageRead.TextById("EquipTransform2003");
		str = string.Format(str, num);
		label.text = str;

		// The number is stored so that a later BottomObj3_2Show can fill the text again without
		// being passed it.
		BottomObj3_2Instruction_num = num;
	}

	/// <summary>
	/// This enforces the pick limit. Once the number ticked reaches m_effectNum, every free entry
	/// becomes -2; below the limit, every -2 returns to 0. For example, with a limit of 2, ticking
	/// strength and intellect blocks agility and stamina, and unticking one frees them again.
	/// </summary>
	public void attrCoverShow()
	{
		int sum = 0;
		for (int i = 0; i < m_attrChoose.Length; i++)
		{
			if (m_attrChoose[i] == 1)
			{
				sum++;
			}
		}
		if (sum >= m_effectNum)
		{
			for (int i = 0; i < m_attrChoose.Length; i++)
			{
				if (m_attrChoose[i] == 0)
				{
					m_attrChoose[i] = -2;
				}
			}
		}
		else
		{
			for (int i = 0; i < m_attrChoose.Length; i++)
			{
				if (m_attrChoose[i] == -2)
				{
					m_attrChoose[i] = 0;
				}
			}
		}
		// Each checkbox's cover is shown unless its entry is 0 or 1, so absent (-1) and blocked
		// (-2) attributes are covered.
		GameObject cover1 = transform.FindChild("BottomObj3/BottomObj3_1/StrCheck/Cover").gameObject;
		if (m_attrChoose[0] == 0 || m_attrChoose[0] == 1)
		{
			cover1.SetActive(false);
		}
		else
		{
			cover1.SetActive(true);
		}
		GameObject cover2 = transform.FindChild("BottomObj3/BottomObj3_1/AgiCheck/Cover").gameObject;
		if (m_attrChoose[1] == 0 || m_attrChoose[1] == 1)
		{
			cover2.SetActive(false);
		}
		else
		{
			cover2.SetActive(true);
		}
		GameObject cover3 = transform.FindChild("BottomObj3/BottomObj3_1/IntCheck/Cover").gameObject;
		if (m_attrChoose[2] == 0 || m_attrChoose[2] == 1)
		{
			cover3.SetActive(false);
		}
		else
		{
			cover3.SetActive(true);
		}
		GameObject cover4 = transform.FindChild("BottomObj3/BottomObj3_1/StaCheck/Cover").gameObject;
		if (m_attrChoose[3] == 0 || m_attrChoose[3] == 1)
		{
			cover4.SetActive(false);
		}
		else
		{
			cover4.SetActive(true);
		}
	}

	//toggle的回调方法，直接挂在BottomObj3_1上
	public void StrCheckCallback()
	{
		// The first call of each checkbox callback is ignored. Later calls copy the toggle state
		// into m_attrChoose as 1 or 0 and recompute the covers.
		if (m_UIToggleFirstSign[0] == true)
		{
			m_UIToggleFirstSign[0] = false;
			return;
		}
		// The toggle state is read back from the scene object instead of being passed in.
		UIToggle str = transform.FindChild("BottomObj3/BottomObj3_1/StrCheck").GetComponent<UIToggle>();
		if (str.value)
		{
			m_attrChoose[0] = 1;
		}
		else
		{
			m_attrChoose[0] = 0;
		}
		attrCoverShow();
	}

	public void AgiCheckCallback()
	{
		if (m_UIToggleFirstSign[1] == true)
		{
			m_UIToggleFirstSign[1] = false;
			return;
		}
		UIToggle agi = transform.FindChild("BottomObj3/BottomObj3_1/AgiCheck").GetComponent<UIToggle>();
		if (agi.value)
		{
			m_attrChoose[1] = 1;
		}
		else
		{
			m_attrChoose[1] = 0;
		}
		attrCoverShow();
	}

	public void IntCheckCallback()
	{
		if (m_UIToggleFirstSign[2] == true)
		{
			m_UIToggleFirstSign[2] = false;
			return;
		}
		UIToggle intt = transform.FindChild("BottomObj3/BottomObj3_1/IntCheck").GetComponent<UIToggle>();
		if (intt.value)
		{
			m_attrChoose[2] = 1;
		}
		else
		{
			m_attrChoose[2] = 0;
		}
		attrCoverShow();
	}

	public void StaCheckCallback()
	{
		if (m_UIToggleFirstSign[3] == true)
		{
			m_UIToggleFirstSign[3] = false;
			return;
		}
		UIToggle sta = transform.FindChild("BottomObj3/BottomObj3_1/StaCheck").GetComponent<UIToggle>();
		if (sta.value)
		{
			m_attrChoose[3] = 1;
		}
		else
		{
			m_attrChoose[3] = 0;
		}
		attrCoverShow();
	}

	/// <summary>
	/// This stores the server's random attributes as the preview that BottomObj3Show compares with,
	/// along with the round counters used by the discard button.
	/// </summary>
	public void setTemporaryData(W2C_REFRESH_ATTR data)
	{
		m_attrPreviewData = new AttrPreviewData();
		m_attrPreviewData.InitData(data.rdmAttrs);
		m_endRound = data.endRound;
		m_totalRound = data.totalRound;
	}
	/// <summary>
	/// Clearing this makes the next BottomObj3Show draw bars with no comparison.
	/// </summary>
	public void clearTemporaryData()
	{
		m_attrPreviewData = null;
		m_endRound = 0;
		m_totalRound = 0;
	}
}
