/*
 * Shows one item of a pack: the reward icon, and a label with the item's localized name followed
 * by x and the count.
 */
using UnityEngine;
using OBRANOR.Config;

public class EXShopPackContent : MonoBehaviour 
{
	private UILabel nameLabel
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(this.transform, "Label").GetComponent<UILabel>(); } }

	private RewardItem contentItem
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(this.transform, "RewardItem").GetComponent<RewardItem>(); } }

	public void InitContent(int itemId, int itemNum)
	{
		R2CfgItem itemCfg = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemId);
		// An item id with no config leaves both widgets unchanged.
		if (itemCfg == null)
			return;
		contentItem.UpdateInfo(itemId, -1, false, true, false);
		nameLabel.text = LanguageRead.TextById(itemCfg.lanNameID) + " x" + itemNum.ToString();
	}
}
