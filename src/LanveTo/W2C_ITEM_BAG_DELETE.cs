using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_ITEM_BAG_DELETE : IMsgReader
	{
		public List<INFO_ITEM_DEL> delArray = new List<INFO_ITEM_DEL>();

		public W2C_ITEM_BAG_DELETE() {}

		public void Read(ByteArray bytes)
		{
			delArray.Clear();
			short delArrayCount = bytes.ReadShort();
			for (int i = 0; i < delArrayCount; i++)
			{
				var item = new INFO_ITEM_DEL();
				item.Read(bytes);
				delArray.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4016;
		}
	}
}
