/*
 * Reads a task id and its count as two shorts, 4 bytes per task.
 */
namespace LanveTo
{
    public class INFO_DAILY_TASK : IMsgReader
    {
        public short taskId;
        public short doCount;
        public INFO_DAILY_TASK() {}
        public void Read(ByteArray bytes)
        {
            taskId = bytes.ReadShort();
            doCount = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 10034;
        }
    }
}
