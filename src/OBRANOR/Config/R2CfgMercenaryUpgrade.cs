/*
 * Holds one R2CfgMercenaryUpgrade row of three ints and a string list otherRes, read by
 * protobuf-net.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMercenaryUpgrade : R2ConfigBase<int, R2CfgMercenaryUpgrade>
	{
		[ProtoMember (1)]
		public int mercenaryID;
		[ProtoMember (2)]
		public int id;
		[ProtoMember (3)]
		public int medal;
		[ProtoMember (4)]
		public List<string> otherRes;
	}
}
