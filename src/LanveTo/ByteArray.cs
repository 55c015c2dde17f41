/*
 * A growable byte buffer with two independent cursors: writes always append at the end of the
 * written data (length), while reads advance position from the front, so one instance can be
 * filled and then read back. Each multi-byte write is built from single bytes high byte first, and
 * each multi-byte read is built from smaller reads, so both sides agree on byte order. Reads check
 * that enough written bytes remain and throw IndexOutOfRangeException otherwise. Writes never fail
 * for lack of room because Need grows the array first.
 */
using System;
using System.Text;

namespace LanveTo
{
    /// <summary>
    /// The buffer that every message reads and writes: numbers big-endian (network order), strings
    /// as a short byte count followed by their UTF-8 bytes. Network and the server use the same class.
    /// </summary>
    public class ByteArray
    {
        /// <summary>
        /// Backing storage; only its first length bytes hold data, and the rest is spare room for
        /// later writes.
        /// </summary>
        private byte[] buffer;
        private int length;
        private int position;

        public ByteArray() : this(64) {}

        public ByteArray(int capacity)
        {
            // The capacity is never below 16 bytes, so ByteArray(0) still starts with room for
            // small writes.
            buffer = new byte[Math.Max(capacity, 16)];
        }

        public ByteArray(byte[] data) : this(data, 0, data.Length) {}

        public ByteArray(byte[] data, int offset, int count)
        {
            // The data is copied into a new array, so later changes to the caller's array do not
            // reach this buffer; length is set to count and position stays 0, ready to be read
            // from the start.
            buffer = new byte[Math.Max(count, 16)];
            Buffer.BlockCopy(data, offset, buffer, 0, count);
            length = count;
        }

        /// <summary>Bytes written in all.</summary>
        public int Length { get { return length; } }

        /// <summary>Where the next read starts.</summary>
        public int Position { get { return position; } set { position = value; } }

        /// <summary>Bytes left to read.</summary>
        public int Available { get { return length - position; } }

        /// <summary>
        /// Returns a new array holding only the written bytes, without the spare capacity, whatever
        /// the read position is.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] data = new byte[length];
            Buffer.BlockCopy(buffer, 0, data, 0, length);
            return data;
        }

        /// <summary>
        /// Grows the buffer only when the write would overflow it: for example 60 bytes written in
        /// a 64-byte buffer plus an 8-byte write gives 68 &gt; 64, so the new size is max(128, 68)
        /// = 128, and the old bytes are copied over.
        /// </summary>
        private void Need(int count)
        {
            if (length + count <= buffer.Length)
                return;
            byte[] bigger = new byte[Math.Max(buffer.Length * 2, length + count)];
            Buffer.BlockCopy(buffer, 0, bigger, 0, length);
            buffer = bigger;
        }

        /// <summary>
        /// Guards every read; reading 4 bytes at position 10 when length is 12 throws, because 14
        /// &gt; 12.
        /// </summary>
        private void Take(int count)
        {
            if (position + count > length)
                throw new IndexOutOfRangeException("ByteArray: read past the end (" + (position + count) + " > " + length + ")");
        }

        public void WriteBytes(byte[] data, int offset, int count)
        {
            Need(count);
            Buffer.BlockCopy(data, offset, buffer, length, count);
            length += count;
        }

        public void WriteByte(byte value)
        {
            Need(1);
            buffer[length++] = value;
        }

        /// <summary>
        /// Writes the high byte first, so 0x1234 becomes 0x12 then 0x34.
        /// </summary>
        public void WriteShort(short value)
        {
            WriteByte((byte)(value >> 8));
            WriteByte((byte)value);
        }

        /// <summary>
        /// Splits the value into two halves written high half first, so -2 becomes FF FF FF FE.
        /// </summary>
        public void WriteInt(int value)
        {
            WriteShort((short)(value >> 16));
            WriteShort((short)value);
        }

        public void WriteInt64(long value)
        {
            WriteInt((int)(value >> 32));
            WriteInt((int)value);
        }

        /// <summary>
        /// A null string is written like an empty one, as a zero count with no bytes. The count is
        /// the UTF-8 byte length, not the character count, so "é" writes count 2.
        /// </summary>
        public void WriteString(string value)
        {
            byte[] data = Encoding.UTF8.GetBytes(value ?? "");
            WriteShort((short)data.Length);
            WriteBytes(data, 0, data.Length);
        }

        public byte ReadByte()
        {
            Take(1);
            return buffer[position++];
        }

        public short ReadShort()
        {
            Take(2);
            // Joins the two bytes into an int and then casts, so FF FE reads back as -2.
            short value = (short)((buffer[position] << 8) | buffer[position + 1]);
            position += 2;
            return value;
        }

        public int ReadInt()
        {
            // Both halves are cast to ushort so that they are not sign-extended: for 00 01 FF FF
            // the low half is 0xFFFF, not -1, and the result is 0x0001FFFF = 131071. Without the
            // cast, OR-ing with -1 would give -1.
            int high = (ushort)ReadShort();
            return (high << 16) | (ushort)ReadShort();
        }

        public long ReadInt64()
        {
            // The same method as ReadInt one level up: the uint casts keep the low 32 bits from
            // filling the high half with ones.
            long high = (uint)ReadInt();
            return (high << 32) | (uint)ReadInt();
        }

        public string ReadString()
        {
            // The count is read as unsigned, so a prefix of up to 65535 bytes is read correctly.
            // Take then checks that the whole string is present before it is decoded.
            int count = (ushort)ReadShort();
            Take(count);
            string value = Encoding.UTF8.GetString(buffer, position, count);
            position += count;
            return value;
        }
    }
}
