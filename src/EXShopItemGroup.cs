/*
 * Holds one row of shop slots inside a scrolling list. CreateItems clones the hidden ItemPrefab
 * child under the row's grid and records each clone, and UpdateItems later hands consecutive data
 * indexes to those slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class EXShopItemGroup : MonoBehaviour 
{
	public List<EXShopItem> shopItems;

	private GameObject itemPrefab
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(this.transform, "ItemPrefab"); } }

	private UIGrid shopGrid
	{ get{ return Assets.Scripts.R2Core.U3DUtils.GetObject(this.transform, "Grid").GetComponent<UIGrid>(); } }

	public void CreateItems(int num, ShopSubType shopSubType)
	{
		for (int i = 0; i < num; i++)
		{
			GameObject item = Object.Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			item.transform.SetParent(shopGrid.transform);
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			item.SetActive(true);

			EXShopItem exShopItem = item.GetComponent<EXShopItem>();
			exShopItem.shopSubType = shopSubType;
			shopItems.Add(exShopItem);
		}
		shopGrid.Reposition();
	}

	/// <summary>
	/// Slot i gets startIndex + i, so with two slots and startIndex 6 the row shows entries 6 and
	/// 7.
	/// </summary>
	public void UpdateItems(int startIndex)
	{
		for (int i = 0; i < shopItems.Count; i++)
			shopItems[i].UpdateItem(startIndex + i);
	}
}
