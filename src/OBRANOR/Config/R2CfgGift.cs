/*
 * A gift item and what it holds; going by the field notes, num gives the count of each item in
 * giftID.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgGift: R2ConfigBase<int, R2CfgGift>{
		[ProtoMember(1)]
		public int itemId; //礼包物品ID
		[ProtoMember(2)]
		public List<int> giftID; //包含物品ID
		[ProtoMember(3)]
		public List<int> num; //包含物品数量
	}
}
