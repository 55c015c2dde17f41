/*
 * Holds one R2CfgMerExplore row with two ints, two string fields and an int list monster, filled
 * by protobuf-net.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMerExplore : R2ConfigBase<int, R2CfgMerExplore>
	{
		[ProtoMember (1)]
		public int taskId;
		[ProtoMember (2)]
		public int lv;
		[ProtoMember (3)]
		public string taskTitleLan;
		[ProtoMember (4)]
		public string taskDescLan;
		[ProtoMember (5)]
		public List<int> monster;
	}
}
