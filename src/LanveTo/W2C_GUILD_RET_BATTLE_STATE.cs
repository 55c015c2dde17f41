/*
 * Reads a state byte followed by two ints, startTime and attrBoost, in that fixed order.
 */
namespace LanveTo
{
	public class W2C_GUILD_RET_BATTLE_STATE : IMsgReader
	{
		public byte state;
		public int startTime;
		public int attrBoost;

		public W2C_GUILD_RET_BATTLE_STATE() {}

		public void Read(ByteArray bytes)
		{
			state = bytes.ReadByte();
			startTime = bytes.ReadInt();
			attrBoost = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4151;
		}
	}
}
