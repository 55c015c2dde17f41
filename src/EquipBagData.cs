/*
 * Builds the bag view of an equipment item from an INFO_EQUIP record plus the static item,
 * strengthen, seal and gem config tables, derives its display fields and scores, and keeps a
 * collection of such items ordered for the bag. DataParse copies the record, fills display fields
 * from the item config, then calls dataSet, which rescales the main attribute values by the
 * strengthen rate and derives iFirstScore, iScore and iTransform. Init fills an item from config
 * alone, for an item ID with no record. The source property links back to the record and rebuilds
 * one with InfoEquipParse when none is set. EquipBagListData parses record lists, sorts them with
 * CompareTo, stores them by unique ID and answers best-equipment queries that read the shared
 * GameData singleton.
 */
using System;
using System.Collections.Generic;

public class EquipBagData : PackData, IComparable
{
	/// <summary>
	/// Backing field for source; it stays null until DataParse assigns it or the first read of
	/// source builds it with InfoEquipParse.
	/// </summary>
	public LanveTo.INFO_EQUIP _source=null;

	public int iStrenLv{ get; set; }
	public int iFmId{ get; set; }
	public int iLocked{ get; set; }
	public int iRoleId{ get; set; }
	public int iLv{ get; set; }

	public int iMainAttrId2{ get; set; }
	public int iMainAttrId2Val{ get; set; }
	public int iSTRValueBase{ get; set; }
	public int iSTRValue{ get; set; }
	public int iAGIValueBase{ get; set; }
	public int iAGIValue{ get; set; }
	public int iINTValueBase{ get; set; }
	public int iINTValue{ get; set; }
	public int iSTAValueBase{ get; set; }
	public int iSTAValue{ get; set; }
	public int iFirstScore{ get; set; }
	public int iScore{ get; set; }
	public int iTransform{ get; set; }
	public bool bSmeltSign{ get; set; }

	public int iSuit{ get; set; }
	public float iSoureRate{ get; set; }

	public List<AttrData> rdmAttrs=new List<AttrData> ();
	public List<short> gems=new List<short> ();
	public List<string> gemIconNames=new List<string> ();

	/// <summary>
	/// InfoEquipParse marks the rebuilt record as sealed only when this ID is a key of the seal-fix
	/// table.
	/// </summary>
	public int iSealId{ get; set; }//注灵ID

	public LanveTo.INFO_EQUIP source
	{
		get
		{
			// With no record set, the first read builds one from the current fields and caches it,
			// so later reads return that snapshot even if the fields change afterwards.
			if(_source == null)
			{
				_source = InfoEquipParse ();
			}
			return _source;
		}
		set
		{
			_source = value;
		}
	}

	public int UnSealCost
	{
		get
		{
			// Orange quality costs 5 and darkgreen costs 20; any other quality falls through to
			// 9999.
			switch((ItemQualityType)iQuality)
			{
				case ItemQualityType.ItemQualityType_orange:
					return 5;
				case ItemQualityType.ItemQualityType_darkgreen:
					return 20;
			}
			return 9999;
		}
	}

	/// <summary>
	/// 是否在充能中
	/// </summary>
	public bool IsInSeal
	{
		get
		{
			if (source == null)
				return false;

			// IsUnSeal below requires more than zero seal attributes, so at most one of the two is
			// true; both are false when isseal is not 1.
			return source.isseal==1 && source.sealAttrs.Count==0;
		}
	}

	/// <summary>
	/// 是否可以进行属性刷新
	/// </summary>
	public bool IsUnSeal
	{
		get
		{
			if(source == null)
				return false;

			return source.isseal==1 && source.sealAttrs.Count>0;
		}
	}

