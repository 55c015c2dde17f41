/*
 * Decodes a guild list message: a short count, then that many guild brief entries, each parsed by
 * its own Read from the shared buffer in sequence.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_RET_GUILD_LIST : IMsgReader{
		public List<INFO_GUILD_BRIEF_INFO> infoList = new List<INFO_GUILD_BRIEF_INFO>();


		public W2C_GUILD_RET_GUILD_LIST() {
		}
		
		public void Read(ByteArray bytes) {				
			// A zero or negative count reads no entries.
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				var _item_INFO_GUILD_BRIEF_INFO = new INFO_GUILD_BRIEF_INFO();
				_item_INFO_GUILD_BRIEF_INFO.Read(bytes);
				infoList.Add(_item_INFO_GUILD_BRIEF_INFO);
			}
		}
		
		public short GetProtoID() {
			return 4125; 
		}
	}
}
