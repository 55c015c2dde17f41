/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1045.
 */
namespace LanveTo
{

public class C2W_MERCENARY_REQ_SLOT_LIST : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1045;
    }
}

}
