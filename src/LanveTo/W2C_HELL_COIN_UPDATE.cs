/*
 * Reads int val, int balance and short op in order; balance is an int here rather than a 64-bit
 * value.
 */
namespace LanveTo
{
	public class W2C_HELL_COIN_UPDATE : IMsgReader
	{
		public int val;
		public int balance;
		public short op;

		public W2C_HELL_COIN_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			val = bytes.ReadInt();
			balance = bytes.ReadInt();
			op = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4146;
		}
	}
}
