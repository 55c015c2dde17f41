/*
 * Defines one R2CfgGuildSkillLv row for protobuf-net, made of int fields, a string list upgradeRes
 * and three string fields.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgGuildSkillLv : R2ConfigBase<int, R2CfgGuildSkillLv>
	{
		[ProtoMember (1)]
		public int lv;
		[ProtoMember (2)]
		public int cGSkillId;
		/// <summary>
		/// The entries stay raw strings, because this class has no code that parses them.
		/// </summary>
		[ProtoMember (3)]
		public List<string> upgradeRes;
		[ProtoMember (4)]
		public int eType;
		[ProtoMember (5)]
		public int effect;
		[ProtoMember (6)]
		public string nameId;
		[ProtoMember (7)]
		public string detailId;
		[ProtoMember (8)]
		public string iconName;
	}
}
