/*
 * Reads and writes one node as a short node id followed by a counted list of INFO_TARGET_HIT.
 * Write puts fields in the same order Read takes them, so a written node reads back the same. A
 * node with no targets takes 4 bytes.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// One node of a skill cast, the element type of INFO_SKILL.nodes.
    /// </summary>
    public class INFO_ACT_NODE : IMsgReader, IMsgWriter
    {
        public short nodeId;
        public List<INFO_TARGET_HIT> targets = new List<INFO_TARGET_HIT>();
        public INFO_ACT_NODE() {}
        /// <summary>
        /// Appends to targets, so a fresh instance is needed per node.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            nodeId = bytes.ReadShort();
            short targetsCount = bytes.ReadShort();
            for (int i = 0; i < targetsCount; i++)
            {
                INFO_TARGET_HIT item = new INFO_TARGET_HIT();
                item.Read(bytes);
                targets.Add(item);
            }
        }
        public void Write(ByteArray bytes)
        {
            bytes.WriteShort(nodeId);
            // The list size is written as a two-byte count ahead of the entries, matching the
            // count Read takes first.
            bytes.WriteShort((short)targets.Count);
            for (int i = 0; i < targets.Count; i++)
                targets[i].Write(bytes);
        }
        public short GetProtoID()
        {
            return 10010;
        }
    }
}
