/*
 * The diamond price of a sweep purchase for each purchase count.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgCounter: R2ConfigBase<int, R2CfgCounter>{
		[ProtoMember(1)]
		public int count; //购买次数
		[ProtoMember(2)]
		public int diamondRush; //扫荡购买钻石
	}
}
