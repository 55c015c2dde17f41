/*
 * Maps one R2CfgGuildBuildingLv row onto protobuf-net: five int fields followed by three string
 * fields.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgGuildBuildingLv : R2ConfigBase<int, R2CfgGuildBuildingLv>
	{
		[ProtoMember (1)]
		public int lv;
		[ProtoMember (2)]
		public int cid;
		[ProtoMember (3)]
		public int glv;
		[ProtoMember (4)]
		public int fund;
		[ProtoMember (5)]
		public int effect;
		/// <summary>
		/// The string fields stay null, not empty, when the data does not carry them.
		/// </summary>
		[ProtoMember (6)]
		public string nameId;
		[ProtoMember (7)]
		public string detailId;
		[ProtoMember (8)]
		public string iconName;
	}
}
