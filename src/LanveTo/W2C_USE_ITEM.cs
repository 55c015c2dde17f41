/*
 * Decodes message 4099: a short count followed by that many INFO_ITEM records, which replace the
 * contents of items.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_USE_ITEM : IMsgReader
	{
		public List<INFO_ITEM> items = new List<INFO_ITEM>();

		public W2C_USE_ITEM() {}

		public void Read(ByteArray bytes)
		{
			items.Clear();
			short itemsCount = bytes.ReadShort();
			for (int i = 0; i < itemsCount; i++)
			{
				var item = new INFO_ITEM();
				item.Read(bytes);
				items.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4099;
		}
	}
}
