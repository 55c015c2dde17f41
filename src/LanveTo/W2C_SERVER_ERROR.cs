/*
 * Decodes message 4025: a byte etype followed by an int errcode.
 */
namespace LanveTo
{
	public class W2C_SERVER_ERROR : IMsgReader
	{
		public byte etype;
		public int errcode;

		public W2C_SERVER_ERROR() {}

		public void Read(ByteArray bytes)
		{
			etype = bytes.ReadByte();
			errcode = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4025;
		}
	}
}
