/*
 * Defines one R2CfgLotteryType row for protobuf-net, combining int fields, string fields, a string
 * list resCost and an int list Preview.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using ProtoBuf;

namespace OBRANOR.Config
{
	[ProtoContract]
	public class R2CfgLotteryType : R2ConfigBase<int, R2CfgLotteryType>
	{
		[ProtoMember (1)]
		public int typeId;
		[ProtoMember (2)]
		public int type;
		/// <summary>
		/// sTime and eTime stay raw strings, because this class does not parse or check them.
		/// </summary>
		[ProtoMember (3)]
		public string sTime;
		[ProtoMember (4)]
		public string eTime;
		[ProtoMember (5)]
		public int freeTime;
		[ProtoMember (6)]
		public int lp;
		[ProtoMember (7)]
		public List<string> resCost;
		[ProtoMember (8)]
		public int resDiamond;
		[ProtoMember (9)]
		public int drawTimes;
		[ProtoMember (10)]
		public string bgPath;
		[ProtoMember (11)]
		public string bgPath2;
		[ProtoMember (12)]
		public string TipsLan;
		[ProtoMember (13)]
		public string Name;
		[ProtoMember (14)]
		public List<int> Preview;
		/// <summary>
		/// Stars is a single string, not a list like Preview.
		/// </summary>
		[ProtoMember (15)]
		public string Stars;
	}
}
