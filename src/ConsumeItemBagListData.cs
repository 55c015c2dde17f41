/*
 * Holds the consumable bag as a dictionary keyed by each entry's unique id. InitData replaces the
 * whole content, UpdateItems merges changed entries in, and DeleteItems removes entries by unique
 * id. Both InitData and UpdateItems sort the entries by item id and insert them in that order. The
 * lookups by item id scan the entries linearly and stop at the first match.
 */
using System.Collections.Generic;
using LanveTo;

/// <summary>
/// 消耗道具道具集合
/// </summary>
public class ConsumeItemBagListData
{
	/// <summary>
	/// The key is the entry's unique id (iUId), not the item id, so several entries can share one
	/// item id.
	/// </summary>
	public Dictionary<int, ConsumeItemBagData> m_consumeItemBagListData = new Dictionary<int, ConsumeItemBagData>();

	public ConsumeItemBagListData()
	{

	}
	public void InitData(List<INFO_ITEM> dataList)
	{
		// A null list keeps the current content, while an empty list clears the bag.
		if(null == dataList)
		{
            return;
		}

        m_consumeItemBagListData.Clear();

		List<ConsumeItemBagData> lstData = new List<ConsumeItemBagData>();
		foreach(INFO_ITEM item in dataList)
        {
			ConsumeItemBagData bagData = new ConsumeItemBagData();
			bagData.DataParse(item);
			lstData.Add(bagData);
        }
		lstData.Sort();
		foreach (ConsumeItemBagData data in lstData)
		{
			// Dictionary.Add throws if two records carry the same unique id.
			m_consumeItemBagListData.Add(data.iUId, data);
		}
	}

	public bool InitSign()
	{
		if(m_consumeItemBagListData.Count>0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds new entries and replaces existing ones, then re-sorts everything. For example, a bag
	/// holding ids 5 and 9, updated with a new id 7, is rebuilt as 5, 7, 9. Entries that are not in
	/// the update list are kept.
	/// </summary>
	public void UpdateItems(List<INFO_ITEM> dataList)
	{
		if(null == dataList)
		{
			return;
		}
		List<ConsumeItemBagData> lstData = new List<ConsumeItemBagData>();
		foreach (INFO_ITEM item in dataList)
		{
			ConsumeItemBagData bagData = new ConsumeItemBagData();
			bagData.DataParse(item);
			lstData.Add(bagData);
		}
		foreach (ConsumeItemBagData data in lstData)
		{
			int key = data.iUId;

			if (m_consumeItemBagListData.ContainsKey(key))
			{
				m_consumeItemBagListData[key] = data;
			}
			else
			{
				m_consumeItemBagListData.Add(key, data);
			}
		}

		List<ConsumeItemBagData> lstSortData = new List<ConsumeItemBagData>();
		foreach (ConsumeItemBagData item in m_consumeItemBagListData.Values)
		{
			lstSortData.Add(item);
		}
		lstSortData.Sort();

		// The dictionary is emptied and refilled from the sorted list so that the insertion order
		// follows the item-id sort.
		m_consumeItemBagListData.Clear();

		foreach (ConsumeItemBagData data in lstSortData)
		{
			m_consumeItemBagListData.Add(data.iUId, data);
		}
	}

	/// <summary>
	/// Keys that are not present are skipped, because Remove just returns false for them.
	/// </summary>
	public void DeleteItems(List<int> keyList)
	{
		if(null == keyList)
		{
			return;
		}

		for(int i=0; i<keyList.Count; i++)
		{
			m_consumeItemBagListData.Remove(keyList[i]);
		}
	}

    public ConsumeItemBagData findItemByItemID(short itemID)
    {
        foreach(KeyValuePair<int,ConsumeItemBagData> item in m_consumeItemBagListData)
        {
            if(item.Value.iItemID==itemID)
            {
                return item.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the count of the first entry with this item id, or 0 when there is none; counts of
    /// other entries with the same id are not added.
    /// </summary>
    public int findItemNumByItemID(short itemID)
    {
        foreach (KeyValuePair<int, ConsumeItemBagData> item in m_consumeItemBagListData)
        {
            if (item.Value.iItemID == itemID)
            {
                return item.Value.iNum;
            }
        }
        return 0;
    }
    /// <summary>
    /// Keeps only entries of subtype 9 whose job type matches, and returns each as a pair [item id,
    /// count].
    /// </summary>
    public List<int[]> findItemByJobType(int jobType)
    {
        List<int[]> idList = new List<int[]>();
        foreach (ConsumeItemBagData item in m_consumeItemBagListData.Values)
        {
            if (item.iJobType == jobType&&item.iItemSubType==9)
            {
               int []s =new int[] { item.iItemID,item.iNum};
                idList.Add(s);
            }
        }
        return idList;
    }
    /// <summary>
    /// Sets the count on every entry with this item id. On 0 it removes the first match and returns
    /// at once, because going on with the foreach after changing the dictionary would throw.
    /// </summary>
    public void updateItem(short itemID,int num)
    {
        foreach (KeyValuePair<int, ConsumeItemBagData> item in m_consumeItemBagListData)
        {
            if (item.Value.iItemID == itemID)
            {
                item.Value.iNum = num;
                if (num == 0)
                {
                    m_consumeItemBagListData.Remove(item.Key);
                    return;
                }
            }
        }
    }
}
