/*
 * Record 10032, read and written in one order: activityId and activityType as bytes, beginTime and
 * endTime as ints, then award as a byte. Read assigns the fields in exactly the order Write emits
 * them, so Read of Write's output restores every field.
 */
namespace LanveTo
{

public class INFO_ACTIVITY : IMsgReader, IMsgWriter
{
    public byte activityId;
    public byte activityType;
    public int beginTime;
    public int endTime;
    public byte award;
    
    public void Read(ByteArray bytes)
    {
        activityId = bytes.ReadByte();
        activityType = bytes.ReadByte();
        beginTime = bytes.ReadInt();
        endTime = bytes.ReadInt();
        award = bytes.ReadByte();
        
    }
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(activityId);
        bytes.WriteByte(activityType);
        bytes.WriteInt(beginTime);
        bytes.WriteInt(endTime);
        bytes.WriteByte(award);
        
    }
    public short GetProtoID()
    {
        return 10032;
    }
}

}
