/*
 * Decodes a one-click attachments result: a short count, then that many attachment entries, each
 * reading its own fields from the shared buffer before the next begins.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MAIL_ONECLICK_ATTACHMENTS : IMsgReader{
		public List<INFO_MAIL_ATTACHMENTS> attachments = new List<INFO_MAIL_ATTACHMENTS>();


		public W2C_MAIL_ONECLICK_ATTACHMENTS() {
		}
		
		public void Read(ByteArray bytes) {				
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				var _item_INFO_MAIL_ATTACHMENTS = new INFO_MAIL_ATTACHMENTS();
				_item_INFO_MAIL_ATTACHMENTS.Read(bytes);
				attachments.Add(_item_INFO_MAIL_ATTACHMENTS);
			}
		}
		
		public short GetProtoID() {
			return 4096; 
		}
	}
}
