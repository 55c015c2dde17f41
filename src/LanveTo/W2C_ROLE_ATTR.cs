/*
 * Decodes message 4006: an int btScore, then a short count and that many INFO_ATTR entries. The
 * layout is the same as W2C_ROLE_ATTR_INIT, under another id.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_ROLE_ATTR : IMsgReader
	{
		public int btScore;
		public List<INFO_ATTR> attrs = new List<INFO_ATTR>();

		public W2C_ROLE_ATTR() {}

		public void Read(ByteArray bytes)
		{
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
			return 4006;
		}
	}
}
