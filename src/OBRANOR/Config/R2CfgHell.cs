/*
 * Holds one R2CfgHell row: two ints and three string lists read by protobuf-net.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgHell : R2ConfigBase<int, R2CfgHell>
	{
		[ProtoMember (1)]
		public int floorId;
		[ProtoMember (2)]
		public int bossId;
		/// <summary>
		/// award and awardExt have separate member numbers, so data under one never fills the
		/// other.
		/// </summary>
		[ProtoMember (3)]
		public List<string> award;
		[ProtoMember (4)]
		public List<string> awardExt;
		[ProtoMember (5)]
		public List<string> boxShow;
	}
}
