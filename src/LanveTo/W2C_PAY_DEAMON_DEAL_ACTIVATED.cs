/*
 * Decodes message 4175, whose payload is one int, stored as productId.
 */
namespace LanveTo
{
	public class W2C_PAY_DEAMON_DEAL_ACTIVATED : IMsgReader
	{
		public int productId;

		public W2C_PAY_DEAMON_DEAL_ACTIVATED() {}

		public void Read(ByteArray bytes)
		{
			productId = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4175;
		}
	}
}
