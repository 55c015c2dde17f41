/*
 * Decodes message 4035 as three shorts in order: skillSpecLv, skillId, skillLv.
 */
namespace LanveTo
{
	public class W2C_SKILL_UPGRADE_RESULT : IMsgReader
	{
		public short skillSpecLv;
		public short skillId;
		public short skillLv;

		public W2C_SKILL_UPGRADE_RESULT() {}

		public void Read(ByteArray bytes)
		{
			skillSpecLv = bytes.ReadShort();
			skillId = bytes.ReadShort();
			skillLv = bytes.ReadShort();
		}

		public short GetProtoID()
		{
			return 4035;
		}
	}
}
