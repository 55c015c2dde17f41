using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_LIMIT_ACTIVITY_REWARD : IMsgReader{
		public List<INFO_ACTIVITY_ITEM> awardItem = new List<INFO_ACTIVITY_ITEM>();
		// Declared in wire order: param follows the list.
		public int param = 0;


		public W2C_LIMIT_ACTIVITY_REWARD() {
		}
		
		public void Read(ByteArray bytes) {				
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				var _item_INFO_ACTIVITY_ITEM = new INFO_ACTIVITY_ITEM();
				_item_INFO_ACTIVITY_ITEM.Read(bytes);
				awardItem.Add(_item_INFO_ACTIVITY_ITEM);
			}
			// param follows the item list, so it is read only after every award item has been
			// consumed.
			param = bytes.ReadInt();
		}
		
		public short GetProtoID() {
			return 4147; 
		}
	}
}
