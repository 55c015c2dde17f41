/*
 * Holds one R2CfgGuildBossLv row: five int fields that protobuf-net fills by member numbers 1 to
 * 5.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgGuildBossLv : R2ConfigBase<int, R2CfgGuildBossLv>
	{
		/// <summary>
		/// A row that omits a field leaves it at 0.
		/// </summary>
		[ProtoMember (1)]
		public int lv;
		[ProtoMember (2)]
		public int watchlv;
		[ProtoMember (3)]
		public int hp;
		[ProtoMember (4)]
		public int fund;
		[ProtoMember (5)]
		public int expr;
	}
}
