/*
 * Decodes lottery status as four fields in wire order (a byte, a short, an int and a byte),
 * filling the matching public fields.
 */
namespace LanveTo
{
	public class W2C_LOTTERY_RET_INFO : IMsgReader{
		public byte freeTimes = 0;
		public short luckPoint = 0;
		public int lastFreeAddedTime = 0;
		public byte isFirstTime = 0;


		public W2C_LOTTERY_RET_INFO() {
		}
		
		public void Read(ByteArray bytes) {				
			freeTimes = bytes.ReadByte();
			luckPoint = bytes.ReadShort();
			lastFreeAddedTime = bytes.ReadInt();
			isFirstTime = bytes.ReadByte();
		}
		
		public short GetProtoID() {
			return 4105; 
		}
	}
}
