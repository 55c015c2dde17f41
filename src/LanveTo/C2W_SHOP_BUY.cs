/*
 * Message 1067: Write appends ShopType as one byte, followed by index as a short.
 */
namespace LanveTo
{

public class C2W_SHOP_BUY : IMsgWriter
{
    public byte ShopType;
    public short index;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(this.ShopType);
        bytes.WriteShort(index);
        
    }
    public short GetProtoID()
    {
        return 1067;
    }
}

}
