/*
 * Message 1042: Write appends mercenaryId as a short, then op as a single byte.
 */
namespace LanveTo
{

public class C2W_MERCENARY_STAR_UPGRADE : IMsgWriter
{
    public short mercenaryId;
    public byte op;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(mercenaryId);
        bytes.WriteByte(op);
        
    }
    public short GetProtoID()
    {
        return 1042;
    }
}

}
