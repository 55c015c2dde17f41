/*
 * One buff row: its text ids, icon, flag and effect ids, read by protobuf-net through the
 * ProtoMember tags.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgBuff: R2ConfigBase<int, R2CfgBuff>{
		[ProtoMember(1)]
		public int buffId; //buff编号
		[ProtoMember(2)]
		public string lanNameID; //名称ID
		[ProtoMember(3)]
		public string buffDescID; //描述ID
		[ProtoMember(4)]
		public string buffIcon; //图标
		[ProtoMember(5)]
		public int buffFlag; //buff标记
		[ProtoMember(6)]
		public List<int> effect; //特效ID列表
	}
}
