/*
 * The conditions that open one game function, namely role, VIP, guild and rebirth levels and a map
 * id, with the text ids shown while it is closed.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgFuncEnable: R2ConfigBase<int, R2CfgFuncEnable>{
		[ProtoMember(1)]
		public int funcId; //功能ID
		[ProtoMember(2)]
		public int roleLv; //开启等级
		[ProtoMember(3)]
		public int mapId; //开启关卡
		[ProtoMember(4)]
		public int vipLv; //开启VIP等级
		[ProtoMember(5)]
		public int glv; //开启公会等级
		[ProtoMember(6)]
		public int regeneratelv; //开启重生等级
		[ProtoMember(7)]
		public string disableTip; //未开启提示ID
		[ProtoMember(8)]
		public int levedisplay; //显示方式
		[ProtoMember(9)]
		public string lanDescID; //描述ID
	}
}
