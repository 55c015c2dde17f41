/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1100.
 */
namespace LanveTo
{

public class C2W_MINE_START_MINING : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1100;
    }
}

}
