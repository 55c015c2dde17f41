/*
 * Message 1020: Write appends type and refresh as one byte each, then curLimId as an int, in that
 * fixed order.
 */
namespace LanveTo
{

public class C2W_MAIL_REQUEST : IMsgWriter
{
    public byte type;
    public byte refresh;
    public int curLimId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(type);
        bytes.WriteByte(refresh);
        bytes.WriteInt(curLimId);
        
    }
    public short GetProtoID()
    {
        return 1020;
    }
}

}
