/*
 * One gem merge step: fromNum of the material gem plus gold give toNum of the target gem, with a
 * cap on luck.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgGem: R2ConfigBase<int, R2CfgGem>{
		[ProtoMember(1)]
		public int gemId; //宝石ID
		[ProtoMember(2)]
		public int fromID; //合成材料ID
		[ProtoMember(3)]
		public int fromNum; //材料数量
		[ProtoMember(4)]
		public int toID; //合成目标ID
		[ProtoMember(5)]
		public int toNum; //目标数量
		[ProtoMember(6)]
		public int gold; //金币消耗
		[ProtoMember(7)]
		public int maxLuck; //最大幸运值
	}
}
