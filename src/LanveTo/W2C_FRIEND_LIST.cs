/*
 * Reads a short count and that many INFO_FRIEND_ITEM records into list, clearing it first so
 * repeated Read calls replace rather than append.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_FRIEND_LIST : IMsgReader
	{
		public List<INFO_FRIEND_ITEM> list = new List<INFO_FRIEND_ITEM>();

		public W2C_FRIEND_LIST() {}

		public void Read(ByteArray bytes)
		{
			list.Clear();
			short listCount = bytes.ReadShort();
			for (int i = 0; i < listCount; i++)
			{
				var item = new INFO_FRIEND_ITEM();
				item.Read(bytes);
				list.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4071;
		}
	}
}
