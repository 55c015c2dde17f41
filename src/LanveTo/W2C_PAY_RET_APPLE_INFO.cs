/*
 * Decodes message 4173: a byte into ableToBuy followed by a short into avgLv.
 */
namespace LanveTo
{
	public class W2C_PAY_RET_APPLE_INFO : IMsgReader
	{
		public byte ableToBuy;
		public short avgLv;

		public W2C_PAY_RET_APPLE_INFO() {}

		public void Read(ByteArray bytes)
		{
			ableToBuy = bytes.ReadByte();
			avgLv = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4173;
		}
	}
}
