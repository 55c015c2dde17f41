/*
 * Decodes a single byte result; GetProtoID reports 4100.
 */
namespace LanveTo
{
	public class W2C_MAKE_NORMAL : IMsgReader{
		public byte result = 0;


		public W2C_MAKE_NORMAL() {
		}
		
		public void Read(ByteArray bytes) {				
			result = bytes.ReadByte();
		}
		
		public short GetProtoID() {
			return 4100; 
		}
	}
}
