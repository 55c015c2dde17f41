/*
 * Describes one R2CfgMerCompanion row for protobuf-net, pairing an int list mids with a string
 * list extraAttrs alongside scalar fields.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMerCompanion : R2ConfigBase<int, R2CfgMerCompanion>
	{
		[ProtoMember (1)]
		public int id;
		[ProtoMember (2)]
		public List<int> mids;
		[ProtoMember (3)]
		public List<string> extraAttrs;
		[ProtoMember (4)]
		public int ComType;
		[ProtoMember (5)]
		public string desc;
	}
}
