/*
 * Decodes five single-byte fields in a fixed order: bodyId, lv, reallyLv, then the isDoubleAttr
 * and needBreak bytes.
 */
namespace LanveTo
{
    public class INFO_SOUL : IMsgReader
    {
        public byte bodyId;
        public byte lv;
        public byte reallyLv;
        public byte isDoubleAttr;
        public byte needBreak;
        public INFO_SOUL() {}
        public void Read(ByteArray bytes)
        {
            bodyId = bytes.ReadByte();
            lv = bytes.ReadByte();
            reallyLv = bytes.ReadByte();
            isDoubleAttr = bytes.ReadByte();
            needBreak = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10019;
        }
    }
}
