/*
 * Decodes message 4187: a done byte, then a short count and that many INFO_REGENERATE_TASK
 * records, added to task after it is cleared.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_REGENERATE_TASK : IMsgReader
	{
		public byte done;
		public List<INFO_REGENERATE_TASK> task = new List<INFO_REGENERATE_TASK>();

		public W2C_REGENERATE_TASK() {}

		public void Read(ByteArray bytes)
		{
			done = bytes.ReadByte();
			task.Clear();
			short taskCount = bytes.ReadShort();
			for (int i = 0; i < taskCount; i++)
			{
				var item = new INFO_REGENERATE_TASK();
				item.Read(bytes);
				task.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4187;
		}
	}
}
