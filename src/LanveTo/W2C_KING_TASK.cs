/*
 * Reads an int integral, then two counted lists in turn: INFO_KING_TASK records into task and
 * INFO_AWARD records into award, each cleared before it is filled.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_KING_TASK : IMsgReader
	{
		public int integral;
		public List<INFO_KING_TASK> task = new List<INFO_KING_TASK>();
		public List<INFO_AWARD> award = new List<INFO_AWARD>();

		public W2C_KING_TASK() {}

		public void Read(ByteArray bytes)
		{
			integral = bytes.ReadInt();
			task.Clear();
			short taskCount = bytes.ReadShort();
			for (int i = 0; i < taskCount; i++)
			{
				var item = new INFO_KING_TASK();
				item.Read(bytes);
				task.Add(item);
			}
			award.Clear();
			// The award count is read only after every task entry, so it depends on each
			// INFO_KING_TASK Read consuming exactly its own fields.
			short awardCount = bytes.ReadShort();
			for (int i = 0; i < awardCount; i++)
			{
				var item = new INFO_AWARD();
				item.Read(bytes);
				award.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4190;
		}
	}
}
