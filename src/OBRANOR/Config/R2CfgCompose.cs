/*
 * One compose recipe: fromNum of one material item plus a melt cost make the target item.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgCompose: R2ConfigBase<int, R2CfgCompose>{
		[ProtoMember(1)]
		public int itemID; //材料物品ID
		[ProtoMember(2)]
		public int targetID; //合成物品ID
		[ProtoMember(3)]
		public int fromNum; //所需材料数量
		[ProtoMember(4)]
		public int melt; //所需熔炼值
	}
}
