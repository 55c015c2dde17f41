namespace LanveTo
{
	public class W2C_IDLE_OFFLINE : IMsgReader
	{
		public byte itype;

		public W2C_IDLE_OFFLINE() {}

		public void Read(ByteArray bytes)
		{
			itype = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4013;
		}
	}
}
