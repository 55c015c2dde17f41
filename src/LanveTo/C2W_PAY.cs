/*
 * Message 1099, whose only payload is productID, written as an int.
 */
namespace LanveTo
{

public class C2W_PAY : IMsgWriter
{
    public int productID;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(productID);
        
    }
    public short GetProtoID()
    {
        return 1099;
    }
}

}
