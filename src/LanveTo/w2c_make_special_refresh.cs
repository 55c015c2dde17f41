/*
 * Decodes a refresh: a short count, then that many raw short item ids, then a trailing short cost;
 * because cost follows the list, it is read only after every id.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MAKE_SPECIAL_REFRESH : IMsgReader{
		public List<short> itemId = new List<short>();
		public short cost = 0;


		public W2C_MAKE_SPECIAL_REFRESH() {
		}
		
		public void Read(ByteArray bytes) {				
			var count = bytes.ReadShort();
			for(var i = 0; i < count; i++) {
				itemId.Add(bytes.ReadShort());
			}
			cost = bytes.ReadShort();
		}
		
		public short GetProtoID() {
			return 4079; 
		}
	}
}
