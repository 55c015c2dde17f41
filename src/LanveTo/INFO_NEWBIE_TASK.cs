/*
 * Decodes a newbie task as its id and progress count, followed by a reward whose bytes
 * INFO_AWARD.Read consumes in place.
 */
namespace LanveTo
{
    public class INFO_NEWBIE_TASK : IMsgReader
    {
        public short taskId;
        public short doCount;
        public INFO_AWARD reward;
        public INFO_NEWBIE_TASK() {}
        public void Read(ByteArray bytes)
        {
            taskId = bytes.ReadShort();
            doCount = bytes.ReadShort();
            reward = new INFO_AWARD();
            reward.Read(bytes);
        }
        public short GetProtoID()
        {
            return 10069;
        }
    }
}
