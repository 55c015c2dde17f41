/*
 * Message 1198, whose whole payload is mid, written as a short.
 */
namespace LanveTo
{

public class C2W_MERCENARY_STRENTHEN_WIPE : IMsgWriter
{
    public short mid;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(mid);
        
    }
    public short GetProtoID()
    {
        return 1198;
    }
}

}
