/*
 * Reads one role's bonus skills: an int objId, then a short count of three-byte INFO_EXTRA_SKILL
 * entries. Two skills take 4+2+6 = 12 bytes.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// Bonus skill levels of one role (objId).
    /// </summary>
    public class INFO_EXTRA_OBJ : IMsgReader
    {
        public int objId;
        public List<INFO_EXTRA_SKILL> skill = new List<INFO_EXTRA_SKILL>();
        public INFO_EXTRA_OBJ() {}
        public void Read(ByteArray bytes)
        {
            objId = bytes.ReadInt();
            // A zero count leaves skill empty. Entries are appended in wire order.
            short skillCount = bytes.ReadShort();
            for (int i = 0; i < skillCount; i++)
            {
                INFO_EXTRA_SKILL item = new INFO_EXTRA_SKILL();
                item.Read(bytes);
                skill.Add(item);
            }
        }
        public short GetProtoID()
        {
            return 10053;
        }
    }
}
