/*
 * The reward strings given on one day number of the check-in table, protobuf-net tagged.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgCheckInDay: R2ConfigBase<int, R2CfgCheckInDay>{
		[ProtoMember(1)]
		public int day; //天数
		[ProtoMember(2)]
		public List<string> reward; //奖励(itemId,count)
	}
}
