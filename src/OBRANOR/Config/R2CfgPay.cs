/*
 * Holds one R2CfgPay row for protobuf-net, with int fields, a float price and the key strings
 * iosKey and androidKey.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgPay : R2ConfigBase<int, R2CfgPay>
	{
		[ProtoMember (1)]
		public int productID;
		[ProtoMember (2)]
		public int iosProductID;
		/// <summary>
		/// price is a float, which protobuf-net stores as a fixed 32-bit value, so fractional
		/// prices keep only float precision.
		/// </summary>
		[ProtoMember (3)]
		public float price;
		[ProtoMember (4)]
		public int diamond;
		[ProtoMember (5)]
		public int discount;
		[ProtoMember (6)]
		public int diamondBF;
		[ProtoMember (7)]
		public int diamondAF;
		[ProtoMember (8)]
		public int gift;
		[ProtoMember (9)]
		public int payType;
		[ProtoMember (10)]
		public string iosKey;
		[ProtoMember (11)]
		public string androidKey;
	}
}
