/*
 * Decodes a reply holding one INFO_CHECK_IN. The layout is the same as W2C_CHECKIN_DO, but it is
 * sent under its own protocol id.
 */
namespace LanveTo
{
    public class W2C_CHECKIN_GET : IMsgReader
    {
        public INFO_CHECK_IN checkInInfo;
        public W2C_CHECKIN_GET() {}
        public void Read(ByteArray bytes)
        {
            checkInInfo = new INFO_CHECK_IN();
            checkInInfo.Read(bytes);
        }
        public short GetProtoID()
        {
            return 4089;
        }
    }
}
