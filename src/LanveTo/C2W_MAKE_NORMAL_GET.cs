/*
 * Message 1032, whose whole payload is the single refresh byte.
 */
namespace LanveTo
{

public class C2W_MAKE_NORMAL_GET : IMsgWriter
{
    public byte refresh;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(refresh);
        
    }
    public short GetProtoID()
    {
        return 1032;
    }
}

}
