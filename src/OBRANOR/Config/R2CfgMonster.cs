/*
 * Holds one R2CfgMonster row for protobuf-net, with int fields, a string list attr and an int list
 * skills.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMonster : R2ConfigBase<int, R2CfgMonster>
	{
		[ProtoMember (1)]
		public int monsterId;
		[ProtoMember (2)]
		public string lanNameID;
		[ProtoMember (3)]
		public int lv;
		[ProtoMember (4)]
		public int mType;
		[ProtoMember (5)]
		public List<string> attr;
		[ProtoMember (6)]
		public List<int> skills;
		/// <summary>
		/// preSkill is a lone int, kept apart from the skills list.
		/// </summary>
		[ProtoMember (7)]
		public int preSkill;
		[ProtoMember (8)]
		public int modelID;
	}
}
