/*
 * Decodes an equipment refresh: a full equipment entry first, which parses itself from the buffer,
 * then a byte and two shorts.
 */
namespace LanveTo
{
	public class W2C_MAKE_NORMAL_REFRESH_EQUIP : IMsgReader{
		public INFO_EQUIP equip = null;
		public byte freeMakeCount = 0;
		public short needDiamond = 0;
		public short cost = 0;


		public W2C_MAKE_NORMAL_REFRESH_EQUIP() {
		}
		
		public void Read(ByteArray bytes) {				
			equip = new INFO_EQUIP();equip.Read(bytes);
			freeMakeCount = bytes.ReadByte();
			needDiamond = bytes.ReadShort();
			cost = bytes.ReadShort();
		}
		
		public short GetProtoID() {
			return 4048; 
		}
	}
}
