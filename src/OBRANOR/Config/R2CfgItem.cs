/*
 * Defines one R2CfgItem row, the widest in these files at 25 protobuf-net members, mixing string
 * fields, int fields, one int list and one float.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgItem : R2ConfigBase<int, R2CfgItem>
	{
		[ProtoMember (1)]
		public int itemID;
		[ProtoMember (2)]
		public string lanNameID;
		[ProtoMember (3)]
		public string name;
		[ProtoMember (4)]
		public string lanDescID;
		[ProtoMember (5)]
		public string des;
		[ProtoMember (6)]
		public string icon;
		[ProtoMember (7)]
		public int jobType;
		[ProtoMember (8)]
		public int typeID;
		[ProtoMember (9)]
		public int subType;
		[ProtoMember (10)]
		public int multiUse;
		[ProtoMember (11)]
		public int bodyParts;
		[ProtoMember (12)]
		public int price;
		[ProtoMember (13)]
		public int quality;
		[ProtoMember (14)]
		public int lv;
		/// <summary>
		/// The main attributes come as two fixed ID and value pairs rather than a list, so a third
		/// pair would take new member numbers.
		/// </summary>
		[ProtoMember (15)]
		public int mainAttrID1;
		[ProtoMember (16)]
		public int mainAttrVal1;
		[ProtoMember (17)]
		public int mainAttrID2;
		[ProtoMember (18)]
		public int mainAttrVal2;
		/// <summary>
		/// rdmAttr is the only list in this row, and it can load as null when the data held no
		/// entries.
		/// </summary>
		[ProtoMember (19)]
		public List<int> rdmAttr;
		[ProtoMember (20)]
		public int usefulTime;
		[ProtoMember (21)]
		public int stack;
		[ProtoMember (22)]
		public int ItemFrom;
		[ProtoMember (23)]
		public int suit;
		[ProtoMember (24)]
		public float score;
		[ProtoMember (25)]
		public int composeID;
	}
}
