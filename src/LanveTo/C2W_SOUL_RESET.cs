/*
 * Message 1039, whose only payload is freeOrDiamond, written as one byte.
 */
namespace LanveTo
{

public class C2W_SOUL_RESET : IMsgWriter
{
    public byte freeOrDiamond;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(freeOrDiamond);
        
    }
    public short GetProtoID()
    {
        return 1039;
    }
}

}
