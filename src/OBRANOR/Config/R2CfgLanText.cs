/*
 * Holds one R2CfgLanText row whose first R2ConfigBase type argument is string, where every other
 * row type here uses int.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgLanText : R2ConfigBase<string, R2CfgLanText>
	{
		[ProtoMember (1)]
		public string lanTextID;
		/// <summary>
		/// Each lan_ field has its own member number, so another one can take number 11 without
		/// disturbing data already written.
		/// </summary>
		[ProtoMember (2)]
		public string lan_zh;
		[ProtoMember (3)]
		public string lan_en;
		[ProtoMember (4)]
		public string lan_ge;
		[ProtoMember (5)]
		public string lan_fr;
		[ProtoMember (6)]
		public string lan_sp;
		[ProtoMember (7)]
		public string lan_po;
		[ProtoMember (8)]
		public string lan_ru;
		[ProtoMember (9)]
		public string lan_th;
		[ProtoMember (10)]
		public string lan_gb;
	}
}
