/*
 * One arena reward row: the diamonds, honor and prestige given for a range of ranks, as
 * protobuf-net tagged fields.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgArenaReward: R2ConfigBase<int, R2CfgArenaReward>{
		[ProtoMember(1)]
		public int id; //编号
		[ProtoMember(2)]
		public List<int> rank; //排名范围
		[ProtoMember(3)]
		public int diamond; //钻石
		[ProtoMember(4)]
		public int honor; //荣誉
		[ProtoMember(5)]
		public int prestige; //声望
	}
}
