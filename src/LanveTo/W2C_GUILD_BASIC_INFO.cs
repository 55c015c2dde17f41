/*
 * Reads a flat guild summary of fourteen fields in a fixed order, mixing ints, bytes, two strings
 * and one 64-bit curExpr.
 */
namespace LanveTo
{
	public class W2C_GUILD_BASIC_INFO : IMsgReader
	{
		public int gid;
		public int lv;
		public byte duty;
		public string name;
		public int mCnt;
		public int mLimit;
		public long curExpr;
		public string bulletin;
		public int flag;
		public byte isSignIn;
		public int btScoreLimit;
		public int fund;
		public byte isDonated;
		public int liveness;

		public W2C_GUILD_BASIC_INFO() {}

		public void Read(ByteArray bytes)
		{
			gid = bytes.ReadInt();
			lv = bytes.ReadInt();
			duty = bytes.ReadByte();
			// Strings sit between fixed-width fields, so every later read depends on ReadString
			// consuming exactly the bytes of the string.
			name = bytes.ReadString();
			mCnt = bytes.ReadInt();
			mLimit = bytes.ReadInt();
			curExpr = bytes.ReadInt64();
			// bulletin is the second string, so mCnt, mLimit and curExpr between the two strings
			// must keep their widths for flag onward to line up.
			bulletin = bytes.ReadString();
			flag = bytes.ReadInt();
			isSignIn = bytes.ReadByte();
			btScoreLimit = bytes.ReadInt();
			fund = bytes.ReadInt();
			isDonated = bytes.ReadByte();
			liveness = bytes.ReadInt();
		}

		public short GetProtoID()
		{
			return 4124;
		}
	}
}
