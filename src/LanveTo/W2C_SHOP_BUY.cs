/*
 * Decodes message 4150: a short itemId, an int num, then a byte param.
 */
namespace LanveTo
{
	public class W2C_SHOP_BUY : IMsgReader
	{
		public short itemId;
		public int num;
		public byte param;

		public W2C_SHOP_BUY() {}

		public void Read(ByteArray bytes)
		{
			itemId = bytes.ReadShort();
			num = bytes.ReadInt();
			param = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4150;
		}
	}
}
