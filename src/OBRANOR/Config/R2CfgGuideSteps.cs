/*
 * Describes one R2CfgGuideSteps row that protobuf-net reads into public fields, and the class
 * passes its own type as the second type argument of R2ConfigBase.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	/// <summary>
	/// Each ProtoMember number identifies a field in the serialized data, so changing a number or
	/// its type breaks data written before, while renaming the field does not.
	/// </summary>
	[ProtoContract]
	public class R2CfgGuideSteps : R2ConfigBase<int, R2CfgGuideSteps>
	{
		[ProtoMember (1)]
		public int GuideID;
		[ProtoMember (2)]
		public int GroupID;
		[ProtoMember (3)]
		public int GuideType;
		[ProtoMember (4)]
		public int TriggerType;
		[ProtoMember (5)]
		public int Trigger_Conditon;
		[ProtoMember (6)]
		public int EffectRegenLv;
		[ProtoMember (7)]
		public int WindowID;
		[ProtoMember (8)]
		public int BreakID;
		[ProtoMember (9)]
		public string TipsText;
		[ProtoMember (10)]
		public string ForceBtn;
		[ProtoMember (11)]
		public string FuncIcon;
		[ProtoMember (12)]
		public int ShieldType;
		[ProtoMember (13)]
		public float DialogPos;
		[ProtoMember (14)]
		public int PhotoPos;
		[ProtoMember (15)]
		public int newbieTaskId;
	}
}
