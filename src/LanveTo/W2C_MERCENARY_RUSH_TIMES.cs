/*
 * Reads a single byte, restTimes, so its value ranges from 0 to 255.
 */
namespace LanveTo
{
	public class W2C_MERCENARY_RUSH_TIMES : IMsgReader
	{
		public byte restTimes;

		public W2C_MERCENARY_RUSH_TIMES() {}

		public void Read(ByteArray bytes)
		{
			restTimes = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4060;
		}
	}
}
