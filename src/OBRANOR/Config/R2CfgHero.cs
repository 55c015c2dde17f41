/*
 * Stores one R2CfgHero row for protobuf-net, with a string careerIcon and two int lists.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgHero : R2ConfigBase<int, R2CfgHero>
	{
		[ProtoMember (1)]
		public int heroId;
		[ProtoMember (2)]
		public int career;
		[ProtoMember (3)]
		public string careerIcon;
		[ProtoMember (4)]
		public List<int> skillList;
		/// <summary>
		/// modelID is a list here, unlike the single int modelID in R2CfgMercenary, R2CfgMonster
		/// and R2CfgModel.
		/// </summary>
		[ProtoMember (5)]
		public List<int> modelID;
	}
}
