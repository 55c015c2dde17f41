/*
 * Decodes message 4117: a short count, then that many INFO_VALLEY_RANK records, appended to rank
 * after it is cleared.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_VALLEY_RANK : IMsgReader
	{
		public List<INFO_VALLEY_RANK> rank = new List<INFO_VALLEY_RANK>();

		public W2C_VALLEY_RANK() {}

		public void Read(ByteArray bytes)
		{
			rank.Clear();
			short rankCount = bytes.ReadShort();
			for (int i = 0; i < rankCount; i++)
			{
				var item = new INFO_VALLEY_RANK();
				item.Read(bytes);
				rank.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4117;
		}
	}
}
