/*
 * Repeats the two-field shape of R2CfgMsgPlayer as a separate protobuf-net type.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMsgSys : R2ConfigBase<int, R2CfgMsgSys>
	{
		[ProtoMember (1)]
		public int noticeID;
		[ProtoMember (2)]
		public string lanNameID;
	}
}
