/*
 * Reads a single int balance; no change amount or op is sent with it.
 */
namespace LanveTo
{
	public class W2C_GUILDGOLD_UPDATE : IMsgReader
	{
		public int balance;

		public W2C_GUILDGOLD_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			balance = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4022;
		}
	}
}
