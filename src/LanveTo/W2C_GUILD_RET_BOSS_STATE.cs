/*
 * Reads seven fixed fields in order: a state byte, int startFightTime, short curBossLv, a freeLeft
 * byte and three shorts, livenessCost, diamondCost and cheer.
 */
namespace LanveTo
{
	public class W2C_GUILD_RET_BOSS_STATE : IMsgReader
	{
		public byte state;
		public int startFightTime;
		public short curBossLv;
		public byte freeLeft;
		public short livenessCost;
		public short diamondCost;
		public short cheer;

		public W2C_GUILD_RET_BOSS_STATE() {}

		public void Read(ByteArray bytes)
		{
			state = bytes.ReadByte();
			startFightTime = bytes.ReadInt();
			curBossLv = bytes.ReadShort();
			freeLeft = bytes.ReadByte();
			livenessCost = bytes.ReadShort();
			diamondCost = bytes.ReadShort();
			cheer = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4152;
		}
	}
}
