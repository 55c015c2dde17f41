// Stand-in for the game's server: reads the client's requests and writes its replies with the
// client's own message classes (src/LanveTo), field by field in declaration order, the order their
// Read and Write use.
using System;
using System.Collections;
using System.Reflection;
using LanveTo;

namespace GameServer
{
    public static class Codec
    {
        private static FieldInfo[] Fields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        }

        public static void Write(ByteArray bytes, object msg)
        {
            foreach (FieldInfo f in Fields(msg.GetType()))
                WriteValue(bytes, f.FieldType, f.GetValue(msg));
        }

        private static void WriteValue(ByteArray bytes, Type type, object value)
        {
            if (type.IsEnum)
                type = Enum.GetUnderlyingType(type);
            if (type == typeof(byte)) bytes.WriteByte(Convert.ToByte(value));
            else if (type == typeof(sbyte)) bytes.WriteByte((byte)Convert.ToSByte(value));
            else if (type == typeof(bool)) bytes.WriteByte((byte)(Convert.ToBoolean(value) ? 1 : 0));
            else if (type == typeof(short) || type == typeof(ushort)) bytes.WriteShort(unchecked((short)Convert.ToInt32(value)));
            else if (type == typeof(int) || type == typeof(uint)) bytes.WriteInt(unchecked((int)Convert.ToInt64(value)));
            else if (type == typeof(long)) bytes.WriteInt64(Convert.ToInt64(value));
            else if (type == typeof(string)) bytes.WriteString((string)value);
            else if (typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)value;
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                bytes.WriteShort((short)(list == null ? 0 : list.Count));
                if (list != null)
                    foreach (object v in list)
                        WriteValue(bytes, item, v);
            }
            else
                Write(bytes, value ?? Activator.CreateInstance(type));
        }

        public static T Read<T>(ByteArray bytes) where T : new()
        {
            return (T)Read(bytes, typeof(T));
        }

        private static object Read(ByteArray bytes, Type type)
        {
            object msg = Activator.CreateInstance(type);
            foreach (FieldInfo f in Fields(type))
                f.SetValue(msg, ReadValue(bytes, f.FieldType));
            return msg;
        }

        private static object ReadValue(ByteArray bytes, Type type)
        {
            Type raw = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
            object v;
            if (raw == typeof(byte)) v = bytes.ReadByte();
            else if (raw == typeof(sbyte)) v = (sbyte)bytes.ReadByte();
            else if (raw == typeof(bool)) v = bytes.ReadByte() != 0;
            else if (raw == typeof(short)) v = bytes.ReadShort();
            else if (raw == typeof(ushort)) v = (ushort)bytes.ReadShort();
            else if (raw == typeof(int)) v = bytes.ReadInt();
            else if (raw == typeof(uint)) v = (uint)bytes.ReadInt();
            else if (raw == typeof(long)) v = bytes.ReadInt64();
            else if (raw == typeof(string)) v = bytes.ReadString();
            else if (typeof(IList).IsAssignableFrom(raw))
            {
                int count = bytes.ReadShort();
                Type item = raw.IsArray ? raw.GetElementType() : raw.GetGenericArguments()[0];
                IList list = raw.IsArray ? Array.CreateInstance(item, count) : (IList)Activator.CreateInstance(raw);
                for (int i = 0; i < count; i++)
                {
                    object e = ReadValue(bytes, item);
                    if (raw.IsArray) list[i] = e; else list.Add(e);
                }
                return list;
            }
            else
                return Read(bytes, raw);
            return type.IsEnum ? Enum.ToObject(type, v) : v;
        }
    }
}
