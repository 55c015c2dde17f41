/*
 * Message 1022: Write appends mailId as an int, followed by type as a single byte.
 */
namespace LanveTo
{

public class C2W_MAIL_READ : IMsgWriter
{
    public int mailId;
    public byte type;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(mailId);
        bytes.WriteByte(type);
        
    }
    public short GetProtoID()
    {
        return 1022;
    }
}

}
