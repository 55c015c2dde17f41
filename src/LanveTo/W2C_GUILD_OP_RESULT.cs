/*
 * Reads a single result byte, rs, with nothing else in the body.
 */
namespace LanveTo
{
	public class W2C_GUILD_OP_RESULT : IMsgReader
	{
		public byte rs;

		public W2C_GUILD_OP_RESULT() {}

		public void Read(ByteArray bytes)
		{
			rs = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4129;
		}
	}
}
