/*
 * Decodes message 4178: a short count, then that many shorts read directly into shardList, which
 * is emptied first.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_SUITSHARD_RET_PLAYER_SHARD_INFO : IMsgReader
	{
		public List<short> shardList = new List<short>();

		public W2C_SUITSHARD_RET_PLAYER_SHARD_INFO() {}

		public void Read(ByteArray bytes)
		{
			shardList.Clear();
			short shardListCount = bytes.ReadShort();
			for (int i = 0; i < shardListCount; i++)
			{
				shardList.Add(bytes.ReadShort());
			}
		}

		public short GetProtoID()
		{
			return 4178;
		}
	}
}
