/*
 * Decodes message 4162 as four consecutive bytes, read in declaration order: reqNum, reqNumMax,
 * getNum, getNumMax.
 */
namespace LanveTo
{
	public class W2C_REQUEST_LIST : IMsgReader
	{
		public byte reqNum;
		public byte reqNumMax;
		public byte getNum;
		public byte getNumMax;

		public W2C_REQUEST_LIST() {}

		public void Read(ByteArray bytes)
		{
			reqNum = bytes.ReadByte();
			reqNumMax = bytes.ReadByte();
			getNum = bytes.ReadByte();
			getNumMax = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4162;
		}
	}
}
