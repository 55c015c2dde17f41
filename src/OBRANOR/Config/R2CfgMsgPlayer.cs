/*
 * Holds one R2CfgMsgPlayer row of an int noticeID and a string lanNameID, the same shape as
 * R2CfgMsgSys.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMsgPlayer : R2ConfigBase<int, R2CfgMsgPlayer>
	{
		[ProtoMember (1)]
		public int noticeID;
		[ProtoMember (2)]
		public string lanNameID;
	}
}
