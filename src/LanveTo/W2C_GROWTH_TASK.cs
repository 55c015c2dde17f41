/*
 * Replaces taskGrowth with one message's entries: it clears the list, reads a short count and
 * appends that many INFO_GROWTH_TASK records.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GROWTH_TASK : IMsgReader
	{
		public List<INFO_GROWTH_TASK> taskGrowth = new List<INFO_GROWTH_TASK>();

		public W2C_GROWTH_TASK() {}

		public void Read(ByteArray bytes)
		{
			taskGrowth.Clear();
			short taskGrowthCount = bytes.ReadShort();
			for (int i = 0; i < taskGrowthCount; i++)
			{
				var item = new INFO_GROWTH_TASK();
				item.Read(bytes);
				taskGrowth.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4094;
		}
	}
}