	/// <summary>
	/// Rebuilds a record from this object's fields: the strengthen level and fm ID are narrowed to
	/// short and locked to byte, each random attribute goes back through InfoAttrParse, and the gem
	/// list object is shared, not copied.
	/// </summary>
	public LanveTo.INFO_EQUIP InfoEquipParse()
	{
		LanveTo.INFO_EQUIP tempEquip = new LanveTo.INFO_EQUIP ();
		if(tempEquip == null)return null;

		tempEquip.itemGuid = iUId;
		tempEquip.itemId = iItemID;
		tempEquip.strenLv = (short)iStrenLv;
		tempEquip.fmId = (short)iFmId;
		tempEquip.locked = (byte)iLocked;
		tempEquip.roleId = iRoleId;

		tempEquip.rdmAttrs.Clear ();
		foreach(AttrData attrData in rdmAttrs)
		{
			LanveTo.INFO_ATTR tempAttr=attrData.InfoAttrParse();
			tempEquip.rdmAttrs.Add(tempAttr);
		}
		tempEquip.gem = gems;

		// Each seal-fix attr string is split on commas, the first cell parsed as a byte attribute
		// ID and the second as an int value; for example "3,120" gives attrId 3, attrVal 120. A
		// malformed cell throws from the Parse calls, and that exception leaves the source getter.
		if(OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgSealFix>.dataMap.ContainsKey(iSealId))
		{
			OBRANOR.Config.R2CfgSealFix sealData = OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgSealFix>.dataMap[iSealId];
			tempEquip.isseal = 1;
			tempEquip.sealAttrs = new List<LanveTo.INFO_ATTR>();
            for (int is_address = 0; is_address < sealData.attrs.Count; is_address++)
            {
                var item = sealData.attrs [is_address];
				string[] cellValue = item.Split(',');
				tempEquip.sealAttrs.Add(new LanveTo.INFO_ATTR()
				{
					attrId = byte.Parse(cellValue[0]),
					attrVal = int.Parse(cellValue[1])
				});
			}
		}

		return tempEquip;
	}

	/// <summary>
	/// Null input leaves the object unchanged. The record is stored in source and rdmAttrs is
	/// rebuilt before dataSet runs, because dataSet reads both source.sealAttrs and rdmAttrs.
	/// </summary>
	public void DataParse(LanveTo.INFO_EQUIP data)
	{
		if(data == null)return;

		this.iUId = data.itemGuid;
		this.iItemID = data.itemId;
		this.iStrenLv = data.strenLv;
		this.iFmId = data.fmId;
		this.iLocked = data.locked;
		source = data;

		rdmAttrs.Clear ();
		foreach(LanveTo.INFO_ATTR attrData in data.rdmAttrs)
		{
			AttrData tempAttr = new AttrData();
			tempAttr.DataParse(attrData);
			rdmAttrs.Add(tempAttr);
		}
		// gems now refers to the record's own list object, so a change made through either one
		// shows in both.
		gems = data.gem;
		this.iRoleId = data.roleId;

		int iEquipID = iItemID;
		// The display fields below come from the item config for iItemID, not from the record.
		OBRANOR.Config.R2CfgItem itemInfo = OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgItem>.dataMap.Get(iEquipID);

		string strNameID = itemInfo.lanNameID;
		string strDesID = itemInfo.lanDescID;
		this.strIcon = itemInfo.icon;
		this.iQuality = itemInfo.quality;
		this.iLv = itemInfo.lv;
		this.iBodyPartType = itemInfo.bodyParts;
		this.iJobType = itemInfo.jobType;
		this.iMainAttrId1 = itemInfo.mainAttrID1;
		this.iMainAttrId1Val = itemInfo.mainAttrVal1;
		this.iMainAttrId2 = itemInfo.mainAttrID2;
		this.iMainAttrId2Val = itemInfo.mainAttrVal2;
		// A zero entry in gems is skipped as an empty slot; each non-zero gem ID looks up its icon
		// in the item table.
		for(int i=0;i<gems.Count;i++)
		{
			if(gems[i]!=0)
			{
				OBRANOR.Config.R2CfgItem aGem = OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgItem>.dataMap.Get(gems[i]);
				gemIconNames.Add(aGem.icon);
			}
		}

		// PackData's strName and strDes getters re-read the text from config on every access, so
		// these assignments only set the backing fields.
		this.strName = LanguageRead.TextById(strNameID);
		this.strDes = LanguageRead.TextById(strDesID);
		this.bSmeltSign = false;

		this.iSuit=itemInfo.suit;
		// iSoureRate is the config score; dataSet multiplies the base score by it.
		this.iSoureRate = itemInfo.score;

		// Runs last because it needs iItemID, iQuality, iStrenLv, both main attribute IDs and
		// source, all set above.
		dataSet ();
	}

