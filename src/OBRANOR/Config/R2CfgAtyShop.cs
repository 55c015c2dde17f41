/*
 * One activity shop entry: an item and its count at a position, protobuf-net tagged.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgAtyShop: R2ConfigBase<int, R2CfgAtyShop>{
		[ProtoMember(1)]
		public int index; //序号
		[ProtoMember(2)]
		public int itemId; //物品ID
		[ProtoMember(3)]
		public int num; //数量
	}
}
