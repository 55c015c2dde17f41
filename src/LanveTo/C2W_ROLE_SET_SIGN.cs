/*
 * Message 1079, whose only payload is sign, appended through WriteString.
 */
namespace LanveTo
{

public class C2W_ROLE_SET_SIGN : IMsgWriter
{
    public string sign;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteString(sign);
        
    }
    public short GetProtoID()
    {
        return 1079;
    }
}

}
