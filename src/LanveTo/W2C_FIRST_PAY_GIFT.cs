namespace LanveTo
{
	public class W2C_FIRST_PAY_GIFT : IMsgReader
	{
		public byte state;

		public W2C_FIRST_PAY_GIFT() {}

		public void Read(ByteArray bytes)
		{
			state = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4123;
		}
	}
}
