/*
 * Decodes daily task state: a short-prefixed list of INFO_DAILY_TASK, a short-prefixed list of
 * INFO_LIVENESS_TASK, then the liveness total as a short.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class W2C_DAILY_TASK : IMsgReader
    {
        public List<INFO_DAILY_TASK> taskDaily = new List<INFO_DAILY_TASK>();
        public List<INFO_LIVENESS_TASK> taskLiveness = new List<INFO_LIVENESS_TASK>();
        public short liveness;
        public W2C_DAILY_TASK() {}
        public void Read(ByteArray bytes)
        {
            short taskDailyCount = bytes.ReadShort();
            for (int i = 0; i < taskDailyCount; i++)
            {
                INFO_DAILY_TASK item = new INFO_DAILY_TASK();
                item.Read(bytes);
                taskDaily.Add(item);
            }
            short taskLivenessCount = bytes.ReadShort();
            for (int i = 0; i < taskLivenessCount; i++)
            {
                INFO_LIVENESS_TASK item = new INFO_LIVENESS_TASK();
                item.Read(bytes);
                taskLiveness.Add(item);
            }
            // liveness follows both lists, so it is read only after every task entry has been
            // consumed; a wrong count in either list shifts it.
            liveness = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4092;
        }
    }
}