	/// <summary>
	/// Fills the object from config only: identity, strengthen level, lock, role and both lists are
	/// reset, and source is left as it was. The full int itemID is used for the lookup, while
	/// iItemID keeps its short-narrowed value.
	/// </summary>
	public void Init(int itemID)
	{
		iUId = 0;
		iItemID = (short)itemID;
		iStrenLv = 0;
		iFmId = 0;
		iLocked = 0;
		rdmAttrs.Clear ();
		gems.Clear();
		iRoleId = 0;

		OBRANOR.Config.R2CfgItem itemInfo = OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgItem>.dataMap.Get(itemID);

		string strNameID = itemInfo.lanNameID;
		string strDesID = itemInfo.lanDescID;
		this.strIcon = itemInfo.icon;
		this.iQuality = itemInfo.quality;
		this.iLv = itemInfo.lv;
		this.iBodyPartType = itemInfo.bodyParts;
		this.iJobType = itemInfo.jobType;
		this.iMainAttrId1 = itemInfo.mainAttrID1;
		this.iMainAttrId1Val = itemInfo.mainAttrVal1;
		this.iMainAttrId2 = itemInfo.mainAttrID2;
		this.iMainAttrId2Val = itemInfo.mainAttrVal2;
		this.strName = LanguageRead.TextById(strNameID);
		this.strDes = LanguageRead.TextById(strDesID);
		this.bSmeltSign = false;

		this.iSuit = itemInfo.suit;

		// All four base values take rdmAttr[0] and all four current values take rdmAttr[1], so the
		// config array needs at least two entries.
		iSTRValueBase =itemInfo.rdmAttr [0];
		iSTRValue = itemInfo.rdmAttr [1];
		iAGIValueBase =itemInfo.rdmAttr [0];
		iAGIValue = itemInfo.rdmAttr[1];
		iINTValueBase = itemInfo.rdmAttr[0];
		iINTValue = itemInfo.rdmAttr[1];
		iSTAValueBase = itemInfo.rdmAttr[0];
		iSTAValue = itemInfo.rdmAttr[1];

		Dictionary<int,AttrData> attrDictionary =Singleton<GameData>.Instance.attrDictionary;
		// Each sum multiplies one STR value by the per-score weights of attribute IDs 1 to 4; for
		// example a base of 10 with weights 2, 3, 1 and 4 gives 100.
		int attrValue = ((int)iSTRValueBase)*attrDictionary[1].iAttrPerScore+((int)iSTRValueBase)*attrDictionary[2].iAttrPerScore+((int)iSTRValueBase)*attrDictionary[3].iAttrPerScore+((int)iSTRValueBase)*attrDictionary[4].iAttrPerScore;

		int attrValue1 = (int)iSTRValue*attrDictionary[1].iAttrPerScore+(int)iSTRValue*attrDictionary[2].iAttrPerScore+(int)iSTRValue*attrDictionary[3].iAttrPerScore+(int)iSTRValue*attrDictionary[4].iAttrPerScore;
		int attrValue2 = 0;
		// With no second main attribute, only the first counts; with both set, both count; when
		// iMainAttrId2 is set but iMainAttrId1 is 0, attrValue2 stays 0. For example, a first
		// value of 50 with weight 2 and no second attribute gives 100.
		if(iMainAttrId2 == 0)
		{
			attrValue2 = (int)itemInfo.mainAttrVal1*attrDictionary[iMainAttrId1].iAttrPerScore;
		}
		else if(iMainAttrId1 != 0)
		{
			attrValue2 = (int)itemInfo.mainAttrVal1*attrDictionary[iMainAttrId1].iAttrPerScore + (int)itemInfo.mainAttrVal2*attrDictionary[iMainAttrId2].iAttrPerScore;
		}

		// Unlike dataSet, no rate, seal, strengthen or gem factors apply here: iFirstScore uses
		// the base values and iScore uses the current values.
		iFirstScore = attrValue+attrValue2;
		iScore = attrValue1+attrValue2;
		iTransform = 0;
	}

