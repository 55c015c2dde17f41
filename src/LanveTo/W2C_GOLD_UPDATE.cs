/*
 * Reads int val, 64-bit balance and then short op; op comes last here, after the amounts.
 */
namespace LanveTo
{
	public class W2C_GOLD_UPDATE : IMsgReader
	{
		public int val;
		public long balance;
		public short op;

		public W2C_GOLD_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			val = bytes.ReadInt();
			balance = bytes.ReadInt64();
			op = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4017;
		}
	}
}
