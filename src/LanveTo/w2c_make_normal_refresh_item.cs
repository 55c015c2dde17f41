/*
 * Decodes an item refresh as four fields in wire order: a short item id, a byte count and two
 * shorts.
 */
namespace LanveTo
{
	public class W2C_MAKE_NORMAL_REFRESH_ITEM : IMsgReader{
		public short itemId = 0;
		public byte freeMakeCount = 0;
		public short needDiamond = 0;
		public short cost = 0;


		public W2C_MAKE_NORMAL_REFRESH_ITEM() {
		}
		
		public void Read(ByteArray bytes) {				
			itemId = bytes.ReadShort();
			freeMakeCount = bytes.ReadByte();
			needDiamond = bytes.ReadShort();
			cost = bytes.ReadShort();
		}
		
		public short GetProtoID() {
			return 4049; 
		}
	}
}
