/*
 * Decodes an update with the same four-field layout as the honor update (a byte, two ints and a
 * short), but reports 4020.
 */
namespace LanveTo
{
	public class W2C_MELT_UPDATE : IMsgReader{
		public byte filter = 0;
		public int val = 0;
		public int balance = 0;
		public short op = 0;


		public W2C_MELT_UPDATE() {
		}
		
		public void Read(ByteArray bytes) {				
			filter = bytes.ReadByte();
			val = bytes.ReadInt();
			balance = bytes.ReadInt();
			op = bytes.ReadShort();
		}
		
		public short GetProtoID() {
			return 4020; 
		}
	}
}
