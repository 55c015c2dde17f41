/*
 * Message 1066, whose only payload is ShopType, written as one byte.
 */
namespace LanveTo
{

public class C2W_SHOP_REFRESH : IMsgWriter
{
    public byte ShopType;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(this.ShopType);
        
    }
    public short GetProtoID()
    {
        return 1066;
    }
}

}
