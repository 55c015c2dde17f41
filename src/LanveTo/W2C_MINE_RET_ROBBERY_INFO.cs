/*
 * Decodes message 4111, whose whole payload is a single int read into curCost.
 */
namespace LanveTo
{
	public class W2C_MINE_RET_ROBBERY_INFO : IMsgReader
	{
		public int curCost;

		public W2C_MINE_RET_ROBBERY_INFO() {}

		public void Read(ByteArray bytes)
		{
			curCost = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4111;
		}
	}
}
