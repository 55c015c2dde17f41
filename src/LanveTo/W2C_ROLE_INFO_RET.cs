/*
 * Decodes message 4077: a run of scalar and string fields, then three short-prefixed lists read
 * back to back (attributes, equipment, souls). Each list is cleared before its count is read, so a
 * reused instance never carries entries from an earlier message.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_ROLE_INFO_RET : IMsgReader
	{
		public int accId;
		public string name;
		public byte career;
		public byte hero;
		public byte sex;
		public short lv;
		public short viplv;
		public int guildId;
		public string guildName;
		public int btScore;
		public string sign;
		public short wingLv;
		public int suitMax;
		public byte regenerateLv;
		public List<INFO_ATTR> attrs = new List<INFO_ATTR>();
		public List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
		public List<INFO_SOUL> souls = new List<INFO_SOUL>();

		public W2C_ROLE_INFO_RET() {}

		public void Read(ByteArray bytes)
		{
			// Field order must match the stream exactly; a misread width here shifts every later
			// field, including the three list counts.
			accId = bytes.ReadInt();
			name = bytes.ReadString();
			career = bytes.ReadByte();
			hero = bytes.ReadByte();
			sex = bytes.ReadByte();
			lv = bytes.ReadShort();
			viplv = bytes.ReadShort();
			guildId = bytes.ReadInt();
			guildName = bytes.ReadString();
			btScore = bytes.ReadInt();
			sign = bytes.ReadString();
			wingLv = bytes.ReadShort();
			suitMax = bytes.ReadInt();
			regenerateLv = bytes.ReadByte();
			attrs.Clear();
			short attrsCount = bytes.ReadShort();
			for (int i = 0; i < attrsCount; i++)
			{
				var item = new INFO_ATTR();
				item.Read(bytes);
				attrs.Add(item);
			}
			// Each INFO_ATTR Read consumes its own bytes, so this count is only reached once the
			// last attribute has been read.
			equips.Clear();
			short equipsCount = bytes.ReadShort();
			for (int i = 0; i < equipsCount; i++)
			{
				var item = new INFO_EQUIP();
				item.Read(bytes);
				equips.Add(item);
			}
			souls.Clear();
			short soulsCount = bytes.ReadShort();
			for (int i = 0; i < soulsCount; i++)
			{
				var item = new INFO_SOUL();
				item.Read(bytes);
				souls.Add(item);
			}
		}

		public short GetProtoID()
		{
			return 4077;
		}
	}
}
