/*
 * Reads a short count and that many INFO_GUILD_GREC records into recs, clearing the list first so
 * only this message's entries remain.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_RET_GREC : IMsgReader
	{
		public List<INFO_GUILD_GREC> recs = new List<INFO_GUILD_GREC>();

		public W2C_GUILD_RET_GREC() {}

		public void Read(ByteArray bytes)
		{
			recs.Clear();
			short recsCount = bytes.ReadShort();
			for (int i = 0; i < recsCount; i++)
			{
				var item = new INFO_GUILD_GREC();
				item.Read(bytes);
				recs.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4186;
		}
	}
}
