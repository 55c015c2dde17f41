/*
 * Reads four fixed fields in order: short mapId, short itemId, a num byte and an int guildgold.
 */
namespace LanveTo
{
	public class W2C_GUILD_COPY_CHALLENGE : IMsgReader
	{
		public short mapId;
		public short itemId;
		public byte num;
		public int guildgold;

		public W2C_GUILD_COPY_CHALLENGE() {}

		public void Read(ByteArray bytes)
		{
			mapId = bytes.ReadShort();
			itemId = bytes.ReadShort();
			num = bytes.ReadByte();
			guildgold = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4168;
		}
	}
}
