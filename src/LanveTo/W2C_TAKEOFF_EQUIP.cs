/*
 * Decodes message 4028, one int stored as itemGuid.
 */
namespace LanveTo
{
	public class W2C_TAKEOFF_EQUIP : IMsgReader
	{
		public int itemGuid;

		public W2C_TAKEOFF_EQUIP() {}

		public void Read(ByteArray bytes)
		{
			itemGuid = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4028;
		}
	}
}
