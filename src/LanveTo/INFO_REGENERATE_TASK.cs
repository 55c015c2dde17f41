/*
 * Decodes a task's progress as a short id followed by two ints, the current value and then the
 * target value, so progress reads as curVal out of destVal.
 */
namespace LanveTo
{
    public class INFO_REGENERATE_TASK : IMsgReader
    {
        public short taskId;
        public int curVal;
        public int destVal;
        public INFO_REGENERATE_TASK() {}
        public void Read(ByteArray bytes)
        {
            taskId = bytes.ReadShort();
            curVal = bytes.ReadInt();
            destVal = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10072;
        }
    }
}
