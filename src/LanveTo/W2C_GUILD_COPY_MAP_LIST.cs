/*
 * Reads a short count followed by that many INFO_MAP_PASS_INFO records, appended to map after it
 * is cleared.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_COPY_MAP_LIST : IMsgReader
	{
		public List<INFO_MAP_PASS_INFO> map = new List<INFO_MAP_PASS_INFO>();

		public W2C_GUILD_COPY_MAP_LIST() {}

		public void Read(ByteArray bytes)
		{
			map.Clear();
			short mapCount = bytes.ReadShort();
			for (int i = 0; i < mapCount; i++)
			{
				var item = new INFO_MAP_PASS_INFO();
				item.Read(bytes);
				map.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4169;
		}
	}
}
