/*
 * Message 1026: Write appends itemGuid as an int, followed by save as a single byte.
 */
namespace LanveTo
{

public class C2W_SAVE_REFRESH_ATTR : IMsgWriter
{
    public int itemGuid;
    public byte save;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(itemGuid);
        bytes.WriteByte(save);
        
    }
    public short GetProtoID()
    {
        return 1026;
    }
}

}
