/*
 * Decodes a single byte result; GetProtoID reports 4101.
 */
namespace LanveTo
{
	public class W2C_MAKE_SPECIAL : IMsgReader{
		public byte result = 0;


		public W2C_MAKE_SPECIAL() {
		}
		
		public void Read(ByteArray bytes) {				
			result = bytes.ReadByte();
		}
		
		public short GetProtoID() {
			return 4101; 
		}
	}
}
