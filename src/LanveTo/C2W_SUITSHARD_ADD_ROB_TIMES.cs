/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1144.
 */
namespace LanveTo
{

public class C2W_SUITSHARD_ADD_ROB_TIMES : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1144;
    }
}

}
