/*
 * Ties an id to an itemId and a hellCoin value in one three-field R2CfgHellShop row read by
 * protobuf-net.
 */
using UnityEngine;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgHellShop : R2ConfigBase<int, R2CfgHellShop>
	{
		[ProtoMember (1)]
		public int id;
		[ProtoMember (2)]
		public int itemId;
		[ProtoMember (3)]
		public int hellCoin;
	}
}
