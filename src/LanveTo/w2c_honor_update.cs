/*
 * Decodes a fixed-layout update of four fields read in wire order (a byte, two ints, then a
 * short); GetProtoID reports 4019.
 */
namespace LanveTo
{
	public class W2C_HONOR_UPDATE : IMsgReader{
		public byte filter = 0;
		public int val = 0;
		public int balance = 0;
		public short op = 0;


		public W2C_HONOR_UPDATE() {
		}
		
		public void Read(ByteArray bytes) {				
			filter = bytes.ReadByte();
			val = bytes.ReadInt();
			balance = bytes.ReadInt();
			op = bytes.ReadShort();
		}
		
		public short GetProtoID() {
			return 4019; 
		}
	}
}
