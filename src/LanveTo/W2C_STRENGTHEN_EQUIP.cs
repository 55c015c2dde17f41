/*
 * Decodes message 4036: an int itemGuid followed by a short strenLv.
 */
namespace LanveTo
{
	public class W2C_STRENGTHEN_EQUIP : IMsgReader
	{
		public int itemGuid;
		public short strenLv;

		public W2C_STRENGTHEN_EQUIP() {}

		public void Read(ByteArray bytes)
		{
			itemGuid = bytes.ReadInt();
			strenLv = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4036;
		}
	}
}
