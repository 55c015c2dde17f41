/*
 * Defines one R2CfgMap row of 24 protobuf-net members, covering ints, strings and four int lists.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgMap : R2ConfigBase<int, R2CfgMap>
	{
		[ProtoMember (1)]
		public int mapId;
		[ProtoMember (2)]
		public int mapType;
		[ProtoMember (3)]
		public int index;
		[ProtoMember (4)]
		public string lanNameID;
		[ProtoMember (5)]
		public int ContainerID;
		/// <summary>
		/// preId is a list while nextId is one int, so a row can name several preId values but only
		/// one nextId.
		/// </summary>
		[ProtoMember (6)]
		public List<int> preId;
		[ProtoMember (7)]
		public int nextId;
		[ProtoMember (8)]
		public int sPointX;
		[ProtoMember (9)]
		public int sPointY;
		[ProtoMember (10)]
		public string scene;
		[ProtoMember (11)]
		public string sceneFX;
		[ProtoMember (12)]
		public int score;
		[ProtoMember (13)]
		public int avgTime;
		[ProtoMember (14)]
		public int expr;
		[ProtoMember (15)]
		public int gold;
		/// <summary>
		/// monsterList and monsters are distinct members 16 and 18, so data under one never fills
		/// the other.
		/// </summary>
		[ProtoMember (16)]
		public List<int> monsterList;
		[ProtoMember (17)]
		public int idleCnt;
		[ProtoMember (18)]
		public List<int> monsters;
		[ProtoMember (19)]
		public string bossHead;
		[ProtoMember (20)]
		public int medalRate;
		[ProtoMember (21)]
		public int BGM;
        /// <summary>
        /// Like the other lists in this row, Dialogs can load as null when no entries were written.
        /// </summary>
        [ProtoMember(22)]
        public List<int> Dialogs;
        [ProtoMember(23)]
        public string maprank;
        [ProtoMember(24)]
        public int mapbtscore;
    }
}
