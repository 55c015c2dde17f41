/*
 * Reads three scalars first, int remainHp, short myRank and int myDmg, then a short count and that
 * many INFO_GUILD_BOSSFIGHT_RANK_INFO records into top, cleared before filling.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_RET_BOSS_FIGHT_RANK : IMsgReader
	{
		public int remainHp;
		public short myRank;
		public int myDmg;
		public List<INFO_GUILD_BOSSFIGHT_RANK_INFO> top = new List<INFO_GUILD_BOSSFIGHT_RANK_INFO>();

		public W2C_GUILD_RET_BOSS_FIGHT_RANK() {}

		public void Read(ByteArray bytes)
		{
			remainHp = bytes.ReadInt();
			myRank = bytes.ReadShort();
			myDmg = bytes.ReadInt();
			top.Clear();
			// The count is read only after myDmg, so the widths of the three scalars above decide
			// where the list begins.
			short topCount = bytes.ReadShort();
			for (int i = 0; i < topCount; i++)
			{
				var item = new INFO_GUILD_BOSSFIGHT_RANK_INFO();
				item.Read(bytes);
				top.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4130;
		}
	}
}
