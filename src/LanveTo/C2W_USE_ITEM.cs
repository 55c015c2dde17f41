/*
 * Message 1091: Write appends itemId and then num, each as a short, the same layout as message
 * 1064.
 */
namespace LanveTo
{

public class C2W_USE_ITEM : IMsgWriter
{
    public short itemId;
    public short num;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(itemId);
        bytes.WriteShort(num);
        
    }
    public short GetProtoID()
    {
        return 1091;
    }
}

}
