/*
 * Decodes a system mail list with the same layout as the personal list: a byte flag, a short
 * count, then that many system mail entries.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MAIL_SYSTEM_LIST : IMsgReader{
		public byte isNew = 0;
		public List<INFO_MAIL_SYSTEM> mailList = new List<INFO_MAIL_SYSTEM>();


		public W2C_MAIL_SYSTEM_LIST() {
		}
		
		public void Read(ByteArray bytes) {				
			isNew = bytes.ReadByte();
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				var _item_INFO_MAIL_SYSTEM = new INFO_MAIL_SYSTEM();
				_item_INFO_MAIL_SYSTEM.Read(bytes);
				mailList.Add(_item_INFO_MAIL_SYSTEM);
			}
		}
		
		public short GetProtoID() {
			return 4037; 
		}
	}
}
