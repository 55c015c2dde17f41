/*
 * Reads one INFO_EQUIP record, replacing equip with a new instance on every Read instead of
 * refilling the old one.
 */
namespace LanveTo
{
    public class W2C_EQUIP_OPEN_HOLE : IMsgReader
    {
        public INFO_EQUIP equip;
        public W2C_EQUIP_OPEN_HOLE() {}
        public void Read(ByteArray bytes)
        {
            equip = new INFO_EQUIP();
            equip.Read(bytes);
        }
        public short GetProtoID()
        {
            return 4045;
        }
    }
}
