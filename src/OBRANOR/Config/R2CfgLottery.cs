/*
 * Holds one R2CfgLottery row of four int fields read by protobuf-net.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgLottery : R2ConfigBase<int, R2CfgLottery>
	{
		[ProtoMember (1)]
		public int id;
		[ProtoMember (2)]
		public int awardType;
		[ProtoMember (3)]
		public int awardId;
		[ProtoMember (4)]
		public int awardNum;
	}
}
