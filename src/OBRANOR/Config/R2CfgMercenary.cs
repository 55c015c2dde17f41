/*
 * Defines one R2CfgMercenary row for protobuf-net, with int fields, two name strings and several
 * int and string lists.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMercenary : R2ConfigBase<int, R2CfgMercenary>
	{
		[ProtoMember (1)]
		public int mercenaryID;
		[ProtoMember (2)]
		public int career;
		[ProtoMember (3)]
		public string name;
		[ProtoMember (4)]
		public string lanNameID;
		[ProtoMember (5)]
		public int oriStar;
		/// <summary>
		/// skills is a string list while unlockStar is an int list, and nothing here keeps their
		/// lengths matched.
		/// </summary>
		[ProtoMember (6)]
		public List<string> skills;
		[ProtoMember (7)]
		public List<int> unlockStar;
		[ProtoMember (8)]
		public List<string> attrs;
		[ProtoMember (9)]
		public List<string> extraAttrs;
		[ProtoMember (10)]
		public int medal;
		[ProtoMember (11)]
		public List<int> companion;
		[ProtoMember (12)]
		public List<string> extraRes;
		/// <summary>
		/// modelID is a single int, unlike the list of the same name in R2CfgHero.
		/// </summary>
		[ProtoMember (13)]
		public int modelID;
		[ProtoMember (14)]
		public int sType;
	}
}
