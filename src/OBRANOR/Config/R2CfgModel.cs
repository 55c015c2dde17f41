/*
 * Describes one R2CfgModel row for protobuf-net: an int modelID, string fields, and int and string
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgModel : R2ConfigBase<int, R2CfgModel>
	{
		[ProtoMember (1)]
		public int modelID;
		[ProtoMember (2)]
		public string avatar;
		[ProtoMember (3)]
		public string animation;
		[ProtoMember (4)]
		public string model;
		[ProtoMember (5)]
		public List<int> attackHurtEffect;
		/// <summary>
		/// attackSound is one string, while hurtSound is a list.
		/// </summary>
		[ProtoMember (6)]
		public string attackSound;
		[ProtoMember (7)]
		public List<string> hurtSound;
		[ProtoMember (8)]
		public List<string> wingModel;
	}
}
