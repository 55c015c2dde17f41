/*
 * One activity row of the config tables, read through protobuf-net; each ProtoMember number is
 * that field's tag in the stored data, so tags must stay unchanged for existing data to load.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgActivity: R2ConfigBase<int, R2CfgActivity>{
		[ProtoMember(1)]
		public int activityId; //活动ID
		[ProtoMember(2)]
		public int typeId; //活动类型
		[ProtoMember(3)]
		public int detailTypeId; //详情类型
		[ProtoMember(4)]
		public string lanNameID; //名称ID
		[ProtoMember(5)]
		public string content; //内容ID
		[ProtoMember(6)]
		public string detailContent; //详情内容ID
		[ProtoMember(7)]
		public int position; //位置
		[ProtoMember(8)]
		public string picture; //图片
		[ProtoMember(9)]
		public string LanPic; //语言图片
		[ProtoMember(10)]
		public List<int> icon; //图标列表
		[ProtoMember(11)]
		public string MainIcon; //主界面图标
		[ProtoMember(12)]
		public string tabIcon; //页签图标
	}
}
