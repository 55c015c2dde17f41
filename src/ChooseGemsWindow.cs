using UnityEngine;

/// <summary>
/// Gem choice window: lists the bag's gems, one copy of the GemItem template each, for the piece
/// being inlaid (GameData.itemGuid); a gem's button puts it on.
/// </summary>
public class ChooseGemsWindow : WindowBase 
{
	public UIGrid grid;
	public GemItem gemItemTemplate;

	// Use this for initialization
	void Awake ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		// GemItem reads its bag entry in its own Start, so iGemId is set on each copy before then.
		foreach (ConsumeItemBagData item in Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData.Values)
		{
			if (item.iItemSubType != (int)ItemSubType.ItemSubType_gem)
				continue;
			GameObject go = (GameObject)Object.Instantiate(gemItemTemplate.gameObject);
			go.transform.parent = grid.transform;
			go.transform.localScale = Vector3.one;
			go.SetActive(true);
			go.GetComponent<GemItem>().iGemId = item.iUId;
		}
		grid.Reposition();
	}
}
