/*
 * Carries one R2CfgGuildCopy row for protobuf-net, mixing scalar fields with int and string lists
 * and one float.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgGuildCopy : R2ConfigBase<int, R2CfgGuildCopy>
	{
		[ProtoMember (1)]
		public int mapId;
		/// <summary>
		/// protobuf-net writes nothing for an empty list, so a list that had no elements can load
		/// as null rather than empty; check it before iterating.
		/// </summary>
		[ProtoMember (2)]
		public List<int> monsters;
		[ProtoMember (3)]
		public List<string> otherAward;
		[ProtoMember (4)]
		public int star;
		[ProtoMember (5)]
		public List<int> clientAwards;
		[ProtoMember (6)]
		public int firstKillRate;
		[ProtoMember (7)]
		public float firstKillATK;
		[ProtoMember (8)]
		public int baseNum;
	}
}
