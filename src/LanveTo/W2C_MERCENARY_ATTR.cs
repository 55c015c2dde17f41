/*
 * Reads a career byte and an int btScore, then a short count and that many INFO_ATTR records,
 * appended to attrs after it is cleared.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_MERCENARY_ATTR : IMsgReader
	{
		public byte career;
		public int btScore;
		public List<INFO_ATTR> attrs = new List<INFO_ATTR>();

		public W2C_MERCENARY_ATTR() {}

		public void Read(ByteArray bytes)
		{
			career = bytes.ReadByte();
			btScore = bytes.ReadInt();
			attrs.Clear();
			short attrsCount = bytes.ReadShort();
			for (int i = 0; i < attrsCount; i++)
			{
				var item = new INFO_ATTR();
				item.Read(bytes);
				attrs.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4097;
		}
	}
}
