/*
 * Record 10012, read and written in one order: pos as a byte, a nested INFO_TARGET_HIT, a
 * short-counted list of INFO_SKILL, then sReason as a byte. Read builds preCalc itself, but Write
 * needs preCalc already set.
 */
using System.Collections.Generic;
namespace LanveTo
{

public class INFO_ACTION : IMsgReader, IMsgWriter
{
    public byte pos;
    public INFO_TARGET_HIT preCalc;
    public List<INFO_SKILL> skills = new List<INFO_SKILL>();
    public byte sReason;
    
    public void Read(ByteArray bytes)
    {
        pos = bytes.ReadByte();
        preCalc = new INFO_TARGET_HIT();
        preCalc.Read(bytes);
        short skills_size = bytes.ReadShort();
        for (int i_skills = 0; i_skills < skills_size; i_skills++)
        {
            INFO_SKILL it_skills = new INFO_SKILL();
            it_skills.Read(bytes);
            // Entries are added without clearing skills first, so reading into an instance whose
            // list already holds items keeps those items.
            skills.Add(it_skills);
        }
        sReason = bytes.ReadByte();
        
    }
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(pos);
        preCalc.Write(bytes);
        bytes.WriteShort((short)skills.Count);
        for (int i_skills = 0; i_skills < skills.Count; i_skills++)
        {
            skills[i_skills].Write(bytes);
        }
        bytes.WriteByte(sReason);
        
    }
    public short GetProtoID()
    {
        return 10012;
    }
}

}
