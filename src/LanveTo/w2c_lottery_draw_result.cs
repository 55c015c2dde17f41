/*
 * Decodes a lottery draw result as a short count followed by that many lottery items, each parsed
 * in turn and appended to info.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_LOTTERY_DRAW_RESULT : IMsgReader{
		public List<INFO_LOTTERY_ITEM> info = new List<INFO_LOTTERY_ITEM>();


		public W2C_LOTTERY_DRAW_RESULT() {
		}
		
		public void Read(ByteArray bytes) {				
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				var _item_INFO_LOTTERY_ITEM = new INFO_LOTTERY_ITEM();
				_item_INFO_LOTTERY_ITEM.Read(bytes);
				info.Add(_item_INFO_LOTTERY_ITEM);
			}
		}
		
		public short GetProtoID() {
			return 4104; 
		}
	}
}
