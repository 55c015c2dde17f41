/*
 * Message 1024: Write appends toName and then content through WriteString, so a reader takes them
 * in that order.
 */
namespace LanveTo
{

public class C2W_MAIL_SEND : IMsgWriter
{
    public string toName;
    public string content;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteString(toName);
        bytes.WriteString(content);
        
    }
    public short GetProtoID()
    {
        return 1024;
    }
}

}
