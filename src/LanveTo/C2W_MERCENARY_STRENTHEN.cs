/*
 * Message 1197, whose whole payload is mid, written as a short.
 */
namespace LanveTo
{

public class C2W_MERCENARY_STRENTHEN : IMsgWriter
{
    public short mid;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(mid);
        
    }
    public short GetProtoID()
    {
        return 1197;
    }
}

}
