/*
 * Reads three header bytes, battleId, lleft and rleft, then one INFO_GUILD_BATTLE_FIGHT_RS into a
 * newly created record.
 */
namespace LanveTo
{
	public class W2C_GUILD_BATTLE_RECORD_UPDATE : IMsgReader
	{
		public byte battleId;
		public byte lleft;
		public byte rleft;
		public INFO_GUILD_BATTLE_FIGHT_RS record = new INFO_GUILD_BATTLE_FIGHT_RS();

		public W2C_GUILD_BATTLE_RECORD_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			battleId = bytes.ReadByte();
			lleft = bytes.ReadByte();
			rleft = bytes.ReadByte();
			record = new INFO_GUILD_BATTLE_FIGHT_RS();
			record.Read(bytes);
		}

		public short GetProtoID()
		{
			return 4134;
		}
	}
}
