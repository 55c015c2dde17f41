/*
 * Decodes message 4034: skillSpecLv, then five lists read back to back, each as a short count
 * followed by its entries. The first holds INFO_SKILL_ITEM records; the other four hold bare
 * shorts.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_SKILL_INFO : IMsgReader
	{
		public short skillSpecLv;
		public List<INFO_SKILL_ITEM> skills = new List<INFO_SKILL_ITEM>();
		public List<short> pve = new List<short>();
		public List<short> pvpAtt = new List<short>();
		public List<short> pvpDef = new List<short>();
		public List<short> gBattle = new List<short>();

		public W2C_SKILL_INFO() {}

		public void Read(ByteArray bytes)
		{
			skillSpecLv = bytes.ReadShort();
			skills.Clear();
			short skillsCount = bytes.ReadShort();
			for (int i = 0; i < skillsCount; i++)
			{
				var item = new INFO_SKILL_ITEM();
				item.Read(bytes);
				skills.Add(item);
			}
			// The four short lists share one pattern: clear, read the count, then read that many
			// shorts. Their order (pve, pvpAtt, pvpDef, gBattle) must match the stream.
			pve.Clear();
			short pveCount = bytes.ReadShort();
			for (int i = 0; i < pveCount; i++)
			{
				pve.Add(bytes.ReadShort());
			}
			pvpAtt.Clear();
			short pvpAttCount = bytes.ReadShort();
			for (int i = 0; i < pvpAttCount; i++)
			{
				pvpAtt.Add(bytes.ReadShort());
			}
			pvpDef.Clear();
			short pvpDefCount = bytes.ReadShort();
			for (int i = 0; i < pvpDefCount; i++)
			{
				pvpDef.Add(bytes.ReadShort());
			}
			gBattle.Clear();
			short gBattleCount = bytes.ReadShort();
			for (int i = 0; i < gBattleCount; i++)
			{
				gBattle.Add(bytes.ReadShort());
			}
		}

		public short GetProtoID()
		{
			return 4034;
		}
	}
}
