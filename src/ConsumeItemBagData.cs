/*
 * Builds one consumable bag entry in two ways. DataParse reads a server item record, and Init
 * takes a bare item id and count. Both copy the display and usage fields from the item config row
 * for that id: icon, quality, localized name and description, type, subtype, multi-use flag, first
 * main attribute and job type. CompareTo orders entries by item id so that List.Sort can arrange
 * them.
 */
using System;
using OBRANOR.Config;
using LanveTo;

/// <summary>
/// 消耗道具数据
/// </summary>
public class ConsumeItemBagData : PackData, IComparable
{
	//数量
	public int iNum { get; set; }
	

    public void DataParse(INFO_ITEM data)
    {
        // A null record leaves every field untouched, so the entry keeps whatever it held before.
        if (data == null)
        {
            return;
        }

        iUId = data.itemGuid;
        iItemID = data.itemId;
        iNum = data.stack;

        int typeId = iItemID;
        // The config row is read without a null check, so an item id missing from the table fails
        // here.
        R2CfgItem itemConfig = R2ConfigBase<int, R2CfgItem>.dataMap.Get(typeId);
        String nameId = itemConfig.lanNameID;
        String desId = itemConfig.lanDescID;
        strIcon = itemConfig.icon;
        iQuality = itemConfig.quality;

        strName = LanguageRead.TextById(nameId);
        strDes = LanguageRead.TextById(desId);
        iItemType = itemConfig.typeID;
        iItemSubType = itemConfig.subType;
        iMultiUse = itemConfig.multiUse;
        iMainAttrId1 = itemConfig.mainAttrID1;
        iMainAttrId1Val = itemConfig.mainAttrVal1;
        iJobType = itemConfig.jobType;
    }
    public void Init(int itemId,int itemNum)
    {
        // Init stores the id as a short before the config lookup, which still uses the full int.
        iItemID =(short)itemId;
        iNum = itemNum;
        R2CfgItem itemConfig = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemId);
        String nameId = itemConfig.lanNameID;
        String desId = itemConfig.lanDescID;
        strIcon = itemConfig.icon;
        iQuality = itemConfig.quality;

        strName = LanguageRead.TextById(nameId);
        strDes = LanguageRead.TextById(desId);
        iItemType = itemConfig.typeID;
        iItemSubType = itemConfig.subType;
        iMultiUse = itemConfig.multiUse;
        iMainAttrId1 = itemConfig.mainAttrID1;
        iMainAttrId1Val = itemConfig.mainAttrVal1;
        iJobType = itemConfig.jobType;
    }
    /// <summary>
    /// Returns -1 when this id is smaller and 1 otherwise, so equal ids also give 1 and 0 comes
    /// back only for null. An argument that is not PackData becomes null after the as-cast, and the
    /// catch turns the resulting exception into a plain Exception carrying the same message.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj == null)
        {
            return 0;
        }

        int r = 0;
        try
        {
            PackData other = obj as PackData;
            if (iItemID < other.iItemID)
            {
                r = -1;
            }
            else
            {
                r = 1;
            }

            return r;
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }
    }
}
