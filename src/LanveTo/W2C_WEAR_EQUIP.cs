/*
 * Decodes message 4027 as three ints in order: roleId, itemGuidOn, itemGuidOff.
 */
namespace LanveTo
{
	public class W2C_WEAR_EQUIP : IMsgReader
	{
		public int roleId;
		public int itemGuidOn;
		public int itemGuidOff;

		public W2C_WEAR_EQUIP() {}

		public void Read(ByteArray bytes)
		{
			roleId = bytes.ReadInt();
			itemGuidOn = bytes.ReadInt();
			itemGuidOff = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4027;
		}
	}
}
