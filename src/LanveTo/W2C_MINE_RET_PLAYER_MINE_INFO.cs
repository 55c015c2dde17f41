/*
 * Decodes message 4176 from a byte stream: two byte fields, then an int, read in declaration
 * order.
 */
namespace LanveTo
{
	public class W2C_MINE_RET_PLAYER_MINE_INFO : IMsgReader
	{
		public byte isMining;
		public byte mineType;
		public int mineNum;

		public W2C_MINE_RET_PLAYER_MINE_INFO() {}

		public void Read(ByteArray bytes)
		{
			isMining = bytes.ReadByte();
			mineType = bytes.ReadByte();
			mineNum = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4176;
		}
	}
}
