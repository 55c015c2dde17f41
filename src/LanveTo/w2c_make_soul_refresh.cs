/*
 * Decodes a refresh as a short item id, a byte count and a short cost, in that order.
 */
namespace LanveTo
{
	public class W2C_MAKE_SOUL_REFRESH : IMsgReader{
		public short itemId = 0;
		public byte makeCount = 0;
		public short cost = 0;


		public W2C_MAKE_SOUL_REFRESH() {
		}
		
		public void Read(ByteArray bytes) {				
			itemId = bytes.ReadShort();
			makeCount = bytes.ReadByte();
			cost = bytes.ReadShort();
		}
		
		public short GetProtoID() {
			return 4080; 
		}
	}
}
