/*
 * Decodes message 4188, a single result byte.
 */
namespace LanveTo
{
	public class W2C_REGENERATE : IMsgReader
	{
		public byte result;

		public W2C_REGENERATE() {}

		public void Read(ByteArray bytes)
		{
			result = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4188;
		}
	}
}
