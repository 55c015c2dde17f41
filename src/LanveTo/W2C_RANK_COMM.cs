/*
 * Decodes message 4063: a rank byte, then a short count and that many INFO_RANK_ITEM entries, each
 * parsed by its own Read.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_RANK_COMM : IMsgReader
	{
		public byte rank;
		public List<INFO_RANK_ITEM> list = new List<INFO_RANK_ITEM>();

		public W2C_RANK_COMM() {}

		public void Read(ByteArray bytes)
		{
			rank = bytes.ReadByte();
			list.Clear();
			short listCount = bytes.ReadShort();
			for (int i = 0; i < listCount; i++)
			{
				var item = new INFO_RANK_ITEM();
				item.Read(bytes);
				list.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4063;
		}
	}
}
