/*
 * Decodes message 4021: two ints, val then balance, followed by the short op.
 */
namespace LanveTo
{
	public class W2C_PRESTIGE_UPDATE : IMsgReader
	{
		public int val;
		public int balance;
		public short op;

		public W2C_PRESTIGE_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			val = bytes.ReadInt();
			balance = bytes.ReadInt();
			op = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4021;
		}
	}
}
