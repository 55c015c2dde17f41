/*
 * Decodes a map change as three shorts read in fixed order: current map id, maximum map id, then
 * maximum stay.
 */
namespace LanveTo
{
	public class W2C_MAP_CHANGE : IMsgReader{
		public short curMapId = 0;
		public short maxMapId = 0;
		public short maxStay = 0;


		public W2C_MAP_CHANGE() {
		}
		
		public void Read(ByteArray bytes) {				
			curMapId = bytes.ReadShort();
			maxMapId = bytes.ReadShort();
			maxStay = bytes.ReadShort();
		}
		
		public short GetProtoID() {
			return 4011; 
		}
	}
}
