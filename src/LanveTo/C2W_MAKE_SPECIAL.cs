/*
 * Message 1070, whose only payload is itemId, written as a short.
 */
namespace LanveTo
{

public class C2W_MAKE_SPECIAL : IMsgWriter
{
    public short itemId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(itemId);
        
    }
    public short GetProtoID()
    {
        return 1070;
    }
}

}
