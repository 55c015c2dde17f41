/*
 * Decodes message 4142: a short itemId followed by an int num.
 */
namespace LanveTo
{
	public class W2C_UPDATE_ITEM_NUM : IMsgReader
	{
		public short itemId;
		public int num;

		public W2C_UPDATE_ITEM_NUM() {}

		public void Read(ByteArray bytes)
		{
			itemId = bytes.ReadShort();
			num = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4142;
		}
	}
}
