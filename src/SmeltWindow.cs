/*
 * Runs a four-tab smelting window. Tab one shows up to six pieces of equipment picked for smelting
 * and sends them to be melted after confirmation boxes. Tabs two to four show things that can be
 * made from the player's melt value. Each tab method switches the four containers and sends a
 * request through PackLogic. The public Show* methods take item data and costs, fill the labels,
 * and store the free count, diamond price, special item list and remaining count that
 * buttonEventBase later checks. Two EventManager events, registered only while the window is
 * enabled, redraw tab three's melt count and the whole smelt tab.
 */
using UnityEngine;


public class SmeltWindow : WindowBase
{
	public UIToggle[] toggles;

	/// <summary>
	/// One flag per tab, all starting true. The first call of each ShowTabNContain only clears its
	/// flag and returns, so that call changes no container and sends no request.
	/// </summary>
	private bool[] m_bFirtSignList = new bool[4] { true, true, true, true };

	public GameObject m_contain1;
	public GameObject m_contain2;
	public GameObject m_contain3;
	public GameObject m_contain4;

	/// <summary>
	/// Free refresh count taken from the last ShowMakeNormalEquip or ShowMakeNormalGoods. While it
	/// is above zero, Contain2RefreshBtn refreshes directly instead of opening the diamond popup.
	/// </summary>
	private int m_freeNum = 0;
	/// <summary>
	/// Diamond price shown in the popup and compared with the player's diamonds on PopConfirm. It
	/// is set by the same two methods as m_freeNum.
	/// </summary>
	private int m_needDiamondNum = 0;

	/// <summary>
	/// Item IDs in tab three's scroll view, in display order. The make, left and right buttons
	/// derive page limits and the chosen index from its Count.
	/// </summary>
	private System.Collections.Generic.List<short> m_specialItemIDList = new System.Collections.Generic.List<short>();
	/// <summary>
	/// Melt cost for tab three, drawn against the player's melt in ShowMakeSpecialSmeltNum.
	/// </summary>
	private int m_needSmeltNum = 0;

	/// <summary>
	/// Remaining count from ShowMakeSoul. Contain4MakeBtn sends a request only while it is above
	/// zero.
	/// </summary>
	private int m_surplusNum = 0;

	/// <summary>
	/// Last tab that passed its gate: 1, 2, 3 or 5, as set by the four tab methods. ShowToggle
	/// turns on toggles[tabType - 1].
	/// </summary>
	private int tabType = 1;

	public GameObject Goods1GO;
	public GameObject Goods2GO;
	public GameObject Goods3GO;
	public GameObject Goods4GO;

	/// <summary>
	/// Resets the stored counts and binds the same click handler to all four goods objects.
	/// </summary>
	void Awake()
	{
		m_freeNum = 0;
		m_needDiamondNum = 0;

		m_specialItemIDList.Clear();
		m_needSmeltNum = 0;

		m_surplusNum = 0;

		UIEventListener.Get(Goods1GO).onClick = GoodsGOClick;
		UIEventListener.Get(Goods2GO).onClick = GoodsGOClick;
		UIEventListener.Get(Goods3GO).onClick = GoodsGOClick;
		UIEventListener.Get(Goods4GO).onClick = GoodsGOClick;
	}

	void Start()
	{
		// Fills the smelt tab once, then starts the guide keyed to this window's ID.
		ShowSmelt();

		GuideManager.Instance.BeginGuide(UIManager.WindowID.SmeltWindow);
	}

