/*
 * Defines one R2CfgMerExploreRequire row for protobuf-net, with int fields and the string lists
 * mercJobs and reward.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMerExploreRequire : R2ConfigBase<int, R2CfgMerExploreRequire>
	{
		[ProtoMember (1)]
		public int taskLv;
		[ProtoMember (2)]
		public int reqId;
		/// <summary>
		/// mercNum and the mercJobs list are separate fields, and this class does not check one
		/// against the other.
		/// </summary>
		[ProtoMember (3)]
		public int mercNum;
		[ProtoMember (4)]
		public List<string> mercJobs;
		[ProtoMember (5)]
		public List<string> reward;
		[ProtoMember (6)]
		public int clientId;
		[ProtoMember (7)]
		public int hour;
	}
}
