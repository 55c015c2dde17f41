/*
 * Decodes message 4171, one int stored as suitMax.
 */
namespace LanveTo
{
	public class W2C_SUIT_MAX : IMsgReader
	{
		public int suitMax;

		public W2C_SUIT_MAX() {}

		public void Read(ByteArray bytes)
		{
			suitMax = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4171;
		}
	}
}
