/*
 * Decodes a mail operation result: an int id, a byte type and a short code, read in wire order.
 */
namespace LanveTo
{
	public class W2C_MAIL_OP_RESULT : IMsgReader{
		public int mailId = 0;
		public byte mailType = 0;
		public short code = 0;


		public W2C_MAIL_OP_RESULT() {
		}
		
		public void Read(ByteArray bytes) {				
			mailId = bytes.ReadInt();
			mailType = bytes.ReadByte();
			code = bytes.ReadShort();
		}
		
		public short GetProtoID() {
			return 4039; 
		}
	}
}
