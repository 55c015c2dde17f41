/*
 * Decodes a single short total from the buffer; GetProtoID reports 4098.
 */
namespace LanveTo
{
	public class W2C_MAIL_PERSONAL_MAIL_SUM : IMsgReader{
		public short sum = 0;


		public W2C_MAIL_PERSONAL_MAIL_SUM() {
		}
		
		public void Read(ByteArray bytes) {				
			sum = bytes.ReadShort();
		}
		
		public short GetProtoID() {
			return 4098; 
		}
	}
}
