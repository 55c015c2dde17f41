/*
 * Decodes message 4122: a byte ntype followed by an int param1.
 */
namespace LanveTo
{
	public class W2C_SHARE_NOTICE : IMsgReader
	{
		public byte ntype;
		public int param1;

		public W2C_SHARE_NOTICE() {}

		public void Read(ByteArray bytes)
		{
			ntype = bytes.ReadByte();
			param1 = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4122;
		}
	}
}
