/*
 * Reads all mercenaries from one message: clears the list, reads a short count and appends that
 * many INFO_MERCENARY records in stream order.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MERCENARY_LIST : IMsgReader
	{
		public List<INFO_MERCENARY> mercenaries = new List<INFO_MERCENARY>();

		public W2C_MERCENARY_LIST() {}

		public void Read(ByteArray bytes)
		{
			mercenaries.Clear();
			short mercenariesCount = bytes.ReadShort();
			for (int i = 0; i < mercenariesCount; i++)
			{
				var item = new INFO_MERCENARY();
				item.Read(bytes);
				mercenaries.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4057;
		}
	}
}
