/*
 * Message 1041: Write appends eRoleId as a short, op as a byte and equipUid as an int, in that
 * order.
 */
namespace LanveTo
{

public class C2W_MERCENARY_SLOT_EQUIP : IMsgWriter
{
    public short eRoleId;
    public byte op;
    public int equipUid;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(eRoleId);
        bytes.WriteByte(op);
        bytes.WriteInt(equipUid);
        
    }
    public short GetProtoID()
    {
        return 1041;
    }
}

}
