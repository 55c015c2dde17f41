/*
 * Fills guilds from one message: the list is cleared, a short count is read, and that many
 * INFO_GUILD_COPY_RANK_INFO records are appended in order.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_COPY_RANK : IMsgReader
	{
		public List<INFO_GUILD_COPY_RANK_INFO> guilds = new List<INFO_GUILD_COPY_RANK_INFO>();

		public W2C_GUILD_COPY_RANK() {}

		public void Read(ByteArray bytes)
		{
			guilds.Clear();
			short guildsCount = bytes.ReadShort();
			for (int i = 0; i < guildsCount; i++)
			{
				var item = new INFO_GUILD_COPY_RANK_INFO();
				item.Read(bytes);
				guilds.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4167;
		}
	}
}
