/*
 * Message 1202, whose whole payload is the single refresh byte.
 */
namespace LanveTo
{

public class C2W_MER_EXPLORE_GET : IMsgWriter
{
    public byte refresh;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(refresh);
        
    }
    public short GetProtoID()
    {
        return 1202;
    }
}

}
