/*
 * Decodes a personal mail list: a byte flag, then a short count and that many personal mail
 * entries appended to mailList.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MAIL_PERSONAL_LIST : IMsgReader{
		public byte isNew = 0;
		public List<INFO_MAIL_PERSONAL> mailList = new List<INFO_MAIL_PERSONAL>();


		public W2C_MAIL_PERSONAL_LIST() {
		}
		
		/// <summary>
		/// The flag precedes the count on the wire, so it must be read first.
		/// </summary>
		public void Read(ByteArray bytes) {				
			isNew = bytes.ReadByte();
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				var _item_INFO_MAIL_PERSONAL = new INFO_MAIL_PERSONAL();
				_item_INFO_MAIL_PERSONAL.Read(bytes);
				mailList.Add(_item_INFO_MAIL_PERSONAL);
			}
		}
		
		public short GetProtoID() {
			return 4038; 
		}
	}
}
