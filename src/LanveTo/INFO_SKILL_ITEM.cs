/*
 * Decodes a skill id and its level, both as shorts, unlike INFO_SKILL, where the level is a single
 * byte.
 */
namespace LanveTo
{
    public class INFO_SKILL_ITEM : IMsgReader
    {
        public short skillId;
        public short skillLv;
        public INFO_SKILL_ITEM() {}
        public void Read(ByteArray bytes)
        {
            skillId = bytes.ReadShort();
            skillLv = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 10013;
        }
    }
}
