/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1111.
 */
namespace LanveTo
{

public class C2W_MINE_COLLECT_REWARD : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1111;
    }
}

}
