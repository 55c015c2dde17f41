/*
 * Decodes an activity reward message: an int parameter, then a short count and that many activity
 * items parsed in order.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_LIMIT_ACTIVITY_REWARD : IMsgReader{
		public int param = 0;
		public List<INFO_ACTIVITY_ITEM> awardItem = new List<INFO_ACTIVITY_ITEM>();


		public W2C_LIMIT_ACTIVITY_REWARD() {
		}
		
		/// <summary>
		/// Read appends to awardItem without clearing it, so reading into one instance twice keeps
		/// the earlier entries.
		/// </summary>
		public void Read(ByteArray bytes) {				
			param = bytes.ReadInt();
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				var _item_INFO_ACTIVITY_ITEM = new INFO_ACTIVITY_ITEM();
				_item_INFO_ACTIVITY_ITEM.Read(bytes);
				awardItem.Add(_item_INFO_ACTIVITY_ITEM);
			}
		}
		
		public short GetProtoID() {
			return 4147; 
		}
	}
}