	/// <summary>
	/// Recomputes the main values and the three scores from the strengthen table, the item config,
	/// rdmAttrs and source.sealAttrs; DataParse calls it once every input is set.
	/// </summary>
	public void dataSet()
	{
		OBRANOR.Config.R2CfgStrengthen strenInfo = OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgStrengthen>.dataMap.Get(iStrenLv);
		OBRANOR.Config.R2CfgItem itemInfo = OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgItem>.dataMap.Get(this.iItemID);
		// Indexed by quality minus one, so quality must be at least 1 and within the array. Scaled
		// main values are floored: 45 * 1.5 = 67.5 becomes 67.
		float strenRate = strenInfo.strenRate[this.iQuality - 1];
		this.iMainAttrId1Val = (int)Math.Floor(itemInfo.mainAttrVal1 * strenRate);
		this.iMainAttrId2Val = (int)Math.Floor(itemInfo.mainAttrVal2 * strenRate);

		int tempSTRValueBase = 0;
		// Reads attribute IDs 1 to 4 from rdmAttrs; an ID that is not present contributes 0.
		tempSTRValueBase = GetEquipAttrValById (1);
		iSTRValueBase =tempSTRValueBase;

		int tempAGIValueBase = 0;
		tempAGIValueBase = GetEquipAttrValById (2);
		iAGIValueBase = tempAGIValueBase;

		int tempINTValueBase = 0;

		tempINTValueBase = GetEquipAttrValById (3);
		iINTValueBase = tempINTValueBase;
		int tempSTAValueBase = 0;
		tempSTAValueBase = GetEquipAttrValById (4);
		iSTAValueBase = tempSTAValueBase;
		Dictionary<int,AttrData> attrDictionary =Singleton<GameData>.Instance.attrDictionary;
		// Weighted sum of the four values; for example STR 10, AGI 0, INT 5 and STA 0 with weights
		// 2, 3, 1 and 4 give 25.
		int attrValue = tempSTRValueBase*attrDictionary[1].iAttrPerScore+tempAGIValueBase*attrDictionary[2].iAttrPerScore+tempINTValueBase*attrDictionary[3].iAttrPerScore+tempSTAValueBase*attrDictionary[4].iAttrPerScore;
		iSTRValue =  tempSTRValueBase;
		iAGIValue = tempAGIValueBase;
		iINTValue = tempINTValueBase;
		iSTAValue = tempSTAValueBase;
		int attrValue1 = tempSTRValueBase*attrDictionary[1].iAttrPerScore+tempAGIValueBase*attrDictionary[2].iAttrPerScore+tempINTValueBase*attrDictionary[3].iAttrPerScore+tempSTAValueBase*attrDictionary[4].iAttrPerScore;
		int attrValue2 = 0;
		// The unscaled config main values are used here, not the strengthened ones computed above;
		// strengthening enters iScore separately as strengthValue.
		if(iMainAttrId2 == 0)
		{
			attrValue2 = (int)itemInfo.mainAttrVal1*attrDictionary[iMainAttrId1].iAttrPerScore;
		}
		else if(iMainAttrId1 != 0)
		{
			attrValue2 = (int)itemInfo.mainAttrVal1*attrDictionary[iMainAttrId1].iAttrPerScore + ((int)itemInfo.mainAttrVal2)*attrDictionary[iMainAttrId2].iAttrPerScore;
		}

		// Each seal attribute adds 0.02 per tier: range1 adds 0.02, range2 adds 0.04, range3 adds
		// 0.06, and a value outside all three adds nothing. The ranges are tested in order, so
		// overlapping ranges resolve to the lowest tier. Two attributes in tiers 1 and 3 give
		// 1.08.
		float sealRate = 1f;
		for(int i=0;i<source.sealAttrs.Count;i++)
		{
			LanveTo.INFO_ATTR attr = source.sealAttrs[i];
			//计算sealAtrrRate
			OBRANOR.Config.R2CfgSealRate sealAttrRateInfo = OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgSealRate>.dataMap [attr.attrId];
			int rangeTier = 0;
			if(attr.attrVal>=sealAttrRateInfo.range1[0] && attr.attrVal<=sealAttrRateInfo.range1[1])
			{
				rangeTier = 1;
			}
			else if(attr.attrVal>=sealAttrRateInfo.range2[0] && attr.attrVal<=sealAttrRateInfo.range2[1])
			{
				rangeTier = 2;
			}
			else if(attr.attrVal>=sealAttrRateInfo.range3[0] && attr.attrVal<=sealAttrRateInfo.range3[1])
			{
				rangeTier = 3;
			}
			sealRate += rangeTier*0.02f;
		}

		//计算注灵
		iFirstScore = (int)((attrValue2+attrValue) * iSoureRate*sealRate);

		int strengthValue = 0;
		if (iStrenLv > 0) {
			// Strengthen bonus is (rate - 1) times the main part; rate 1.5 with attrValue2 100
			// gives 50. A level that is not positive leaves the bonus at 0.
			strengthValue = (int)((strenInfo.strenRate[this.iQuality - 1]-1)*attrValue2);
		} else if (iStrenLv == 0) {
			strengthValue = 0;
		}

		int gemValue = 0;
		for(int i=0;i<gems.Count;i++)
		{
			if(gems[i]!=0)
			{
				OBRANOR.Config.R2CfgItem gem = OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgItem>.dataMap.Get(gems[i]);
				// Each non-zero gem adds its first main value times that attribute's per-score
				// weight.
				int temp = gem.mainAttrVal1*attrDictionary[gem.mainAttrID1].iAttrPerScore;
				gemValue += temp;
			}
		}

		// iScore applies iSoureRate but not sealRate, then adds the strengthen and gem parts,
		// which iTransform keeps alone. With the numbers above, a strengthen bonus of 50 and gems
		// worth 30, iScore is 187 + 80 = 267 and iTransform is 80.
		iScore = (int)((attrValue2+attrValue) * iSoureRate) + strengthValue + gemValue;
		iTransform = strengthValue + gemValue;
	}

