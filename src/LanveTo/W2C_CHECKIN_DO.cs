/*
 * Decodes a reply whose body is one INFO_CHECK_IN. W2C_CHECKIN_GET reads the same layout under a
 * different protocol id.
 */
namespace LanveTo
{
    public class W2C_CHECKIN_DO : IMsgReader
    {
        public INFO_CHECK_IN checkInInfo;
        public W2C_CHECKIN_DO() {}
        public void Read(ByteArray bytes)
        {
            checkInInfo = new INFO_CHECK_IN();
            checkInInfo.Read(bytes);
        }
        public short GetProtoID()
        {
            return 4090;
        }
    }
}
