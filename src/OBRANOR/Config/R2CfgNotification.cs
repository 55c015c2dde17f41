/*
 * Holds one R2CfgNotification row read by protobuf-net: id and type ints, an int list timeList and
 * a string lanID.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgNotification : R2ConfigBase<int, R2CfgNotification>
	{
		[ProtoMember (1)]
		public int id;
		[ProtoMember (2)]
		public int type;
		[ProtoMember (3)]
		public List<int> timeList;
		[ProtoMember (4)]
		public string lanID;
	}
}