	/// <summary>
	/// Bag ordering, highest first: sealed items come before unsealed ones. Among sealed items, one
	/// with seal attributes comes before one still without them. Remaining ties go by quality, then
	/// level, then iScore, then iUId, each descending. The final else also covers isseal values
	/// other than 0 and 1. No path returns 0.
	/// </summary>
	public int CompareTo(object obj)
	{
		int cmp=0;
		try
		{
			// A non-EquipBagData argument becomes null and throws on dereference; the catch
			// rethrows a new Exception that carries only the message, so the original type and
			// stack are lost.
			EquipBagData bagData = obj as EquipBagData;

			if(this.source.isseal==1 && bagData.source.isseal==0)
			{
				cmp = -1;
			}
			else if(this.source.isseal==0 && bagData.source.isseal == 1)
			{
				cmp = 1;
			}
			else if(this.source.isseal==1 && bagData.source.isseal==1)
			{
				// These two cases return at once instead of setting cmp.
				if(this.IsInSeal && bagData.IsUnSeal)
				{
					return 1;
				}
				else if(this.IsUnSeal && bagData.IsInSeal)
				{
					return -1;
				}
				else
				{
					if (this.iQuality > bagData.iQuality)
					{
						cmp = -1;
					}
					else if (this.iQuality == bagData.iQuality)
					{
						if(this.iLv>bagData.iLv)
						{
							cmp = -1;
						}
						else if(this.iLv == bagData.iLv)
						{
							if(this.iScore>bagData.iScore)
							{
								cmp = -1;
							}
							else if(this.iScore == bagData.iScore)
							{
								if(this.iUId>bagData.iUId)
								{
									cmp = -1;
								}
								else
								{
									cmp = 1;
								}
							}
							else
							{
								cmp = 1;
							}
						}
						else
						{
							cmp = 1;
						}
					}
					else
					{
						cmp = 1;
					}
				}
			}
			else
			{
				if (this.iQuality > bagData.iQuality)
				{
					cmp = -1;
				}
				else if (this.iQuality == bagData.iQuality)
				{
					if(this.iLv>bagData.iLv)
					{
						cmp = -1;
					}
					else if(this.iLv == bagData.iLv)
					{
						if(this.iScore>bagData.iScore)
						{
							cmp = -1;
						}
						else if(this.iScore == bagData.iScore)
						{
							if(this.iUId>bagData.iUId)
							{
								cmp = -1;
							}
							else
							{
								cmp = 1;
							}
						}
						else
						{
							cmp = 1;
						}
					}
					else
					{
						cmp = 1;
					}
				}
				else
				{
					cmp = 1;
				}	

			}
		}
		catch(Exception ex)
		{
			throw new Exception(ex.Message);
		}
		return cmp ;
	}

