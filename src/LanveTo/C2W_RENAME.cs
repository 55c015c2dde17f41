/*
 * Message 1158: Write appends itemId as a short, then name through WriteString.
 */
namespace LanveTo
{

public class C2W_RENAME : IMsgWriter
{
    public short itemId;
    public string name;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(itemId);
        bytes.WriteString(name);
        
    }
    public short GetProtoID()
    {
        return 1158;
    }
}

}
