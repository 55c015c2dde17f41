/*
 * One line of a story dialog, protobuf-net tagged.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    [ProtoContract]
	public class R2CfgDialog: R2ConfigBase<int, R2CfgDialog>{
		[ProtoMember(1)]
		public int dialogId; //对话ID
		/// <summary>
		/// PlotDialogItem shows the player only for 1; any other value shows the map's monster.
		/// </summary>
		[ProtoMember(2)]
		public int IsLeft; //1为左侧
		[ProtoMember(3)]
		public string lanTextID; //对话文本ID
	}
}
