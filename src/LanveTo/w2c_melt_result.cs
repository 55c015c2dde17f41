/*
 * Decodes a melt result: an int value, then four count-prefixed lists read back to back (deleted
 * int ids, updated items, updated equipment and result items).
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MELT_RESULT : IMsgReader{
		public int meltVal = 0;
		public List<int> delArray = new List<int>();
		public List<INFO_ITEM> updateItems = new List<INFO_ITEM>();
		public List<INFO_EQUIP> updateEquips = new List<INFO_EQUIP>();
		public List<INFO_ITEM> resultItem = new List<INFO_ITEM>();


		public W2C_MELT_RESULT() {
		}
		
		/// <summary>
		/// Each count is read only once the previous list is fully consumed, so every list's
		/// position depends on all the earlier ones.
		/// </summary>
		public void Read(ByteArray bytes) {				
			meltVal = bytes.ReadInt();
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				delArray.Add(bytes.ReadInt());
			}
			var count2 = bytes.ReadShort();
			for(var i = 0; i < count2; i++) {
				var _item_INFO_ITEM = new INFO_ITEM();
				_item_INFO_ITEM.Read(bytes);
				updateItems.Add(_item_INFO_ITEM);
			}
			var count3 = bytes.ReadShort();
			for(var i = 0; i < count3; i++) {
				var _item_INFO_EQUIP = new INFO_EQUIP();
				_item_INFO_EQUIP.Read(bytes);
				updateEquips.Add(_item_INFO_EQUIP);
			}
			// Result items reuse the INFO_ITEM type but go to a separate list from updateItems.
			var count4 = bytes.ReadShort();
			for(var i = 0; i < count4; i++) {
				var _item_INFO_ITEM2 = new INFO_ITEM();
				_item_INFO_ITEM2.Read(bytes);
				resultItem.Add(_item_INFO_ITEM2);
			}
		}
		
		public short GetProtoID() {
			return 4030; 
		}
	}
}
