/*
 * One slot of the hell shop list. UpdateItem fills it from a shop config and that config's item
 * config, or hides it when there is no shop config. The buy button passes the slot's GameObject to
 * whatever handler is set in onBuyClick.
 */
using UnityEngine;
using OBRANOR.Config;

public class HellShopItem : MonoBehaviour
{
	public UIButton buyButton;
	public UILabel priceLabel;
	public UILabel itemNameLabel;
	public UILabel itemLevelLabel;
	public int realIndex;
	public RewardItem rewardItem;

	public GameObject equipEffect;
	public GameObject clickHint;

	public UIEventListener.VoidDelegate onBuyClick;

	public void UpdateItem(int index, R2CfgHellShop shopItemConfig)
	{
		if(shopItemConfig == null)
		{
			this.gameObject.SetActive(false);
			return;
		}
		this.gameObject.SetActive(true);

		// Stored so the buy handler can look the config up again by this index.
		realIndex = index;
		R2CfgItem itemConfig = R2ConfigBase<int, R2CfgItem>.dataMap.Get(shopItemConfig.itemId);
		itemNameLabel.text = LanguageRead.TextById(itemConfig.lanNameID);
		if (itemConfig.lv > 0)
		{
			itemLevelLabel.text = LanguageRead.TextById("Basic_302") + itemConfig.lv;
		}
		else
		{
			itemLevelLabel.text = string.Empty;			
		}

		if (itemConfig.suit == 0)
			clickHint.SetActive(false);
		else
			clickHint.SetActive(true);

		priceLabel.text = shopItemConfig.hellCoin.ToString();
		// The extra effect is shown only for items whose quality equals 6.
		if (itemConfig.quality == 6)
			equipEffect.SetActive(true);else
			equipEffect.SetActive(false);
		rewardItem.UpdateInfo(shopItemConfig.itemId, 1, false, true, false);
		UIEventListener.Get(buyButton.gameObject).onClick = onClickBuyButton;
	}

	private void onClickBuyButton(GameObject go)
	{
		if (onBuyClick != null)
			onBuyClick(this.gameObject);
	}
}