	void OnEnable()
	{
		// Registering here and removing in OnDisable means both handlers run only while the window
		// is active.
		EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateSmeltNum, UpdateSmeltNumHandel);
		EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateMeltUIHandel);
	}

	void OnDisable()
	{
		EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateSmeltNum, UpdateSmeltNumHandel);
		EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateMeltUIHandel);
	}

    public override void doDestroy()
    {
        base.doDestroy();
        // Removes the same two handlers again when the window is destroyed.
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateSmeltNum, UpdateSmeltNumHandel);
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateMeltUIHandel);
    }

    /// <summary>
    /// Redraws only tab three's melt count label. The event arguments are ignored.
    /// </summary>
    void UpdateSmeltNumHandel(params object[] par)
    {
        this.ShowMakeSpecialSmeltNum();
    }

    void UpdateMeltUIHandel(params object[] par)
    {
        this.ShowSmelt();
    }

	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase(go);

		// Dispatches on the clicked object's name. Other names get only the base handling.
		switch (go.name)
		{
			case "MoreSchBtn":
				{
					// A true result from ShowFuncEnableTip stops the action here. The other gated
					// cases below work the same way.
					if(GameLogic.ShowFuncEnableTip(7004))
						return;

                    UIManager.Instance.openDialogWindow<SmeltItemsWindow>();

					break;
				}
			case "SchmelzenBtn":
				{
					if (GameLogic.ShowFuncEnableTip(7004))
						return;

					// An empty selection sends nothing and only shows the EquipSmelting1006 tip.
					if (GameData.Instance.equipSmeltKeyList.Count != 0)
					{
						bool bQualityOrange = false;
						bool bQualityDarkgreen = false;

						bool bSeal = false;
                        int comsumeDiamondCount = 0;

						// Scans every selected piece once. Quality 5 sets bQualityOrange and
						// quality 6 sets bQualityDarkgreen. Each seal state adds diamonds: 10 or 2
						// for IsInSeal, 15 or 3 for IsUnSeal, the higher amount for quality 6.
						// Example: a quality 6 piece in seal plus an unsealed quality 5 piece
						// gives 10 + 3 = 13. A piece with both flags adds both amounts.
						for (int i = 0; i < GameData.Instance.equipSmeltKeyList.Count; i++)
						{
							EquipBagData equipData = GameData.Instance.equipBagListData.m_equipBagListData[GameData.Instance.equipSmeltKeyList[i]];

							if (equipData.iQuality == 5)
							{
								bQualityOrange = true;
							}
							else if (equipData.iQuality == 6)
							{
								bQualityDarkgreen = true;
							}

							if (equipData.IsInSeal)
							{
								bSeal = true;

								if (equipData.iQuality == 6)
								{
									comsumeDiamondCount += 10;
								}
								else
								{
									comsumeDiamondCount += 2;
								}
							}

							if (equipData.IsUnSeal)
							{
								bSeal = true;

								if (equipData.iQuality == 6)
								{
									comsumeDiamondCount += 15;
								}
								else
								{
									comsumeDiamondCount += 3;
								}
							}
						}

						// If any piece is sealed, a first box shows comsumeDiamondCount next to
						// the icon of config item 10200. Only after it is confirmed do the same
						// quality prompts as the unsealed branches below follow. Declining it
						// sends nothing.
						if (bSeal)
						{
							MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Smelt3, LanguageRead.TextById("EquipSmelting1005"),
								LanguageRead.TextById("EquipSmelting1012"), DictionaryExtend.Get(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap, 10200).icon, comsumeDiamondCount,
								ok3 =>
								{
									if (ok3)
									{
										if (bQualityOrange && !bQualityDarkgreen)
										{
											MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"),
												LanguageRead.TextById("EquipSmelting1008"), ok => { if (ok) PackLogic.Instance.SendMeltResult(GameData.Instance.equipSmeltKeyList); });
										}
										else if (bQualityOrange && bQualityDarkgreen)
										{
											// Both quality prompts open at once and share these
											// captured flags. Each callback sets its own flag, and
											// the melt request goes out only from whichever
											// confirmation arrives second. Refusing either prompt
											// therefore sends nothing.
											bool theSign1 = false;
											bool theSign2 = false;

											MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"),
												LanguageRead.TextById("EquipSmelting1008"), ok =>
												{
													if (ok)
													{
														theSign1 = true;
														if (theSign1 && theSign2)
														{
															PackLogic.Instance.SendMeltResult(GameData.Instance.equipSmeltKeyList);
														}
													}
												});

											MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Smelt2, LanguageRead.TextById("EquipSmelting1005"),
												LanguageRead.TextById("EquipSmelting1009"), ok2 =>
												{
													if (ok2)
													{
														theSign2 = true;
														if (theSign1 && theSign2)
														{
															PackLogic.Instance.SendMeltResult(GameData.Instance.equipSmeltKeyList);
														}
													}
												});
										}
										else if (!bQualityOrange && bQualityDarkgreen)
										{
											MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Smelt2, LanguageRead.TextById("EquipSmelting1005"),
												LanguageRead.TextById("EquipSmelting1009"), ok2 => { if (ok2) PackLogic.Instance.SendMeltResult(GameData.Instance.equipSmeltKeyList); });
										}
										else
										{
											PackLogic.Instance.SendMeltResult(GameData.Instance.equipSmeltKeyList);
										}
									}
								});
						}
						else if (bQualityOrange && !bQualityDarkgreen)
						{
							MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"),
								LanguageRead.TextById("EquipSmelting1008"), ok => { if (ok) PackLogic.Instance.SendMeltResult(GameData.Instance.equipSmeltKeyList); });
						}
						else if (bQualityOrange && bQualityDarkgreen)
						{
							// Same two-prompt handshake as in the sealed branch, without the
							// diamond box in front.
							bool theSign1 = false;
							bool theSign2 = false;

							MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"),
								LanguageRead.TextById("EquipSmelting1008"), ok =>
								{
									if (ok)
									{
										theSign1 = true;
										if (theSign1 && theSign2)
										{
											PackLogic.Instance.SendMeltResult(GameData.Instance.equipSmeltKeyList);
										}
									}
								});

							MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Smelt2, LanguageRead.TextById("EquipSmelting1005"),
								LanguageRead.TextById("EquipSmelting1009"), ok2 =>
								{
									if (ok2)
									{
										theSign2 = true;
										if (theSign1 && theSign2)
										{
											PackLogic.Instance.SendMeltResult(GameData.Instance.equipSmeltKeyList);
										}
									}
								});
						}
						else if (!bQualityOrange && bQualityDarkgreen)
						{
							MsgBoxMgr.Instance.ShowConfirmBox(ConfirmBoxID.Smelt2, LanguageRead.TextById("EquipSmelting1005"),
								LanguageRead.TextById("EquipSmelting1009"), ok2 => { if (ok2) PackLogic.Instance.SendMeltResult(GameData.Instance.equipSmeltKeyList); });
						}
						else
						{
							// No quality 5 or 6 piece and nothing sealed, so the request goes out
							// without asking.
							PackLogic.Instance.SendMeltResult(GameData.Instance.equipSmeltKeyList);
						}

					}
					else
					{
						TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
					}

					break;
				}
			case "PopConfirm":
				{
					// On success this sends SendMakeNormalGet(1), the same call the refresh button
					// makes while free refreshes remain, then hides the popup. If diamonds are
					// short, the popup stays open and a tip is shown.
					if (GameData.Instance.playerData.iDiamond >= m_needDiamondNum)
					{
						PackLogic.Instance.SendMakeNormalGet(1);

						GameObject popContainGO = transform.FindChild("PopContain").gameObject;
						popContainGO.SetActive(false);

					}
					else
					{
						TipsManager.Instance.ShowTips(LanguageRead.TextById("err1004"), R2Color.red);
					}

					break;
				}
			case "PopCancel":
			case "PopCloseBtn":
				{
					GameObject popContainGO = transform.FindChild("PopContain").gameObject;
					popContainGO.SetActive(false);

					break;
				}
			case "Contain2RefreshBtn":
				{
					if (GameLogic.ShowFuncEnableTip(7005))
						return;

					// With no free refreshes left, the popup opens so the refresh is paid with
					// m_needDiamondNum diamonds.
					if (m_freeNum > 0)
					{
						PackLogic.Instance.SendMakeNormalGet(1);
					}
					else
					{
						GameObject popContainGO = transform.FindChild("PopContain").gameObject;
						popContainGO.SetActive(true);
					}

					break;
				}
			case "Contain2MakeBtn":
				{
					if (GameLogic.ShowFuncEnableTip(7005))
						return;

					PackLogic.Instance.SendMakeNormal();

					break;
				}
			case "Contain3MakeBtn":
				{
					if (GameLogic.ShowFuncEnableTip(7006))
						return;

					GameObject itemsScrollViewGO = transform.FindChild("Contain3/ItemsScrollView").gameObject;
					UIPanel itemsPanel = itemsScrollViewGO.GetComponent<UIPanel>();
					// Width and offset are truncated to whole units before the division below.
					int sizeX = (int)itemsPanel.GetViewSize().x;
					int cosX = (int)itemsScrollViewGO.transform.localPosition.x;

					int count = m_specialItemIDList.Count;
					// The chosen item comes from the scroll offset measured in page widths: t =
					// count / 2 - x / width - 1, rounded half away from zero. Example with 6 items
					// and width 200: x = 400 gives 3 - 2 - 1 = 0, the first item, and x = -600
					// gives 3 + 3 - 1 = 5, the last.
					float t = ((float)count) / 2f - (float)cosX / (float)sizeX - 1f;
					int index = (int)(System.Math.Round(t, System.MidpointRounding.AwayFromZero));

					PackLogic.Instance.SendMakeSpecial(m_specialItemIDList[index]);

					break;
				}
			case "LeftBtn":
				{
					GameObject itemsScrollViewGO = transform.FindChild("Contain3/ItemsScrollView").gameObject;
					UIPanel itemsPanel = itemsScrollViewGO.GetComponent<UIPanel>();
					float sizeX = itemsPanel.GetViewSize().x;
					Vector3 cosition = itemsScrollViewGO.transform.localPosition;
					float localPosX = cosition.x;

					int count = m_specialItemIDList.Count;

					// Left moves one page toward positive x, capped at ((count / 2) - 1) * width
					// using integer halving. With 6 items and width 200 the cap is 400, so a
					// target of 500 from 300 is clamped to 400. With 5 items, count / 2 is 2, so
					// the cap is one page.
					float minXValue = ((count / 2) - 1) * sizeX;
					float nextXValue = localPosX + sizeX;

					if (nextXValue > minXValue)
					{
						cosition.x = minXValue;
					}
					else
					{
						cosition.x = nextXValue;
					}
					// The spring is started toward the target, then the same panel's SpringPanel
					// component gets SpringPanelFinished as its finish callback.
					SpringPanel.Begin(itemsPanel.cachedGameObject, cosition, 6f);

					SpringPanel sp = itemsPanel.GetComponent<SpringPanel>();
					sp.onFinished = new SpringPanel.OnFinished(SpringPanelFinished);

					break;
				}
			case "RightBtn":
				{
					GameObject itemsScrollViewGO = transform.FindChild("Contain3/ItemsScrollView").gameObject;
					UIPanel itemsPanel = itemsScrollViewGO.GetComponent<UIPanel>();
					float sizeX = itemsPanel.GetViewSize().x;
					Vector3 cosition = itemsScrollViewGO.transform.localPosition;
					float localPosX = cosition.x;

					int count = m_specialItemIDList.Count;

					// Right moves one page toward negative x, floored at -(count / 2) * width.
					// With 6 items and width 200 the floor is -600, so a target of -700 from -500
					// becomes -600.
					float maxXValue = -(count / 2) * sizeX;
					float nextXValue = localPosX - sizeX;

					if (nextXValue < maxXValue)
					{
						cosition.x = maxXValue;
					}
					else
					{
						cosition.x = nextXValue;
					}
					SpringPanel.Begin(itemsPanel.cachedGameObject, cosition, 6f);

					SpringPanel sp = itemsPanel.GetComponent<SpringPanel>();
					sp.onFinished = new SpringPanel.OnFinished(SpringPanelFinished);

					break;
				}
			case "Contain4MakeBtn":
				{
					if (GameLogic.ShowFuncEnableTip(7007))
						return;

					// m_surplusNum comes from the last ShowMakeSoul call.
					if (m_surplusNum > 0)
					{
						PackLogic.Instance.SendMakeSoul();
					}
					else
					{
						TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipFoundry1010"), R2Color.red);
					}

					break;
				}
		}
	}

	public void ShowIndexContain(int index)
	{
		// Sets toggles[index], then calls the matching tab method directly. Any other index
		// reaches no tab method.
		toggles[index].value = true;

		switch (index)
		{
			case 0:
				ShowTab1Contain();
				break;
			case 1:
				ShowTab2Contain();
				break;
			case 2:
				ShowTab3Contain();
				break;
			case 3:
				ShowTab4Contain();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Every tab method follows the same order: skip the first call, apply the feature gate (tabs
	/// two to four only), return unless its own Tab toggle is on, show only its container, then
	/// load data and record tabType. Tab one sends nothing and only rewrites the melt count.
	/// </summary>
	public void ShowTab1Contain()
	{
		if (m_bFirtSignList[0])
		{
			m_bFirtSignList[0] = false;
			return;
		}

		UIToggle toggle = transform.FindChild("BgContain/BgKuang/Top/Tab1").GetComponent<UIToggle>();

		// Calls made while this tab's toggle is off stop here, so they change nothing.
		if (!toggle.value) return;

		m_contain1.SetActive(true);
		m_contain2.SetActive(false);
		m_contain3.SetActive(false);
		m_contain4.SetActive(false);

		ShowSmeltValue();
        tabType = 1;
    }

	public void ShowTab2Contain()
	{
		if (m_bFirtSignList[1])
		{
			m_bFirtSignList[1] = false;
			return;
		}

		if (GameLogic.ShowFuncEnableTip(7005))
		{
			// When the gate blocks, ShowToggle resets every toggle from tabType, checking only the
			// last tab recorded.
			ShowToggle();

			return;
		}

		UIToggle toggle = transform.FindChild("BgContain/BgKuang/Top/Tab2").GetComponent<UIToggle>();

		if (!toggle.value) return;

		m_contain1.SetActive(false);
		m_contain2.SetActive(true);
		m_contain3.SetActive(false);
		m_contain4.SetActive(false);

		// Opening the tab asks for data with argument 0; the refresh paths send 1.
		PackLogic.Instance.SendMakeNormalGet(0);
        tabType = 2;
    }

	public void ShowTab3Contain()
	{
		if (m_bFirtSignList[2])
		{
			m_bFirtSignList[2] = false;
			return;
		}

		if (GameLogic.ShowFuncEnableTip(7006))
		{
			ShowToggle();

			return;
		}

		UIToggle toggle = transform.FindChild("BgContain/BgKuang/Top/Tab3").GetComponent<UIToggle>();

		if (!toggle.value) return;

		m_contain1.SetActive(false);
		m_contain2.SetActive(false);
		m_contain3.SetActive(true);
		m_contain4.SetActive(false);

		PackLogic.Instance.SendMakeSpecialRefresh();
        tabType = 3;
    }

	public void ShowTab4Contain()
	{
		if (m_bFirtSignList[3])
		{
			m_bFirtSignList[3] = false;
			return;
		}

		if (GameLogic.ShowFuncEnableTip(7007))
		{
			ShowToggle();

			return;
		}

		UIToggle toggle = transform.FindChild("BgContain/BgKuang/Top/Tab4").GetComponent<UIToggle>();

		if (!toggle.value) return;

		m_contain1.SetActive(false);
		m_contain2.SetActive(false);
		m_contain3.SetActive(false);
		m_contain4.SetActive(true);

		PackLogic.Instance.SendMakeSoulRefresh();
        // Tab four records 5 rather than 4.
        tabType = 5;
    }

    private void ShowToggle()
    {
        // Turns on only index tabType - 1 and turns every other toggle off. For example, tabType 3
        // leaves only toggles[2] on.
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

    public void ShowSmeltEquip()
	{
		// Fills slots IconBg1 to IconBg6 from equipSmeltKeyList. With 2 keys, slots 1 and 2 show
		// those pieces, and slots 3 to 6 reset to the "equip_0" sprite with UId 0. Keys past the
		// sixth are not drawn.
		int count = GameData.Instance.equipSmeltKeyList.Count;
		for (int i = 0; i < 6; i++)
		{
			int index = i + 1;
			SmeltChoose choose = transform.FindChild("Contain1/Center/IconBg" + index).GetComponent<SmeltChoose>();
			UISprite icon = transform.FindChild("Contain1/Center/IconBg" + index + "/Icon").GetComponent<UISprite>();
			UISprite bgKuang = transform.FindChild("Contain1/Center/IconBg" + index + "/Kuang").GetComponent<UISprite>();
			UILabel lvLabel = transform.FindChild("Contain1/Center/IconBg" + index + "/StrenthLv").GetComponent<UILabel>();
			UILabel equipLvLabel = transform.FindChild("Contain1/Center/IconBg" + index + "/LvBg/EquipLv").GetComponent<UILabel>();
			GameObject gems = transform.FindChild("Contain1/Center/IconBg" + index + "/Gems").gameObject;

            Transform frameT = transform.FindChild("Contain1/Center/IconBg" + index + "/SealFrame");
            Transform fxT = transform.FindChild("Contain1/Center/IconBg" + index + "/SealFx");
			if (i < count)
			{
				EquipBagData data = GameData.Instance.equipBagListData.m_equipBagListData[GameData.Instance.equipSmeltKeyList[i]];
				icon.spriteName = data.strIcon;
				// Quality is 1-based here: quality 1 uses entry 0 of itemQualityPicNames.
				bgKuang.spriteName = GameData.Instance.itemQualityPicNames[data.iQuality - 1];
				bgKuang.gameObject.SetActive(true);
				lvLabel.text = "+" + data.iStrenLv;
				lvLabel.gameObject.SetActive(true);
				equipLvLabel.text = LanguageRead.TextById("Basic_302") + data.iLv;
				equipLvLabel.gameObject.SetActive(true);

				gems.SetActive(true);
				// Gem1 to Gem4 stay visible only for entries in data.gems. An entry of 0 keeps its
				// slot but hides the gem icon. For example, gems holding a nonzero ID and a 0 show
				// Gem1 with an icon, Gem2 empty, and hide Gem3 and Gem4.
				for (int j = 1; j <= 4; j++)
				{
					UISprite gem = gems.transform.FindChild("Gem" + j).GetComponent<UISprite>();
					if (gem != null)
					{
						if (j <= data.gems.Count)
						{
							gem.gameObject.SetActive(true);
							UISprite gemIcon = gems.transform.FindChild("Gem" + j + "/Sprite").gameObject.GetComponent<UISprite>();

							if (data.gems[j - 1] != 0)
							{
								gemIcon.spriteName = data.gemIconNames[j - 1];
								gemIcon.gameObject.SetActive(true);
							}
							else
							{
								gemIcon.gameObject.SetActive(false); ;
							}
						}
						else
						{
							gem.gameObject.SetActive(false);
						}
					}
				}

				// The slot's SmeltChoose keeps the piece's UId; empty slots get 0 below.
				choose.iEquipmentUId = data.iUId;

                // SealFrame and SealFx are optional children, shown for IsInSeal and IsUnSeal
                // respectively.
                if (frameT != null) { frameT.gameObject.SetActive(data.IsInSeal); }
                if (fxT != null) { fxT.gameObject.SetActive(data.IsUnSeal); }
			}
			else
			{
				icon.spriteName = "equip_0";
				bgKuang.gameObject.SetActive(false);
				lvLabel.gameObject.SetActive(false);
				equipLvLabel.gameObject.SetActive(false);
				gems.SetActive(false);
				choose.iEquipmentUId = 0;

                if (frameT != null) { frameT.gameObject.SetActive(false); }
                if (fxT != null) { fxT.gameObject.SetActive(false); }
			}
		}
	}

	public void ShowSmeltValue()
	{
		UILabel label = transform.FindChild("Contain1/Bottom/NumLabel").GetComponent<UILabel>();
		label.text = GameData.Instance.playerData.iMelt.ToString();

	}

	public void ShowSmelt()
	{
		//发送请求可以选择的装备
		PackLogic.Instance.EquipSmeltBasicChoose();

		//显示界面
		ShowSmeltEquip();
		ShowSmeltValue();
	}

	/// <summary>
	/// Shows the Equip panel and hides Goods, fills the equipment card, and stores freeNum and
	/// diamondNum for the refresh button and the popup. Most labels are skipped when their
	/// component is missing.
	/// </summary>
	public void ShowMakeNormalEquip(EquipBagData equipData, int needMeltValue, int freeNum, int diamondNum)
	{
		GameObject equipGO = transform.FindChild("Contain2/Equip").gameObject;
		equipGO.SetActive(true);

		GameObject bshowObj = transform.FindChild("Contain2/Goods").gameObject;
		bshowObj.SetActive(false);

		// 装备信息
		UISprite icon = equipGO.transform.FindChild("Top/Icon").GetComponent<UISprite>();
		if (icon != null)
		{
			icon.spriteName = equipData.strIcon;
		}

		UISprite bgKuang = equipGO.transform.FindChild("Top/IconKuang").GetComponent<UISprite>();
		if (bgKuang != null)
		{
			bgKuang.spriteName = GameData.Instance.itemQualityPicNames[equipData.iQuality - 1];
		}

		UILabel level = equipGO.transform.FindChild("Top/EquipLv").GetComponent<UILabel>();
		if (level != null)
		{
			level.text = LanguageRead.TextById("Basic_302") + equipData.iLv;
		}

		UILabel name = equipGO.transform.FindChild("Top/NameBg/EquipName").GetComponent<UILabel>();
		if (name != null)
		{
			name.text = GameData.Instance.itemQualityFontColor[equipData.iQuality - 1] + equipData.strName;
		}

		UILabel streLevel = equipGO.transform.FindChild("Top/NameBg/StrengthLv").GetComponent<UILabel>();
		if (streLevel != null)
		{
			streLevel.text = "+" + equipData.iStrenLv;
		}

		UISprite job = equipGO.transform.FindChild("Top/Profession/Sprite").GetComponent<UISprite>();
		// Job type 0 hides the whole profession block; any other value picks
		// careerIconName[iJobType].
		if (equipData.iJobType == 0)
		{
			job.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			job.transform.parent.gameObject.SetActive(true);
			job.spriteName = PlayerData.careerIconName[equipData.iJobType];
		}

		UILabel partType = equipGO.transform.FindChild("Top/PartBg/PartType").GetComponent<UILabel>();
		if (partType != null)
		{
			// The part name key is built from the part type, e.g. part type 3 gives "Basic_212".
			partType.text = LanguageRead.TextById(("Basic_" + (209 + equipData.iBodyPartType)));
		}

		UILabel gradeText = equipGO.transform.FindChild("Top/GradeBg/Name").GetComponent<UILabel>();
		if (gradeText != null)
		{
			gradeText.text = LanguageRead.TextById("Basic_201");
		}

		UILabel gradeValue = equipGO.transform.FindChild("Top/GradeBg/Value").GetComponent<UILabel>();
		if (gradeValue != null)
		{
			gradeValue.text = equipData.iScore.ToString();
		}

		string mainAttrName = string.Empty;
		string mainValue = string.Empty;

		// A second main attribute ID above zero shows the Basic_209 name with a range, e.g. values
		// 10 and 20 give "[10-20]". Otherwise the name is looked up in attrDictionary by the first
		// ID and only the first value is shown.
		if (equipData.iMainAttrId2 > 0)
		{
			mainAttrName = LanguageRead.TextById("Basic_209");
			mainValue = "[" + equipData.iMainAttrId1Val + "-" + equipData.iMainAttrId2Val + "]";
		}
		else
		{
			System.Collections.Generic.Dictionary<int, AttrData> attrDictionary = GameData.Instance.attrDictionary;

			mainAttrName = LanguageRead.TextById(attrDictionary[equipData.iMainAttrId1].strAttrName);
			mainValue = equipData.iMainAttrId1Val.ToString();
		}

		UILabel mainAttName = equipGO.transform.FindChild("Top/MainName").GetComponent<UILabel>();
		if (mainAttName != null)
		{
			mainAttName.text = mainAttrName;
		}
		UILabel mainAttVal = equipGO.transform.FindChild("Top/MainValue").GetComponent<UILabel>();
		if (mainAttVal != null)
		{
			mainAttVal.text = mainValue;
		}

		System.Collections.Generic.List<string> addAttrNameList = new System.Collections.Generic.List<string>();
		addAttrNameList.Clear();

		System.Collections.Generic.List<int> addAttrValueList = new System.Collections.Generic.List<int>();
		addAttrValueList.Clear();

		// Bonus attributes are gathered in the fixed order STR, AGI, INT, STA. Only positive
		// values are kept, with names and values at the same list index.
		int str = 0;
		str = equipData.iSTRValue;

		if (str > 0)
		{
			addAttrValueList.Add(str);
			addAttrNameList.Add(LanguageRead.TextById("Basic_1"));
		}

		int agi = 0;
		agi = equipData.iAGIValue;
		if (agi > 0)
		{
			addAttrValueList.Add(agi);
			addAttrNameList.Add(LanguageRead.TextById("Basic_2"));
		}

		int intensity = 0;
		intensity = equipData.iINTValue;
		if (intensity > 0)
		{
			addAttrValueList.Add(intensity);
			addAttrNameList.Add(LanguageRead.TextById("Basic_3"));
		}

		int sta = 0;
		sta = equipData.iSTAValue;
		if (sta > 0)
		{
			addAttrValueList.Add(sta);
			addAttrNameList.Add(LanguageRead.TextById("Basic_4"));
		}

		// Fills four rows from the gathered lists. With only AGI 5 and STA 8, row 1 shows AGI +5,
		// row 2 shows STA +8, and rows 3 and 4 are hidden.
		for (int i = 1; i < 5; i++)
		{
			UILabel textLabel = equipGO.transform.FindChild("Center/Text" + i).GetComponent<UILabel>();
			UILabel valueLabel = equipGO.transform.FindChild("Center/Value" + i).GetComponent<UILabel>();

			if (i > addAttrValueList.Count)
			{
				textLabel.gameObject.SetActive(false);
				valueLabel.gameObject.SetActive(false);
			}
			else
			{
				textLabel.gameObject.SetActive(true);
				valueLabel.gameObject.SetActive(true);

				textLabel.text = addAttrNameList[i - 1];
				valueLabel.text = "+" + addAttrValueList[i - 1];
			}
		}

		// 消费的魔晶也要显示
		int playerMeltValue = GameData.Instance.playerData.iMelt;

		string needMeltNum = string.Empty;

		// Shows held over needed melt, red when the cost exceeds what is held and green otherwise.
		// For example, 50 held and 80 needed gives a red "50/80".
		if (needMeltValue > playerMeltValue)
		{
			needMeltNum = "[dd0000]" + playerMeltValue + "[ffffff]/" + needMeltValue;
		}
		else
		{
			needMeltNum = "[00dd1f]" + playerMeltValue + "[ffffff]/" + needMeltValue;
		}

		UILabel needMeltNumLabel = transform.FindChild("Contain2/Bottom/NumLabel").GetComponent<UILabel>();
		if (needMeltNumLabel != null)
		{
			needMeltNumLabel.text = needMeltNum;
		}

		// 免费刷新次数
		m_freeNum = freeNum;

		UILabel freeNumLabel = transform.FindChild("Contain2/Bottom/FreeNum").GetComponent<UILabel>();

		string freeNumShow = string.Empty;
		freeNumShow = string.Format(LanguageRead.TextById("EquipFoundry1006"), freeNum);
		freeNumLabel.text = freeNumShow;

		// Read by PopConfirm and shown in the popup as "x" followed by the price.
		m_needDiamondNum = diamondNum;

		UILabel diamondNumLabel = transform.FindChild("PopContain/Instruction2/Label").GetComponent<UILabel>();
		diamondNumLabel.text = "x" + m_needDiamondNum;
	}

	/// <summary>
	/// Same bottom and popup bookkeeping as ShowMakeNormalEquip, but it hides the Equip panel and
	/// shows an item from the item config: icon, name and description.
	/// </summary>
	public void ShowMakeNormalGoods(int itemID, int needMeltValue, int freeNum, int diamondNum)
	{
		GameObject eShowObj = transform.FindChild("Contain2/Equip").gameObject;
		eShowObj.SetActive(false);

		GameObject goodsGO = transform.FindChild("Contain2/Goods").gameObject;
		goodsGO.SetActive(true);

		// item信息
		OBRANOR.Config.R2CfgItem cfgItem = DictionaryExtend.Get(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap, itemID);

		UISprite icon = goodsGO.transform.FindChild("Icon").GetComponent<UISprite>();
		if (icon != null)
		{
			icon.spriteName = cfgItem.icon;
		}

		UILabel nameLabel = goodsGO.transform.FindChild("NameBg/GoodsName").GetComponent<UILabel>();
		if (nameLabel != null)
		{
			nameLabel.text = LanguageRead.TextById(cfgItem.lanNameID);
		}

		UILabel descLabel = goodsGO.transform.FindChild("Text1").GetComponent<UILabel>();
		if (descLabel != null)
		{
			descLabel.text = LanguageRead.TextById(cfgItem.lanDescID);
		}

		// 消费的魔晶也要显示
		int playerMeltValue = GameData.Instance.playerData.iMelt;

		string needMeltNum = string.Empty;

		if (needMeltValue > playerMeltValue)
		{
			needMeltNum = "[dd0000]" + playerMeltValue + "[ffffff]/" + needMeltValue;
		}
		else
		{
			needMeltNum = "[00dd1f]" + playerMeltValue + "[ffffff]/" + needMeltValue;
		}
		UILabel needMeltNumLabel = transform.FindChild("Contain2/Bottom/NumLabel").GetComponent<UILabel>();
		if (needMeltNumLabel != null)
		{
			needMeltNumLabel.text = needMeltNum;
		}

		// 免费刷新次数
		m_freeNum = freeNum;

		UILabel freeNumLabel = transform.FindChild("Contain2/Bottom/FreeNum").GetComponent<UILabel>();

		string freeNumShow = string.Empty;
		freeNumShow = string.Format(LanguageRead.TextById("EquipFoundry1006"), freeNum);
		freeNumLabel.text = freeNumShow;

		m_needDiamondNum = diamondNum;

		UILabel diamondNumLabel = transform.FindChild("PopContain/Instruction2/Label").GetComponent<UILabel>();
		diamondNumLabel.text = "x" + m_needDiamondNum;
	}

	public void ShowMakeNormal()
	{

	}

	public void ShowMakeSpecialEquipList()
	{

		// The scroll view's AddMakeEquipItem component builds the entries from
		// m_specialItemIDList. Nothing is drawn if that component is absent.
		AddMakeEquipItem itemsTab = transform.FindChild("Contain3/ItemsScrollView").GetComponent<AddMakeEquipItem>();
		if (itemsTab != null)
		{
			itemsTab.TabAddMakeEquipItem(m_specialItemIDList);
		}
	}

	public void ShowMakeSpecialSmeltNum()
	{
		// Same held/needed colouring as the other tabs, using the stored m_needSmeltNum. The
		// UpdateSmeltNum handler re-runs this when it fires.
		int playerMeltValue = GameData.Instance.playerData.iMelt;

		string needMeltNum = string.Empty;

		if (m_needSmeltNum > playerMeltValue)
		{
			needMeltNum = "[dd0000]" + playerMeltValue + "[ffffff]/" + m_needSmeltNum;
		}
		else
		{
			needMeltNum = "[00dd1f]" + playerMeltValue + "[ffffff]/" + m_needSmeltNum;
		}
		UILabel needMeltNumLabel = transform.FindChild("Contain3/Bottom/NumLabel").GetComponent<UILabel>();

		if (needMeltNumLabel != null)
		{
			needMeltNumLabel.text = needMeltNum;
		}
	}

	public void ShowMakeSpecial(System.Collections.Generic.List<short> itemIDList, short smeltCost)
	{
		// Keeps the caller's list instance itself, so later changes to that list shift the indexes
		// the make button reads.
		m_specialItemIDList = itemIDList;
		m_needSmeltNum = smeltCost;
		ShowMakeSpecialEquipList();
		ShowMakeSpecialSmeltNum();
	}

	public void SpringPanelFinished()
	{
		// Once the page spring finishes, the scroll view receives a release so it ends its drag
		// state.
		UIScrollView itemsScrollView = transform.FindChild("Contain3/ItemsScrollView").GetComponent<UIScrollView>();
		itemsScrollView.Press(false);
	}

	/// <summary>
	/// Fills tab four from the item config, draws the held/needed melt, and stores surplusNum.
	/// Contain4MakeBtn checks that stored value before sending a request.
	/// </summary>
	public void ShowMakeSoul(int itemID, int needMeltValue, int surplusNum)
	{
		// item信息
		OBRANOR.Config.R2CfgItem cfgItem = DictionaryExtend.Get(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap, itemID);
		UISprite icon = transform.FindChild("Contain4/Goods/Icon").GetComponent<UISprite>();
		if (icon != null)
		{
			icon.spriteName = cfgItem.icon;
		}

		UILabel nameLabel = transform.FindChild("Contain4/Goods/NameBg/GoodsName").GetComponent<UILabel>();
		if (nameLabel != null)
		{
			nameLabel.text = LanguageRead.TextById(cfgItem.lanNameID);
		}

		UILabel descLabel = transform.FindChild("Contain4/Goods/Text1").GetComponent<UILabel>();
		if (descLabel != null)
		{
			descLabel.text = LanguageRead.TextById(cfgItem.lanDescID);
		}

		// 消费的魔晶也要显示
		int playerMeltValue = GameData.Instance.playerData.iMelt;

		string needMeltNum = string.Empty;

		if (needMeltValue > playerMeltValue)
		{
			needMeltNum = "[dd0000]" + playerMeltValue + "[ffffff]/" + needMeltValue;
		}
		else
		{
			needMeltNum = "[00dd1f]" + playerMeltValue + "[ffffff]/" + needMeltValue;
		}

		UILabel needMeltNumLabel = transform.FindChild("Contain4/Bottom/NumLabel").GetComponent<UILabel>();
		if (needMeltNumLabel != null)
		{
			needMeltNumLabel.text = needMeltNum;
		}

		// 可以打造的次数
		m_surplusNum = surplusNum;

		UILabel surplusNumLabel = transform.FindChild("Contain4/Bottom/SurplusNum").GetComponent<UILabel>();

		string surplusNumShow = string.Empty;
		surplusNumShow = string.Format(LanguageRead.TextById("EquipFoundry1009"), surplusNum);
		surplusNumLabel.text = surplusNumShow;
	}

	private void GoodsGOClick(GameObject go)
	{
		// Every goods object shares this handler and the clicked object is ignored. The window is
		// opened with a callback that shows ItemType_goods with 4 at the mouse position.
		UIManager.Instance.openDialogWindow<ItemTipsWindow>((win) =>
			{
				win.ShowUI(ItemType.ItemType_goods, 4, Input.mousePosition);
			});
	}
}
