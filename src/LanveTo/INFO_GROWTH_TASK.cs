/*
 * Reads growth task progress in 8 bytes: a short task id, a byte sub-task id, an int maxVal and a
 * state byte.
 */
namespace LanveTo
{
    public class INFO_GROWTH_TASK : IMsgReader
    {
        public short taskId;
        public byte curSubTaskId;
        public int maxVal;
        public byte state;
        public INFO_GROWTH_TASK() {}
        public void Read(ByteArray bytes)
        {
            taskId = bytes.ReadShort();
            curSubTaskId = bytes.ReadByte();
            maxVal = bytes.ReadInt();
            state = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10036;
        }
    }
}
