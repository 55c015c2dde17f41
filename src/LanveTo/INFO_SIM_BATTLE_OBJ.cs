namespace LanveTo
{
    /// <summary>
    /// One side member of a simulated battle request, named like INFO_ENTITY's identity fields.
    /// </summary>
    public class INFO_SIM_BATTLE_OBJ : IMsgReader, IMsgWriter
    {
        public byte oType;
        public int objId;
        public INFO_SIM_BATTLE_OBJ() {}
        public void Read(ByteArray bytes)
        {
            oType = bytes.ReadByte();
            objId = bytes.ReadInt();
        }
        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(oType);
            bytes.WriteInt(objId);
        }
        public short GetProtoID()
        {
            return 10017;
        }
    }
}
