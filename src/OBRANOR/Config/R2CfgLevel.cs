/*
 * Carries one R2CfgLevel row for protobuf-net: two ints and three strings, with strMonster and
 * strMerc kept as single strings rather than lists.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgLevel : R2ConfigBase<int, R2CfgLevel>
	{
		[ProtoMember (1)]
		public int nID;
		[ProtoMember (2)]
		public string strName;
		[ProtoMember (3)]
		public int nBoss;
		[ProtoMember (4)]
		public string strMonster;
		[ProtoMember (5)]
		public string strMerc;
	}
}
