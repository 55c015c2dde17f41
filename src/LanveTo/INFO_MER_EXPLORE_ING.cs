/*
 * Decodes one expedition entry: task and requirement ids, three single-byte summaries, the
 * deadline as an int, then a short-prefixed list of mercenary ids.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// An expedition, waiting or running: merIdList holds the mercenaries sent, deadline its end in server seconds.
    /// </summary>
    public class INFO_MER_EXPLORE_ING : IMsgReader
    {
        public short taskId;
        public short reqId;
        public byte avgStar;
        public byte avgLv;
        public byte percent;
        public int deadline;
        public List<short> merIdList = new List<short>();
        public INFO_MER_EXPLORE_ING() {}
        public void Read(ByteArray bytes)
        {
            taskId = bytes.ReadShort();
            reqId = bytes.ReadShort();
            avgStar = bytes.ReadByte();
            avgLv = bytes.ReadByte();
            // percent is one byte, so it holds values from 0 to 255.
            percent = bytes.ReadByte();
            deadline = bytes.ReadInt();
            // A count of zero leaves merIdList empty. The list is only appended to, so each entry
            // needs a fresh object.
            short merIdListCount = bytes.ReadShort();
            for (int i = 0; i < merIdListCount; i++)
                merIdList.Add(bytes.ReadShort());
        }
        public short GetProtoID()
        {
            return 10070;
        }
    }
}
