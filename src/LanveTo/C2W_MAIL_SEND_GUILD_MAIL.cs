/*
 * Message 1151, whose only payload is content, appended with WriteString.
 */
namespace LanveTo
{

public class C2W_MAIL_SEND_GUILD_MAIL : IMsgWriter
{
    public string content;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteString(content);
        
    }
    public short GetProtoID()
    {
        return 1151;
    }
}

}
