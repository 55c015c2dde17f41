/*
 * Holds one R2CfgMerStrenthen row: the ints lv, ID and needStar followed by three string lists
 * read by protobuf-net.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMerStrenthen : R2ConfigBase<int, R2CfgMerStrenthen>
	{
		[ProtoMember (1)]
		public int lv;
		[ProtoMember (2)]
		public int ID;
		[ProtoMember (3)]
		public int needStar;
		/// <summary>
		/// resCost and resCostRec are independent members 4 and 5.
		/// </summary>
		[ProtoMember (4)]
		public List<string> resCost;
		[ProtoMember (5)]
		public List<string> resCostRec;
		[ProtoMember (6)]
		public List<string> showAttrs;
	}
}
