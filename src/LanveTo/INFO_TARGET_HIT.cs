/*
 * Encodes and decodes one target's hit in a battle action: position and group bytes, then a
 * short-prefixed list of effects handled by INFO_EFFECT. Write mirrors Read field for field.
 */
using System.Collections.Generic;
namespace LanveTo
{
    public class INFO_TARGET_HIT : IMsgReader, IMsgWriter
    {
        public byte pos;
        public byte group;
        public List<INFO_EFFECT> effects = new List<INFO_EFFECT>();
        public INFO_TARGET_HIT() {}
        public void Read(ByteArray bytes)
        {
            pos = bytes.ReadByte();
            group = bytes.ReadByte();
            // Read only appends, so a reused object keeps the effects from an earlier read.
            short effectsCount = bytes.ReadShort();
            for (int i = 0; i < effectsCount; i++)
            {
                INFO_EFFECT item = new INFO_EFFECT();
                item.Read(bytes);
                effects.Add(item);
            }
        }
        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(pos);
            bytes.WriteByte(group);
            bytes.WriteShort((short)effects.Count);
            for (int i = 0; i < effects.Count; i++)
                effects[i].Write(bytes);
        }
        public short GetProtoID()
        {
            return 10009;
        }
    }
}
