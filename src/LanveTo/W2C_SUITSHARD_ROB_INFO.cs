/*
 * Decodes message 4140: two shorts (buyTimes, robTimes), an int nextResetTime, then a byte queIdx.
 */
namespace LanveTo
{
	public class W2C_SUITSHARD_ROB_INFO : IMsgReader
	{
		public short buyTimes;
		public short robTimes;
		public int nextResetTime;
		public byte queIdx;

		public W2C_SUITSHARD_ROB_INFO() {}

		public void Read(ByteArray bytes)
		{
			buyTimes = bytes.ReadShort();
			robTimes = bytes.ReadShort();
			nextResetTime = bytes.ReadInt();
			queIdx = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4140;
		}
	}
}
