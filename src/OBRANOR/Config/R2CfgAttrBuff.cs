/*
 * Links a buff row number to an attribute id, as protobuf-net tagged fields.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgAttrBuff: R2ConfigBase<int, R2CfgAttrBuff>{
		[ProtoMember(1)]
		public int id; //编号
		[ProtoMember(2)]
		public int attrId; //属性ID
	}
}
