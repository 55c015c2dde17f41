/*
 * Reads one activity tier as a fixed head of 7 bytes (id, target value, state byte), then two
 * lists of INFO_ACTIVITY_ITEM, each with a short count in front, then a short mercenary value.
 * With both lists empty the record takes 13 bytes.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// One tier of a limited activity: its target, state (0 open, 1 claimable, 2 claimed), items and rewards.
    /// </summary>
    public class INFO_ACTIVITY_SUB_TASK : IMsgReader
    {
        public short subTaskId;
        public int subTaskVal;
        public byte subTaskState;
        public List<INFO_ACTIVITY_ITEM> subTaskItem = new List<INFO_ACTIVITY_ITEM>();
        public List<INFO_ACTIVITY_ITEM> reward = new List<INFO_ACTIVITY_ITEM>();
        public short mercenary;
        public INFO_ACTIVITY_SUB_TASK() {}
        /// <summary>
        /// The order of the reads is the wire layout and must match the server's. Read adds to the
        /// existing lists and does not clear them, so reading twice into one object doubles the
        /// entries.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            subTaskId = bytes.ReadShort();
            subTaskVal = bytes.ReadInt();
            subTaskState = bytes.ReadByte();
            // A count of 0 skips the loop and leaves the list empty; each item reads its own
            // fields from the same buffer.
            short subTaskItemCount = bytes.ReadShort();
            for (int i = 0; i < subTaskItemCount; i++)
            {
                INFO_ACTIVITY_ITEM item = new INFO_ACTIVITY_ITEM();
                item.Read(bytes);
                subTaskItem.Add(item);
            }
            short rewardCount = bytes.ReadShort();
            for (int i = 0; i < rewardCount; i++)
            {
                INFO_ACTIVITY_ITEM item = new INFO_ACTIVITY_ITEM();
                item.Read(bytes);
                reward.Add(item);
            }
            // Read last, after both lists, so every byte of both lists must be consumed before
            // this value lines up.
            mercenary = bytes.ReadShort();
        }
        /// <summary>
        /// A fixed id for this record type.
        /// </summary>
        public short GetProtoID()
        {
            return 10040;
        }
    }
}
