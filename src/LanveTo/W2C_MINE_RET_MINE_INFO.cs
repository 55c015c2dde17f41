/*
 * Reads seven fixed fields in order: isMining and mineType bytes, int mineNum, short percent, ints
 * restRTime and restATime, and a curDefender byte.
 */
namespace LanveTo
{
	public class W2C_MINE_RET_MINE_INFO : IMsgReader
	{
		public byte isMining;
		public byte mineType;
		public int mineNum;
		public short percent;
		public int restRTime;
		public int restATime;
		public byte curDefender;

		public W2C_MINE_RET_MINE_INFO() {}

		public void Read(ByteArray bytes)
		{
			isMining = bytes.ReadByte();
			mineType = bytes.ReadByte();
			mineNum = bytes.ReadInt();
			percent = bytes.ReadShort();
			restRTime = bytes.ReadInt();
			restATime = bytes.ReadInt();
			curDefender = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4112;
		}
	}
}
