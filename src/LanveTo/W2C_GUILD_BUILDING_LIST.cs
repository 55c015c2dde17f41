/*
 * Reads the building list: existing entries are cleared, then a short count gives how many
 * INFO_GUILD_BUILDING_INFO records follow, each appended in stream order.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_BUILDING_LIST : IMsgReader
	{
		public List<INFO_GUILD_BUILDING_INFO> buildings = new List<INFO_GUILD_BUILDING_INFO>();

		public W2C_GUILD_BUILDING_LIST() {}

		public void Read(ByteArray bytes)
		{
			buildings.Clear();
			short buildingsCount = bytes.ReadShort();
			for (int i = 0; i < buildingsCount; i++)
			{
				var item = new INFO_GUILD_BUILDING_INFO();
				item.Read(bytes);
				buildings.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4128;
		}
	}
}
