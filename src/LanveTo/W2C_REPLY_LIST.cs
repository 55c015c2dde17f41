/*
 * Decodes message 4163 as two bytes, repNum then repNumMax.
 */
namespace LanveTo
{
	public class W2C_REPLY_LIST : IMsgReader
	{
		public byte repNum;
		public byte repNumMax;

		public W2C_REPLY_LIST() {}

		public void Read(ByteArray bytes)
		{
			repNum = bytes.ReadByte();
			repNumMax = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4163;
		}
	}
}
