/*
 * Decodes message 4172, a single byte stored as crit.
 */
namespace LanveTo
{
	public class W2C_SHOP_BUY_GOLD_CRIT : IMsgReader
	{
		public byte crit;

		public W2C_SHOP_BUY_GOLD_CRIT() {}

		public void Read(ByteArray bytes)
		{
			crit = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4172;
		}
	}
}
