/*
 * Lists hell shop items filtered by a job toggle and buys them with hell coin. Opening the window
 * wires up the toggles, slot buy callbacks and wrap callback, shows the coin balance, and
 * registers for player data updates, which doDestroy unregisters. A toggle change springs the list
 * back and, a tenth of a second later, rebuilds the range and every slot for the selected job.
 */
using UnityEngine;
using System.Collections;
using OBRANOR.Config;
using System.Collections.Generic;

public class HellShopWindow : WindowBase
{
	public UILabel hellcoinLabel;

	public UIWrapContent shopWrapContent;
	public UIScrollView scrollView;

	public List<UIToggle> filterToggles = new List<UIToggle>();
	public List<HellShopItem> hellShopItemList = new List<HellShopItem>();

	public override void OnWindowOpened()
	{
		base.OnWindowOpened();

		filterToggles.ForEach(e => EventDelegate.Add(e.onChange, OnToggleValueChange));
		hellShopItemList.ForEach(e => e.onBuyClick = onBuyShopItem);

		shopWrapContent.onInitializeItem = OnUpdateShopItem;

		scrollView.ResetPosition();

		UpdateWindow();
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePlayerBaseData, OnPlayerBaseDataUpdated);
	}

	public override void doDestroy()
	{
		base.doDestroy();
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePlayerBaseData, OnPlayerBaseDataUpdated);
	}

	private void OnPlayerBaseDataUpdated(object[] bytes)
	{
		UpdateWindow();
	}

	private void UpdateWindow()
	{
		if (hellcoinLabel != null)
		{
			hellcoinLabel.text = Singleton<GameData>.Instance.playerData.iHellCoin.ToString();
		}
	}

	private void onBuyShopItem(GameObject go)
	{
		HellShopItem hellItem = go.GetComponent<HellShopItem>();
        // The config is fetched again using the job toggle that is on now and the slot's stored
        // index; nothing is requested when it is missing.
        R2CfgHellShop hellShopConfig = Singleton<GameData>.Instance.hellData.GetHellShopConfig_Equip(GetJobType(), hellItem.realIndex);
		if (hellShopConfig != null)
			Singleton<HellLogic>.Instance.RequestBuyHellShopItem(hellShopConfig);
	}

	private void OnUpdateShopItem(GameObject go, int wrapIndex, int realIndex)
	{
		var hellItem = go.GetComponent<HellShopItem>();
        // The wrap's negative realIndex is flipped to a config index, as in the list rebuild.
        hellItem.UpdateItem(realIndex * -1, Singleton<GameData>.Instance.hellData.GetHellShopConfig_Equip(GetJobType(), realIndex * -1));
	}
	
	private void OnToggleValueChange()
	{
		var type = GetJobType();
		if (type == -1)
			return;
		
		SpringPanel.Begin(scrollView.gameObject,new Vector3(0f,-2f,0f),8f);
		StartCoroutine(DelayUpdate());
	}
	
	private int GetJobType()
	{
		// Toggles 0 to 2 map to job types 1 to 3, later ones map to 0, and none on gives -1, which
		// stops OnToggleValueChange.
		var index = filterToggles.FindIndex(e => e.value == true);
		if (index == -1)
			return index;
		if (index >= 3)
			return 0;
		return index + 1;
	}

	private IEnumerator DelayUpdate()
	{
		yield return new WaitForSeconds(0.1f);
		UpdateShopItemList();
	}
	
	private void UpdateShopItemList()
	{
        List<R2CfgHellShop> hellData = Singleton<GameData>.Instance.hellData.GetHellShopConfigList_Equip(GetJobType());
		// Real indexes run from 0 down to minIndex, so 10 configs give minIndex -9 and config
		// indexes 0 to 9 after flipping.
		shopWrapContent.minIndex = hellData.Count * -1 + 1;
		for(int i = 0;i < hellShopItemList.Count;i ++)
		{
			var itemBox = hellShopItemList[i];
            itemBox.UpdateItem(i, Singleton<GameData>.Instance.hellData.GetHellShopConfig_Equip(GetJobType(), i));
		}
		
		SpringPanel.Begin(scrollView.gameObject,new Vector3(0f,-2f,0f),8f);
	}
}
