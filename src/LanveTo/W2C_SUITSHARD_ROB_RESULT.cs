/*
 * Decodes message 4138: two bytes, a short itemId and an int shardNum, then a short-prefixed list
 * of INFO_AWARD records.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_SUITSHARD_ROB_RESULT : IMsgReader
	{
		public byte rs;
		public byte targetId;
		public short itemId;
		public int shardNum;
		public List<INFO_AWARD> reward = new List<INFO_AWARD>();

		public W2C_SUITSHARD_ROB_RESULT() {}

		public void Read(ByteArray bytes)
		{
			rs = bytes.ReadByte();
			targetId = bytes.ReadByte();
			itemId = bytes.ReadShort();
			shardNum = bytes.ReadInt();
			// Cleared first, so rewards from a previous read of this instance do not linger.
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
			return 4138;
		}
	}
}
