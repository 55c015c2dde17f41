/*
 * One recipe that turns fromNum of a material item, plus other resources, into a mercenary.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgComposeMer: R2ConfigBase<int, R2CfgComposeMer>{
		[ProtoMember(1)]
		public int itemID; //材料物品ID
		[ProtoMember(2)]
		public int targetID; //合成的佣兵ID
		[ProtoMember(3)]
		public int fromNum; //所需材料数量
		[ProtoMember(4)]
		public List<string> otherRes; //其他资源(itemId,count)
	}
}
