namespace LanveTo
{
	public class W2C_SKILL_EXPR_UPDATE : IMsgReader
	{
		public short balance;

		public W2C_SKILL_EXPR_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			// balance is a signed short here, so it spans -32768 to 32767.
			balance = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4073;
		}
	}
}
