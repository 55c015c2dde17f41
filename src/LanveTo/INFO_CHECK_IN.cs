/*
 * Reads the check-in state as six single bytes in a fixed order, exactly 6 bytes per record.
 */
namespace LanveTo
{
    public class INFO_CHECK_IN : IMsgReader
    {
        public byte dayCheckIn;
        public byte month;
        public byte maxDaysMon;
        public byte monthCheckIn;
        public byte hadCheckInDay;
        public byte hadCheckInMonth;
        public INFO_CHECK_IN() {}
        /// <summary>
        /// Each field is a byte, so each value is at most 255.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            dayCheckIn = bytes.ReadByte();
            month = bytes.ReadByte();
            maxDaysMon = bytes.ReadByte();
            monthCheckIn = bytes.ReadByte();
            hadCheckInDay = bytes.ReadByte();
            hadCheckInMonth = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10033;
        }
    }
}
