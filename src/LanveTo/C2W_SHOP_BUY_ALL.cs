/*
 * Message 1135, whose only payload is ShopType, written as one byte.
 */
namespace LanveTo
{

public class C2W_SHOP_BUY_ALL : IMsgWriter
{
    public byte ShopType;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(this.ShopType);
        
    }
    public short GetProtoID()
    {
        return 1135;
    }
}

}
