/*
 * Message 1064: Write appends itemId and then num, each as a short, in that order.
 */
namespace LanveTo
{

public class C2W_USE_GIFT : IMsgWriter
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
        return 1064;
    }
}

}
