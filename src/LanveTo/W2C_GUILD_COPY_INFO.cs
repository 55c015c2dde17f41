/*
 * Reads a mixed record: seven leading fields including the string firstRoleName, a counted list of
 * INFO_GUILD_COPY_MAP_MER_INFO records, then four trailing fields.
 */
using System.Collections.Generic;

namespace LanveTo
{
	public class W2C_GUILD_COPY_INFO : IMsgReader
	{
		public short mapId;
		public short firstRoleId;
		public string firstRoleName;
		public int firstTime;
		public byte freeTimes;
		public int diamond;
		public byte firstRate;
		public List<INFO_GUILD_COPY_MAP_MER_INFO> mers = new List<INFO_GUILD_COPY_MAP_MER_INFO>();
		public int guildId;
		public byte fighting;
		public short passMapId;
		public byte guildCopyHadBuy;

		public W2C_GUILD_COPY_INFO() {}

		public void Read(ByteArray bytes)
		{
			mapId = bytes.ReadShort();
			// firstRoleId is read as a short here, while firstTime and diamond are ints; each
			// width fixes where the next field starts.
			firstRoleId = bytes.ReadShort();
			firstRoleName = bytes.ReadString();
			firstTime = bytes.ReadInt();
			freeTimes = bytes.ReadByte();
			diamond = bytes.ReadInt();
			firstRate = bytes.ReadByte();
			// The list sits in the middle of the body, so guildId and the fields after it are
			// reached only once every mers entry has been read, and their values depend on each
			// entry's Read consuming exactly its own fields.
			mers.Clear();
			short mersCount = bytes.ReadShort();
			for (int i = 0; i < mersCount; i++)
			{
				var item = new INFO_GUILD_COPY_MAP_MER_INFO();
				item.Read(bytes);
				mers.Add(item);
			}
			guildId = bytes.ReadInt();
			fighting = bytes.ReadByte();
			passMapId = bytes.ReadShort();
			guildCopyHadBuy = bytes.ReadByte();
		}

		public short GetProtoID()
		{
			return 4166;
		}
	}
}
