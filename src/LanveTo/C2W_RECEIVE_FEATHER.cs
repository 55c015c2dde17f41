/*
 * Message 1177: Write appends frdId and then featherId, each as an int, in that order.
 */
namespace LanveTo
{

public class C2W_RECEIVE_FEATHER : IMsgWriter
{
    public int frdId;
    public int featherId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(frdId);
        bytes.WriteInt(featherId);
        
    }
    public short GetProtoID()
    {
        return 1177;
    }
}

}
