/*
 * Decodes a new-mail notice made of a byte type and two short counts, read in that fixed order.
 */
namespace LanveTo
{
	public class W2C_MAIL_NEWMAIL : IMsgReader{
		public byte nType = 0;
		public short sysCnt = 0;
		public short personalCnt = 0;


		public W2C_MAIL_NEWMAIL() {
		}
		
		public void Read(ByteArray bytes) {				
			nType = bytes.ReadByte();
			sysCnt = bytes.ReadShort();
			personalCnt = bytes.ReadShort();
		}
		
		public short GetProtoID() {
			return 4040; 
		}
	}
}
