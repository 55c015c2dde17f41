/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1102.
 */
namespace LanveTo
{

public class C2W_MINE_FIND_VICTIM : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1102;
    }
}

}
