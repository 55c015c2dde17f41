/*
 * Carries one task record of five fields that Read fills from a ByteArray and Write emits back,
 * both in the same order.
 */
using UnityEngine;
namespace LanveTo
{
    public class INFO_KING_TASK : IMsgReader,IMsgWriter
    {
        public short taskId;
        public short curVal;
        public short destVal;
        public byte state;
        public short integral;
        public INFO_KING_TASK(){}
        /// <summary>
        /// Fields are read in sequence with no tags, so Read and Write must change together or
        /// every later field shifts.
        /// </summary>
        public void Read( ByteArray bytes)
        {
            taskId= bytes.ReadShort();
            curVal= bytes.ReadShort();
            destVal= bytes.ReadShort();
            state= bytes.ReadByte();
            integral= bytes.ReadShort();
        }
        public void Write( ByteArray bytes)
        {
            bytes.WriteShort(taskId);
            bytes.WriteShort(curVal);
            bytes.WriteShort(destVal);
            bytes.WriteByte(state);
            bytes.WriteShort(integral);
        }
        /// <summary>
        /// Returns the fixed id 10074.
        /// </summary>
        public short GetProtoID()
        {
            return 10074;
        }
    }
}
