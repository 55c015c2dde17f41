/*
 * Encodes and decodes a skill with the same layout: id, level, mana cost, then a short-prefixed
 * list of action nodes, each handled by INFO_ACT_NODE's own Read or Write.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class INFO_SKILL : IMsgReader, IMsgWriter
    {
        public short skillId;
        public byte skillLv;
        public short usemp;
        public List<INFO_ACT_NODE> nodes = new List<INFO_ACT_NODE>();
        public INFO_SKILL() {}
        public void Read(ByteArray bytes)
        {
            skillId = bytes.ReadShort();
            skillLv = bytes.ReadByte();
            usemp = bytes.ReadShort();
            short nodesCount = bytes.ReadShort();
            for (int i = 0; i < nodesCount; i++)
            {
                INFO_ACT_NODE item = new INFO_ACT_NODE();
                item.Read(bytes);
                nodes.Add(item);
            }
        }
        public void Write(ByteArray bytes)
        {
            bytes.WriteShort(skillId);
            bytes.WriteByte(skillLv);
            bytes.WriteShort(usemp);
            // Count is cast to short, so the node list must stay within short's range for the
            // prefix to match the nodes written after it.
            bytes.WriteShort((short)nodes.Count);
            for (int i = 0; i < nodes.Count; i++)
                nodes[i].Write(bytes);
        }
        public short GetProtoID()
        {
            return 10011;
        }
    }
}
