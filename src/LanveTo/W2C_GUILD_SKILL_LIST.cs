/*
 * Reads skills as a short count followed by that many INFO_SKILL_ITEM records, each created fresh,
 * after the list is cleared.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_SKILL_LIST : IMsgReader
	{
		public List<INFO_SKILL_ITEM> skills = new List<INFO_SKILL_ITEM>();

		public W2C_GUILD_SKILL_LIST() {}

		public void Read(ByteArray bytes)
		{
			skills.Clear();
			short skillsCount = bytes.ReadShort();
			for (int i = 0; i < skillsCount; i++)
			{
				var item = new INFO_SKILL_ITEM();
				item.Read(bytes);
				skills.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4127;
		}
	}
}
