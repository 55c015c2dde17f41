/*
 * Reads a taskDoMax byte and a 64-bit refreshTs, then two counted lists of the same
 * INFO_MER_EXPLORE_ING type, taskWait first and taskDo second.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MER_EXPLORE_LIST : IMsgReader
	{
		public byte taskDoMax;
		public long refreshTs;
		public List<INFO_MER_EXPLORE_ING> taskWait = new List<INFO_MER_EXPLORE_ING>();
		public List<INFO_MER_EXPLORE_ING> taskDo = new List<INFO_MER_EXPLORE_ING>();

		public W2C_MER_EXPLORE_LIST() {}

		public void Read(ByteArray bytes)
		{
			taskDoMax = bytes.ReadByte();
			refreshTs = bytes.ReadInt64();
			taskWait.Clear();
			short taskWaitCount = bytes.ReadShort();
			for (int i = 0; i < taskWaitCount; i++)
			{
				var item = new INFO_MER_EXPLORE_ING();
				item.Read(bytes);
				taskWait.Add(item);
			}
			// Both lists share one record type, so only their position in the stream tells which
			// entries land in taskWait and which in taskDo.
			taskDo.Clear();
			short taskDoCount = bytes.ReadShort();
			for (int i = 0; i < taskDoCount; i++)
			{
				var item = new INFO_MER_EXPLORE_ING();
				item.Read(bytes);
				taskDo.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4184;
		}
	}
}
