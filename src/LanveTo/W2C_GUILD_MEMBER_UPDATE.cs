/*
 * Reads an isLeave byte and then one INFO_GUILD_MEMBER_INFO, replacing member with a new instance
 * on each Read.
 */
namespace LanveTo
{
	public class W2C_GUILD_MEMBER_UPDATE : IMsgReader
	{
		public byte isLeave;
		public INFO_GUILD_MEMBER_INFO member = new INFO_GUILD_MEMBER_INFO();

		public W2C_GUILD_MEMBER_UPDATE() {}

		public void Read(ByteArray bytes)
		{
			isLeave = bytes.ReadByte();
			member = new INFO_GUILD_MEMBER_INFO();
			member.Read(bytes);
		}

		public short GetProtoID()
		{
			return 4148;
		}
	}
}
