/*
 * Holds one R2CfgGuildLv row with three int fields that protobuf-net fills by member numbers 1 to
 * 3.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgGuildLv : R2ConfigBase<int, R2CfgGuildLv>
	{
		[ProtoMember (1)]
		public int guildLv;
		[ProtoMember (2)]
		public int expr;
		[ProtoMember (3)]
		public int baseMemCnt;
	}
}
