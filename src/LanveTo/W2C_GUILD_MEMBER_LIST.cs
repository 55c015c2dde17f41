/*
 * Reads the member list into mList: it clears the list, reads a short count and appends that many
 * INFO_GUILD_MEMBER_INFO records in stream order.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_MEMBER_LIST : IMsgReader
	{
		public List<INFO_GUILD_MEMBER_INFO> mList = new List<INFO_GUILD_MEMBER_INFO>();

		public W2C_GUILD_MEMBER_LIST() {}

		public void Read(ByteArray bytes)
		{
			mList.Clear();
			short mListCount = bytes.ReadShort();
			for (int i = 0; i < mListCount; i++)
			{
				var item = new INFO_GUILD_MEMBER_INFO();
				item.Read(bytes);
				mList.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4126;
		}
	}
}
