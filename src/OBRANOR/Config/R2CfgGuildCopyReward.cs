/*
 * Holds an ID and two string lists in one R2CfgGuildCopyReward row read by protobuf-net.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgGuildCopyReward : R2ConfigBase<int, R2CfgGuildCopyReward>
	{
		[ProtoMember (1)]
		public int ID;
		/// <summary>
		/// Each list keeps its elements in the order they appear in the data.
		/// </summary>
		[ProtoMember (2)]
		public List<string> rank;
		[ProtoMember (3)]
		public List<string> award;
	}
}
