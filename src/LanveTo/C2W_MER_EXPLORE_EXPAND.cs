/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1205.
 */
namespace LanveTo
{

public class C2W_MER_EXPLORE_EXPAND : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1205;
    }
}

}
