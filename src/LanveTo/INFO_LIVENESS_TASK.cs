/*
 * Copies a task record of three shorts to and from a ByteArray; Read and Write both go through
 * taskId, done and reward in one fixed order.
 */
using UnityEngine;
namespace LanveTo
{
    public class INFO_LIVENESS_TASK : IMsgReader,IMsgWriter
    {
        public short taskId;
        public short done;
        public short reward;
        public INFO_LIVENESS_TASK(){}
        public void Read( ByteArray bytes)
        {
            taskId= bytes.ReadShort();
            done= bytes.ReadShort();
            reward= bytes.ReadShort();
        }
        public void Write( ByteArray bytes)
        {
            bytes.WriteShort(taskId);
            bytes.WriteShort(done);
            bytes.WriteShort(reward);
        }
        /// <summary>
        /// Returns the constant 10035, which differs from the ids returned by the other records
        /// here.
        /// </summary>
        public short GetProtoID()
        {
            return 10035;
        }
    }
}
