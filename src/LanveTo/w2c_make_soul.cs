/*
 * Decodes a single byte result; GetProtoID reports 4102.
 */
namespace LanveTo
{
	public class W2C_MAKE_SOUL : IMsgReader{
		public byte result = 0;


		public W2C_MAKE_SOUL() {
		}
		
		public void Read(ByteArray bytes) {				
			result = bytes.ReadByte();
		}
		
		public short GetProtoID() {
			return 4102; 
		}
	}
}