	/// <summary>
	/// 通过属性ID取得属性的值
	/// </summary>
	/// <returns>The equip attr value by identifier.</returns>
	/// <param name="id">Identifier.</param>
	public int GetEquipAttrValById(byte id)
	{
		int value = 0;
		for (int i=0; i<rdmAttrs.Count; i++) {
			if(rdmAttrs[i].iAttrId == id)
			{
				return rdmAttrs[i].iAttrVal;
			}
		}

		return value;
	}
}

public class EquipBagListData
{
	public Dictionary<int, EquipBagData> m_equipBagListData = new Dictionary<int, EquipBagData>();
	List<EquipBagData> m_equipDataList = new List<EquipBagData>();

	/// <summary>
	/// Replaces every entry, while null input keeps the current contents. A duplicate itemGuid
	/// makes Add throw after the dictionary has been cleared and partly refilled.
	/// </summary>
	public void InitData(List<LanveTo.INFO_EQUIP> dataList)
	{
		if(dataList == null)return;

		m_equipBagListData.Clear();

		List<EquipBagData> tempList = new List<EquipBagData>();
		foreach(LanveTo.INFO_EQUIP itemInfo in dataList)
		{
			EquipBagData tempData = new EquipBagData();
			tempData.DataParse(itemInfo);
			tempList.Add(tempData);
		}
		tempList.Sort ();

		foreach(EquipBagData tempData in tempList)
		{			
			m_equipBagListData.Add(tempData.iUId,tempData);
		}
	}

