/*
 * Lists equipment the player can switch to for the body part stored in GameData. Awake sorts the
 * whole bag, keeps the uids of eligible unassigned items in that order, shows the tip label when
 * none qualify, then calls TabAddItems. TabAddItems clears the grid and builds one EquipChooseItem
 * per kept uid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AddEquipChangeItem : MonoBehaviour
{
	public GameObject tipsLabel;
	public UIGrid tabObject;

	private ItemBodyPartType type;

	private Dictionary<int, EquipBagData> equipBagList;

	private List<int> equipKeyList = new List<int>();

	private void Awake()
	{
		this.type = Singleton<GameData>.Instance.partType;
		// With no part type, Awake stops here: the tip label is left as it was and the grid is not
		// filled.
		if (this.type == ItemBodyPartType.ItemBodyPartType_null)
		{
			return;
		}
		this.equipBagList = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData;
		List<EquipBagData> list = new List<EquipBagData>();
		foreach (EquipBagData current in this.equipBagList.Values)
		{
			list.Add(current);
		}
		// Descending by score, then level, then quality, then uid. The comparer returns 0 only
		// when all four are equal.
		list.Sort((EquipBagData obj1, EquipBagData obj2) => (obj1.iScore <= obj2.iScore) ? ((obj1.iScore != obj2.iScore) ? 1 : ((obj1.iLv <= obj2.iLv) ? ((obj1.iLv != obj2.iLv) ? 1 : ((obj1.iQuality <= obj2.iQuality) ? ((obj1.iQuality != obj2.iQuality) ? 1 : ((obj1.iUId > obj2.iUId) ? -1 : ((obj1.iUId != obj2.iUId) ? 1 : 0))) : -1)) : -1)) : -1);
		this.equipKeyList.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			EquipBagData equipBagData = list[i];
			// Kept only if it matches the part, iRoleId is 0, and the job is 0 or the current
			// career.
			if (equipBagData.iBodyPartType == (int)this.type && equipBagData.iRoleId == 0)
			{
				if (equipBagData.iJobType == 0 || equipBagData.iJobType == Singleton<GameData>.Instance.roleCareer)
				{
					// With regenerateLv at 0, the item level may exceed the player's by at most
					// 10; a level 30 player keeps items up to level 40.
					if (Singleton<GameData>.Instance.playerData.accInfo.regenerateLv == 0)
					{
						if (equipBagData.iLv <= Singleton<GameData>.Instance.playerData.iLv + 10)
						{
							this.equipKeyList.Add(equipBagData.iUId);
						}
					}
					else
					{
						this.equipKeyList.Add(equipBagData.iUId);
					}
				}
			}
		}
		if (this.equipKeyList.Count == 0)
		{
			this.tipsLabel.SetActive(true);
		}
		else
		{
			this.tipsLabel.SetActive(false);
		}
		this.TabAddItems();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void TabAddItems()
	{
		Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/EquipChooseItem.prefab", delegate(GameObject thePrefabObject)
		{
			int count = this.equipKeyList.Count;
			// Destroy is deferred to the end of the frame, so childCount stays fixed during this
			// loop.
			for (int i = 0; i < this.tabObject.transform.childCount; i++)
			{
				GameObject child = this.tabObject.transform.GetChild(i).gameObject;
				UnityEngine.Object.Destroy(child);
			}
			for (int i = 0; i < count; i++)
			{
				GameObject item = UnityEngine.Object.Instantiate(thePrefabObject);
				item.transform.parent = this.tabObject.transform;
				item.name = "item_" + i;
				item.transform.localScale = new Vector3(1f, 1f, 1f);
				EquipChooseItem component = item.GetComponent<EquipChooseItem>();
				// Grid order follows the sorted uid order, and each item's name carries its index.
				component.iEquipId = this.equipKeyList[i];
				component.type = EquipChooseItemType.EquipChooseItemType_equipChange;
			}
			this.tabObject.GetComponent<UIGrid>().Reposition();
		});
	}
}
