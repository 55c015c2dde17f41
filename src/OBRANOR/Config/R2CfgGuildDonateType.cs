/*
 * Describes one R2CfgGuildDonateType row for protobuf-net as eight int fields followed by one
 * string, DescId.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgGuildDonateType : R2ConfigBase<int, R2CfgGuildDonateType>
	{
		[ProtoMember (1)]
		public int id;
		[ProtoMember (2)]
		public int gold;
		[ProtoMember (3)]
		public int diamond;
		[ProtoMember (4)]
		public int fund;
		[ProtoMember (5)]
		public int gExpr;
		[ProtoMember (6)]
		public int guildGold;
		[ProtoMember (7)]
		public int liveness;
		/// <summary>
		/// An int field that a row omits stays at 0.
		/// </summary>
		[ProtoMember (8)]
		public int viplv;
		[ProtoMember (9)]
		public string DescId;
	}
}
