/*
 * Reads one friend: an int pid, a name string, two bytes, then score, lastLogout and friendPt as
 * ints. That is 20 bytes plus the name.
 */
namespace LanveTo
{
    /// <summary>
    /// Friend entry; lastLogout 0 means online.
    /// </summary>
    public class INFO_FRIEND_ITEM : IMsgReader
    {
        public int pid;
        public string name;
        public byte career;
        public byte sex;
        public int btScore;
        public int lastLogout;
        public int friendPt;
        public INFO_FRIEND_ITEM() {}
        /// <summary>
        /// lastLogout is read as a plain int, so the 0-means-online rule is left to whoever reads
        /// the field.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            pid = bytes.ReadInt();
            name = bytes.ReadString();
            career = bytes.ReadByte();
            sex = bytes.ReadByte();
            btScore = bytes.ReadInt();
            lastLogout = bytes.ReadInt();
            friendPt = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10027;
        }
    }
}
