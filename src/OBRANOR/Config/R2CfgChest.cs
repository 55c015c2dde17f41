/*
 * A chest item, the item spent to open it, and the item ids shown as its contents.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgChest: R2ConfigBase<int, R2CfgChest>{
		[ProtoMember(1)]
		public int itemId; //宝箱物品ID
		[ProtoMember(2)]
		public int costItemId; //开启消耗物品ID
		[ProtoMember(3)]
		public List<int> showItems; //展示物品ID
	}
}
