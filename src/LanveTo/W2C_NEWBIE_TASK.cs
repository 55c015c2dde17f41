/*
 * Decodes message 4181: a short count followed by that many INFO_NEWBIE_TASK records, collected
 * into taskNewbie after the list is cleared; a count of zero or below leaves it empty.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_NEWBIE_TASK : IMsgReader
	{
		public List<INFO_NEWBIE_TASK> taskNewbie = new List<INFO_NEWBIE_TASK>();

		public W2C_NEWBIE_TASK() {}

		public void Read(ByteArray bytes)
		{
			taskNewbie.Clear();
			short taskNewbieCount = bytes.ReadShort();
			for (int i = 0; i < taskNewbieCount; i++)
			{
				var item = new INFO_NEWBIE_TASK();
				item.Read(bytes);
				taskNewbie.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4181;
		}
	}
}
