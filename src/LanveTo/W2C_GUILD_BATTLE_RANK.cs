/*
 * Reads a short count and that many INFO_GUILD_BATTLE_RANK_ITEM records into rank in the order
 * they arrive, clearing the list first.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_BATTLE_RANK : IMsgReader
	{
		public List<INFO_GUILD_BATTLE_RANK_ITEM> rank = new List<INFO_GUILD_BATTLE_RANK_ITEM>();

		public W2C_GUILD_BATTLE_RANK() {}

		public void Read(ByteArray bytes)
		{
			rank.Clear();
			short rankCount = bytes.ReadShort();
			for (int i = 0; i < rankCount; i++)
			{
				var item = new INFO_GUILD_BATTLE_RANK_ITEM();
				item.Read(bytes);
				rank.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4137;
		}
	}
}
