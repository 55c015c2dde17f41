/*
 * Reads the same three header bytes as the single record update, battleId, lleft and rleft, then a
 * counted list of INFO_GUILD_BATTLE_FIGHT_RS records instead of one.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_BATTLE_RET_CUR_BRECORD : IMsgReader
	{
		public byte battleId;
		public byte lleft;
		public byte rleft;
		public List<INFO_GUILD_BATTLE_FIGHT_RS> records = new List<INFO_GUILD_BATTLE_FIGHT_RS>();

		public W2C_GUILD_BATTLE_RET_CUR_BRECORD() {}

		public void Read(ByteArray bytes)
		{
			battleId = bytes.ReadByte();
			lleft = bytes.ReadByte();
			rleft = bytes.ReadByte();
			// Clearing here keeps records from growing when the same instance reads another
			// message.
			records.Clear();
			short recordsCount = bytes.ReadShort();
			for (int i = 0; i < recordsCount; i++)
			{
				var item = new INFO_GUILD_BATTLE_FIGHT_RS();
				item.Read(bytes);
				records.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4135;
		}
	}
}
