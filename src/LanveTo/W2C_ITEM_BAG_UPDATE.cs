/*
 * Reads a short op, then a short count and that many INFO_ITEM records, appended to upArray after
 * it is cleared.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_ITEM_BAG_UPDATE : IMsgReader
	{
		public short op;
		public List<INFO_ITEM> upArray = new List<INFO_ITEM>();

		public W2C_ITEM_BAG_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			op = bytes.ReadShort();
			upArray.Clear();
			short upArrayCount = bytes.ReadShort();
			for (int i = 0; i < upArrayCount; i++)
			{
				var item = new INFO_ITEM();
				item.Read(bytes);
				upArray.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4015;
		}
	}
}
