/*
 * Holds one R2CfgPayLimit row for protobuf-net: an int ID, an int diamond and five string fields.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgPayLimit : R2ConfigBase<int, R2CfgPayLimit>
	{
		[ProtoMember (1)]
		public int ID;
		[ProtoMember (2)]
		public string classification;
		[ProtoMember (3)]
		public int diamond;
		[ProtoMember (4)]
		public string ios;
		[ProtoMember (5)]
		public string android;
		/// <summary>
		/// Discountrate is a string, not a number, so it loads as text.
		/// </summary>
		[ProtoMember (6)]
		public string Discountrate;
		[ProtoMember (7)]
		public string productName;
	}
}
