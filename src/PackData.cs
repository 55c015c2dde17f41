/*
 * Holds the fields shared by bag items: unique and item IDs, text, icon, quality, body part, job
 * and first main attribute. The strName and strDes getters ignore any set value: each read looks
 * up the item config by iItemID and overwrites the backing field with the localized text.
 */
using System;

public class PackData
{
	public int iUId { get; set; }
	public short iItemID{ get; set; }

	private string name;
	public string strName 
	{
		get
		{
			OBRANOR.Config.R2CfgItem itemInfo = OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)this.iItemID);
			
			string strNameID = itemInfo.lanNameID;
			name = LanguageRead.TextById(strNameID);

			return name;
		}
		set
		{
			name = value;
		}
	}
	private string des;
	public string strDes { 
		get
		{
			OBRANOR.Config.R2CfgItem itemInfo = OBRANOR.Config.R2ConfigBase<Int32, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)this.iItemID);
			
			string strDesID = itemInfo.lanDescID;
			
			des = LanguageRead.TextById(strDesID);
			return des;
		}
		set
		{
			des = value;
		}
	}
	public string strIcon { get; set; }
	public int iQuality{ get; set; }
	public int iBodyPartType{ get; set; }
	public int iJobType{ get; set; }

	public int iItemType{ get; set; }
	public int iItemSubType{ get; set; }
	public int iMultiUse{ get; set; }

	public int iMainAttrId1{ get; set; }
	public int iMainAttrId1Val{ get; set; }
}
