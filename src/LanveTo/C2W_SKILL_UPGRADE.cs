/*
 * Message 1016, whose only payload is skillId, written as a short.
 */
namespace LanveTo
{

public class C2W_SKILL_UPGRADE : IMsgWriter
{
    public short skillId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(skillId);
        
    }
    public short GetProtoID()
    {
        return 1016;
    }
}

}
