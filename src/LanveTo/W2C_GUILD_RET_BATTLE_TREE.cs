/*
 * Reads the nodes as a flat list: a short count and that many INFO_GUILD_BATTLE_TREE_NODE records,
 * appended to nodes after it is cleared.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_RET_BATTLE_TREE : IMsgReader
	{
		public List<INFO_GUILD_BATTLE_TREE_NODE> nodes = new List<INFO_GUILD_BATTLE_TREE_NODE>();

		public W2C_GUILD_RET_BATTLE_TREE() {}

		public void Read(ByteArray bytes)
		{
			nodes.Clear();
			short nodesCount = bytes.ReadShort();
			for (int i = 0; i < nodesCount; i++)
			{
				var item = new INFO_GUILD_BATTLE_TREE_NODE();
				item.Read(bytes);
				nodes.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4133;
		}
	}
}
