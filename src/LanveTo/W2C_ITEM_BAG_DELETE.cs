/*
 * Reads a short count and that many int values into delArray, clearing it first; a zero or
 * negative count leaves it empty.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_ITEM_BAG_DELETE : IMsgReader
	{
		public List<int> delArray = new List<int>();

		public W2C_ITEM_BAG_DELETE() {}

		public void Read(ByteArray bytes)
		{
			delArray.Clear();
			short delArrayCount = bytes.ReadShort();
			for (int i = 0; i < delArrayCount; i++)
			{
				delArray.Add(bytes.ReadInt());
			}
		}

		public short GetProtoID()
		{
			return 4016;
		}
	}
}
