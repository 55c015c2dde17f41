/*
 * Decodes message 4120: four byte fields and an int, then a short count followed by that many
 * INFO_AWARD records, each parsing itself from the same stream.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MINE_RET_ROB_LOOT : IMsgReader
	{
		public byte isWin;
		public byte career;
		public byte sex;
		public byte mineType;
		public int lootNum;
		public List<INFO_AWARD> reward = new List<INFO_AWARD>();

		public W2C_MINE_RET_ROB_LOOT() {}

		public void Read(ByteArray bytes)
		{
			isWin = bytes.ReadByte();
			career = bytes.ReadByte();
			sex = bytes.ReadByte();
			mineType = bytes.ReadByte();
			lootNum = bytes.ReadInt();
			// Clearing first keeps a reused instance from mixing old rewards with new ones.
			reward.Clear();
			short rewardCount = bytes.ReadShort();
			for (int i = 0; i < rewardCount; i++)
			{
				var item = new INFO_AWARD();
				item.Read(bytes);
				reward.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4120;
		}
	}
}
