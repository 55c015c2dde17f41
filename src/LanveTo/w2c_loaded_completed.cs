/*
 * Represents a message with no payload: Read consumes nothing, and only GetProtoID's 4110
 * identifies it.
 */
namespace LanveTo
{
	public class W2C_LOADED_COMPLETED : IMsgReader{

		public W2C_LOADED_COMPLETED() {
		}
		
		public void Read(ByteArray bytes) {				
		}
		
		public short GetProtoID() {
			return 4110; 
		}
	}
}
