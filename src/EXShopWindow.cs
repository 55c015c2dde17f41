/*
 * Drives a three-tab exchange shop, where each tab scrolls through a recycled list of item rows.
 * OnAwake builds the row groups for every tab and hooks up the wrap callbacks, tab toggles and
 * buttons. After that, a toggle change or UpdateWindow sets each wrap's row range from the shop
 * data count and springs the list back. The wrap then calls OnUpdateGroups to point each recycled
 * row at its data offset. Opening the window refreshes the coin and diamond labels.
 */
using UnityEngine;
using Assets.Scripts.R2Core;
using System.Collections.Generic;

public class EXShopWindow : WindowBase 
{
	/// <summary>
	/// Every view property below looks its child up again on each access, so they depend on these
	/// hierarchy paths keeping their names.
	/// </summary>
	private Transform panelRoot
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetTransform(this.transform, "Animation/Offset/Panel"); } }

	private UILabel ownCoinLabel
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "BottomPanel/CoinTitle/Text").GetComponent<UILabel>(); } }

	private UILabel ownDiamondLabel
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "BottomPanel/DiamondTitle/Text").GetComponent<UILabel>(); } }

	private GameObject coinShopButton
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "TopPanel/GOLD_Button"); } }

	private GameObject backButton
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "BACK_Button"); } }

	private UIScrollView tab1ScrollView
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "NormalScrollView").GetComponent<UIScrollView>(); } }
	private UIScrollView tab2ScrollView
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "BuffScrollView").GetComponent<UIScrollView>(); } }
	private UIScrollView tab3ScrollView
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PackScrollView").GetComponent<UIScrollView>(); } }

	private UIWrapContent normalWrap
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(tab1ScrollView.transform, "Wrap").GetComponent<UIWrapContent>(); } }
	private UIWrapContent buffWrap
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(tab2ScrollView.transform, "Wrap").GetComponent<UIWrapContent>(); } }
	private UIWrapContent packWrap
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(tab3ScrollView.transform, "Wrap").GetComponent<UIWrapContent>(); } }

	private GameObject groupPrefab
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "GroupPrefab"); } }

	/// <summary>
	/// One list per tab, filled in OnAwake with the recycled row groups of that tab's wrap.
	/// </summary>
	private List<EXShopItemGroup> normalGroups = new List<EXShopItemGroup>();
	private List<EXShopItemGroup> buffGroups = new List<EXShopItemGroup>();
	private List<EXShopItemGroup> packGroups = new List<EXShopItemGroup>();

	private List<UIToggle> shopTypeToggles;

	public override void OnAwake()
	{
		base.OnAwake();
		// Four groups per tab with two slots each gives eight pooled slots that the wrap recycles
		// however long the data is.
		for (int i = 0; i < 4; i++)
		{
			var itemPrefab = groupPrefab;
			GameObject item1 = Object.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			item1.transform.SetParent(normalWrap.transform);
			item1.transform.localScale = Vector3.one;
			item1.transform.localPosition = Vector3.zero;
			normalGroups.Add(item1.GetComponent<EXShopItemGroup>());

			GameObject item2 = Object.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			item2.transform.SetParent(buffWrap.transform);
			item2.transform.localScale = Vector3.one;
			item2.transform.localPosition = Vector3.zero;
			buffGroups.Add(item2.GetComponent<EXShopItemGroup>());

			GameObject item3 = Object.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			item3.transform.SetParent(packWrap.transform);
			item3.transform.localScale = Vector3.one;
			item3.transform.localPosition = Vector3.zero;
			packGroups.Add(item3.GetComponent<EXShopItemGroup>());
		}

		normalGroups.ForEach(e => e.CreateItems(2, ShopSubType.GOODS));
		buffGroups.ForEach(e => e.CreateItems(2, ShopSubType.BUFF));
		packGroups.ForEach(e => e.CreateItems(2, ShopSubType.PACK));

		normalWrap.onInitializeItem = OnUpdateGroups;
		buffWrap.onInitializeItem = OnUpdateGroups;
		packWrap.onInitializeItem = OnUpdateGroups;
		// Row indexes run downward from 0, so a negative minIndex sets how far the wrap may scroll
		// until an Update...ShopItemList call replaces it with a value based on the data count.
		normalWrap.minIndex = -4;
		buffWrap.minIndex = -4;
		packWrap.minIndex = -4;

		shopTypeToggles = new List<UIToggle>(Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "TopPanel/TAB").GetComponentsInChildren<UIToggle>());
		shopTypeToggles.ForEach(e => EventDelegate.Add(e.onChange, OnToggleValueChange));

		// Back opens the main town window first and then removes this one.
		backButton.AddComponent<UIEventListener>().onClick = (GameObject go) => 
		{
			Singleton<UIManager>.Instance.openDialogWindow<MainTownWindow>();
			Singleton<UIManager>.Instance.removeWindow(this);
		};

		coinShopButton.AddComponent<UIEventListener>().onClick = (GameObject go) => 
		{
			Singleton<UIManager>.Instance.openDialogWindow<BuyGoldWindow>();
		};
	}

	public override void OnWindowOpened()
	{
		base.OnWindowOpened();
		ownCoinLabel.text = Utils.NumConvert(Singleton<GameData>.Instance.playerData.iGold);
		ownDiamondLabel.text = Utils.NumConvert(Singleton<GameData>.Instance.playerData.iDiamond);
	}

	public void UpdateWindow()
	{
		UpdateNormalShopItemList();
		UpdateBuffShopItemList();
		UpdatePackShopItemList();
	}

	void OnUpdateGroups(GameObject go, int wrapIndex, int realIndex)
	{
		// The wrap reports rows with negative real indexes, so the sign is flipped: realIndex -3
		// with two slots per group gives startIndex 6, showing entries 6 and 7.
		int index = realIndex * -1;
		EXShopItemGroup shopItemGroup = go.GetComponent<EXShopItemGroup>();
		int startIndex = index * shopItemGroup.shopItems.Count;
		shopItemGroup.UpdateItems(startIndex);
	}

	private void OnToggleValueChange()
	{
		// -1 means no toggle is on; 0 matches no case in the switch, so a fourth toggle refreshes
		// nothing.
		var type = GetShopType();
		if(type == -1)
			return;
		switch(type)
		{
		case 1:
			UpdateNormalShopItemList();
			break;
		case 2:
			UpdateBuffShopItemList();
			break;
		case 3:
			UpdatePackShopItemList();
			break;
		}
	}
	
	private int GetShopType()
	{
		// Takes the first toggle that is on: positions 0, 1 and 2 map to shop types 1, 2 and 3,
		// and any later position maps to 0.
		var index = shopTypeToggles.FindIndex(e => e.value == true);
		if(index == -1)
			return index;
		if(index >= 3)
			return 0;
		return index + 1;
	}

	private void UpdateNormalShopItemList()
	{
		var data = ShopData.GetEXShopItems(ShopSubType.GOODS);
		if(data.Count == 0)
			normalWrap.minIndex = -1;
		// Each row holds two items, so the row count is rounded up: 5 goods give ceil(2.5) = 3 and
		// minIndex -3.
		normalWrap.minIndex = Mathf.CeilToInt(data.Count / 2.0f) * -1;
		// Re-sorting makes the wrap lay out its children again and re-run onInitializeItem against
		// the new range, then the spring panel moves the scroll view to local position (0, -2, 0).
		normalWrap.SortAlphabetically();
		SpringPanel.Begin(tab1ScrollView.gameObject, new Vector3(0f, -2f, 0f),8f);
	}

	private void UpdateBuffShopItemList()
	{
		var data = ShopData.GetEXShopItems(ShopSubType.BUFF);
		if(data.Count == 0)
			buffWrap.minIndex = -1;
		buffWrap.minIndex = Mathf.CeilToInt(data.Count / 2.0f) * -1;
		buffWrap.SortAlphabetically();
		SpringPanel.Begin(tab2ScrollView.gameObject, new Vector3(0f, -2f, 0f),8f);
	}

	private void UpdatePackShopItemList()
	{
		var data = ShopData.GetEXShopItems(ShopSubType.PACK);
		if(data.Count == 0)
			packWrap.minIndex = -1;
		packWrap.minIndex = Mathf.CeilToInt(data.Count / 2.0f) * -1;
		packWrap.SortAlphabetically();
		SpringPanel.Begin(tab3ScrollView.gameObject, new Vector3(0f, -2f, 0f),8f);
	}

	public override void doDestroy ()
	{
		base.doDestroy();
	}
}
