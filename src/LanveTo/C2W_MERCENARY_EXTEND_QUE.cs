/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1098.
 */
namespace LanveTo
{

public class C2W_MERCENARY_EXTEND_QUE : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1098;
    }
}

}
