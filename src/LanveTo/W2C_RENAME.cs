/*
 * Decodes message 4154: a success byte followed by the name string.
 */
namespace LanveTo
{
	public class W2C_RENAME : IMsgReader
	{
		public byte success;
		public string name;

		public W2C_RENAME() {}

		public void Read(ByteArray bytes)
		{
			success = bytes.ReadByte();
			name = bytes.ReadString();
		}

		public short GetProtoID()
		{
			return 4154;
		}
	}
}
