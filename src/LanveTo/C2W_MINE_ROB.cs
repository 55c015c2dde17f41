/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1103.
 */
namespace LanveTo
{

public class C2W_MINE_ROB : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1103;
    }
}

}
