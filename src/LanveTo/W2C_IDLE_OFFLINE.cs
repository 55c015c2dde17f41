namespace LanveTo
{
	/// <summary>
	/// What the idle battle earned away from the screen (itype 1: time offline) or in a rush (2): the
	/// seconds of idle battle it covers and the gold and experience they paid.
	/// </summary>
	public class W2C_IDLE_OFFLINE : IMsgReader
	{
		public byte itype;
		public int offTime;
		public int gold;
		public int expr;

		public W2C_IDLE_OFFLINE() {}

		public void Read(ByteArray bytes)
		{
			itype = bytes.ReadByte();
			offTime = bytes.ReadInt();
			gold = bytes.ReadInt();
			expr = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4013;
		}
	}
}
