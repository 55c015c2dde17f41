/*
 * Message 1096: Write appends queIdx as one byte, followed by mId as a short.
 */
namespace LanveTo
{

public class C2W_MERCENARY_REQ_SWITCH : IMsgWriter
{
    public byte queIdx;
    public short mId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(queIdx);
        bytes.WriteShort(mId);
        
    }
    public short GetProtoID()
    {
        return 1096;
    }
}

}