	/// <summary>
	/// True only when at least one entry is stored, so an empty bag reads the same as one that was
	/// never loaded.
	/// </summary>
	public bool InitSign()
	{
		if (m_equipBagListData.Count > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Merges by iUId, replacing existing entries with freshly parsed objects and adding new ones,
	/// then re-sorts everything and reinserts it in that order. Items missing from dataList stay;
	/// removal goes through DeleteItems.
	/// </summary>
	public void UpdateItems(List<LanveTo.INFO_EQUIP> dataList)
	{
		if(dataList == null)return;

		List<EquipBagData> tempList = new List<EquipBagData>();
		foreach(LanveTo.INFO_EQUIP itemInfo in dataList)
		{
			EquipBagData tempData = new EquipBagData();
			tempData.DataParse(itemInfo);
			tempList.Add(tempData);
		}

		foreach(EquipBagData itemData in tempList)
		{
			int uid = itemData.iUId;
			if(m_equipBagListData.ContainsKey(uid))
			{
				m_equipBagListData[uid] = itemData;
			}
			else
			{
				m_equipBagListData.Add (uid, itemData);
			}
		}

		List<EquipBagData> tempDataList = new List<EquipBagData> ();
		foreach(EquipBagData itemData in m_equipBagListData.Values)
		{
			tempDataList.Add (itemData);
		}
		tempDataList.Sort ();

		m_equipBagListData.Clear ();
		foreach(EquipBagData data in tempDataList)
		{
			m_equipBagListData.Add (data.iUId, data);
		}
	}

	/// <summary>
	/// 单个物品刷新(事物件)
	/// </summary>
	/// <param name="data">A data.</param>
	public void UpdateItem(LanveTo.INFO_EQUIP data)
	{
		if(data == null)return;
		EquipBagData tempData = new EquipBagData ();
		tempData.DataParse (data);
		int id = tempData.iUId;
		if (m_equipBagListData.ContainsKey (id)) {
			m_equipBagListData [id] = tempData;
		}
		//UI刷新
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
	}

	/// <summary>
	/// Keys that are not present are ignored, since Dictionary.Remove returns false for them.
	/// </summary>
	public void DeleteItems(List<int> keyList)
	{
		for(int i=0;i<keyList.Count;i++)
		{
			m_equipBagListData.Remove(keyList[i]);
		}
	}

	/// <summary>
	/// Looks keys up in the GameData singleton's bag list, not in this instance; each key in
	/// equipWareKeyList must exist there, because the indexer throws for a missing key.
	/// </summary>
	public bool IsequipOn(int roleID,int itemID)
	{
		for (int i = 0; i < Singleton<GameData>.Instance.equipWareKeyList.Count; i++) {

			int key = Singleton<GameData>.Instance.equipWareKeyList[i];
			EquipBagData data =  Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[key];
			if(data!=null)
			{
				if(data.iRoleId == roleID && data.iItemID ==itemID)
				{
					return true;
				}
			}

		}
		return false;
	}

	/// <summary>
	/// 角色带上了多少件同一系列装备
	/// </summary>
	/// <returns>The num on.</returns>
	/// <param name="roleID">Role I.</param>
	public int suitNumOn(int roleID,int suitID)
	{
		int value = 0;
		for (int i = 0; i < Singleton<GameData>.Instance.equipWareKeyList.Count; i++)
		{
			int key = Singleton<GameData>.Instance.equipWareKeyList[i];
			EquipBagData data = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[key];
			if(data!=null)
			{
				if(data.iRoleId == roleID && data.iSuit==suitID)
				{
					value++;
				}
			}
		}
		
		return value;
	}

	/// <summary>
	/// True only when a best candidate exists and is a different item from equipUId; if the top
	/// pick is that same item, the result is false.
	/// </summary>
	public bool BetterSign(int bodyPartType,int equipUId,byte iCareer,int iRoleId)
	{
		EquipBagData betterEquip = GetBetterEquip (bodyPartType, equipUId, iCareer,iRoleId);

		if (betterEquip == null)
		{
			return false;
		}

		if (betterEquip.iUId == equipUId)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// 背包中最优装备
	/// </summary>
	/// <param name="bodyPartType">Body part type.</param>
	/// <param name="equipUId">Equip U identifier.</param>
	/// <param name="iCareer">I career.</param>
	/// <param name="iRoleId">I role identifier.</param>
	public EquipBagData GetBetterEquip(int bodyPartType,int equipUId,byte iCareer,int iRoleId)
	{
		EquipBagData bestEquip = null;

		List<EquipBagData> allEquipData = new List<EquipBagData> ();
		foreach(EquipBagData equipData in m_equipBagListData.Values)
		{
			if(Singleton<GameData>.Instance.playerData.accInfo.regenerateLv==0)
			{
				if(equipData.iLv<=Singleton<GameData>.Instance.playerData.iLv+10)//轉生不存在
				{
					allEquipData.Add (equipData);
				}
			}
			else
			{
				allEquipData.Add (equipData);
			}
		}

		//按照 价值>等级>品级>UID 排序
		allEquipData.Sort ((EquipBagData obj1, EquipBagData obj2) => 
			{
				// Sorts by iScore, then iLv, then iQuality, then iUId, all descending; 0 comes
				// back only when the iUId values are equal.
				int sign = 0;
				if(obj1.iScore>obj2.iScore)
				{
					sign = -1;
				}
				else if(obj1.iScore == obj2.iScore)
				{
					if(obj1.iLv>obj2.iLv)
					{
						sign = -1;
					}
					else if(obj1.iLv == obj2.iLv)
					{
						if(obj1.iQuality>obj2.iQuality)
						{
							sign = -1;
						}
						else if(obj1.iQuality == obj2.iQuality)
						{
							if(obj1.iUId > obj2.iUId)
							{
								sign = -1;
							}
							else if (obj1.iUId < obj2.iUId)
							{
								sign = 1;
							}
						}
						else
						{
							sign = 1;
						}
					}
					else
					{
						sign = 1;
					}
				}
				else 
				{
					sign = 1;
				}

				return sign;
			});

		for (int i =0; i < allEquipData.Count; i++) {

			EquipBagData betterEquip = allEquipData[i];

			if(betterEquip.iBodyPartType == bodyPartType)
			{
				if(betterEquip.iRoleId == 0 || betterEquip.iRoleId == iRoleId)
				{
					if(betterEquip.iJobType == 0 || betterEquip.iJobType == iCareer)
					{
						bestEquip = betterEquip;
						break;
					}
				}
			}
		}

		return bestEquip;
	}

	/// <summary>
	/// 返回预显示的装备
	/// </summary>
	/// <returns>The equips.</returns>
	public List<int> BetterEquips(byte iCareer,int iRoleId)
	{
		List<int> quips = new List<int> ();
		quips.Clear ();

		List<EquipBagData> allEquipData = new List<EquipBagData> ();
		foreach(EquipBagData equipData in m_equipBagListData.Values)
		{
			if(Singleton<GameData>.Instance.playerData.accInfo.regenerateLv==0)
			{
				if(equipData.iLv<=Singleton<GameData>.Instance.playerData.iLv+10)//轉生不存在
				{
					allEquipData.Add (equipData);
				}
			}
			else
			{
				allEquipData.Add (equipData);
			}
		}


		//按照 价值>等级>品级>UID 排序
		allEquipData.Sort ((EquipBagData obj1, EquipBagData obj2) => 
			{
				int sign = 0;
				if (obj1.iScore > obj2.iScore)
				{
					sign = -1;
				}
				else if (obj1.iScore == obj2.iScore)
				{
					if (obj1.iLv > obj2.iLv)
					{
						sign = -1;
					}
					else if (obj1.iLv == obj2.iLv)
					{
						if (obj1.iQuality > obj2.iQuality)
						{
							sign = -1;
						}
						else if (obj1.iQuality == obj2.iQuality)
						{
							if (obj1.iUId > obj2.iUId)
							{
								sign = -1;
							}
							else if (obj1.iUId < obj2.iUId)
							{
								sign = 1;
							}
						}
						else
						{
							sign = 1;
						}
					}
					else
					{
						sign = 1;
					}
				}
				else
				{
					sign = 1;
				}

				return sign;
			});

		//按照装备种类从低到高进行遍历，然后取值

		for (int i=1; i<=10; i++)
		{
			for (int j =0; j < allEquipData.Count; j++)
			{
				EquipBagData betterEquip = allEquipData[j];

				if (betterEquip.iBodyPartType == i)
				{
					if(betterEquip.iRoleId == 0 || betterEquip.iRoleId == iRoleId)
					{
						if(betterEquip.iJobType==0 || betterEquip.iJobType==iCareer)
						{
							//存在更优装备，并且改装备无角色Id

							if(betterEquip.iRoleId == 0)
							{
								quips.Add (betterEquip.iUId);
							}
							break;
						}
					}
				}
			}
		}
		return quips;
	}
}
