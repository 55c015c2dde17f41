/*
 * Record 10042, holding itemID as a short, num as an int and sealId as a byte. Read and Write both
 * use this same field order.
 */
namespace LanveTo
{

public class INFO_ACTIVITY_ITEM : IMsgReader, IMsgWriter
{
    public short itemID;
    public int num;
    public byte sealId;
    
    public void Read(ByteArray bytes)
    {
        itemID = bytes.ReadShort();
        num = bytes.ReadInt();
        sealId = bytes.ReadByte();
        
    }
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(itemID);
        bytes.WriteInt(num);
        bytes.WriteByte(sealId);
        
    }
    public short GetProtoID()
    {
        return 10042;
    }
}

}
