/*
 * Checks that every LanveTo message survives a trip between the client and the server-side Codec.
 * Fill builds a message of each type by reflection, with distinct non-zero values. The reply test
 * encodes it with Codec and has the client's Read parse it. The request test has the client's
 * Write produce bytes that Codec.Read parses. Both tests require all bytes to be consumed and
 * re-encoding with Codec to give the same bytes, and both collect failing type names so one run
 * reports them all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServer;
using LanveTo;
using Xunit;

/// <summary>
/// The server stand-in writes replies and reads requests field by field in declaration order; the
/// client's own Read and Write must agree with it for every message, or the two sides desync.
/// </summary>
public class ProtocolTests
{
    /// <summary>
    /// Counter shared by every Fill call, so each generated value differs from the last; the first
    /// int filled is 1 * 100003 + 1 = 100004.
    /// </summary>
    private static int seed;

    private static object Fill(Type type, int depth)
    {
        // Enums are filled as their underlying number and converted back at the end; strings
        // return early since they need no conversion.
        Type raw = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
        object v;
        int n = ++seed;
        if (raw == typeof(byte)) v = (byte)(n % 250 + 1);
        else if (raw == typeof(sbyte)) v = (sbyte)(n % 120 + 1);
        else if (raw == typeof(bool)) v = true;
        else if (raw == typeof(short)) v = (short)(n * 7 % 30000 + 1);
        else if (raw == typeof(ushort)) v = (ushort)(n * 7 % 30000 + 1);
        else if (raw == typeof(int)) v = n * 100003 + 1;
        else if (raw == typeof(uint)) v = (uint)(n * 100003 + 1);
        else if (raw == typeof(long)) v = (long)n << 33 | 5;
        else if (raw == typeof(string)) return "s" + n;
        else if (typeof(IList).IsAssignableFrom(raw))
        {
            Type item = raw.IsArray ? raw.GetElementType() : raw.GetGenericArguments()[0];
            // Lists get two items until depth 3 and then none, which stops types that contain
            // themselves from recursing without end.
            int count = depth > 2 ? 0 : 2;
            IList list = raw.IsArray ? Array.CreateInstance(item, count) : (IList)Activator.CreateInstance(raw);
            for (int i = 0; i < count; i++)
                if (raw.IsArray) list[i] = Fill(item, depth + 1); else list.Add(Fill(item, depth + 1));
            return list;
        }
        else
        {
            object o = Activator.CreateInstance(raw);
            foreach (FieldInfo f in raw.GetFields(BindingFlags.Public | BindingFlags.Instance))
                f.SetValue(o, Fill(f.FieldType, depth + 1));
            return o;
        }
        // Reached only by the numeric and bool cases, which set v instead of returning.
        return type.IsEnum ? Enum.ToObject(type, v) : v;
    }

    private static IEnumerable<Type> Messages<T>()
    {
        // Keeps concrete types from the client assembly's LanveTo namespace that have a
        // parameterless constructor, since both tests create them with Activator.
        return typeof(ByteArray).Assembly.GetTypes().Where(t => t.Namespace == "LanveTo" && typeof(T).IsAssignableFrom(t)
            && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
    }

    private static byte[] Encode(object msg)
    {
        ByteArray bytes = new ByteArray();
        Codec.Write(bytes, msg);
        return bytes.ToArray();
    }

    [Fact]
    public void Every_reply_reads_what_the_server_writes()
    {
        var wrong = new List<string>();
        foreach (Type t in Messages<IMsgReader>())
        {
            object sent = Fill(t, 0);
            byte[] data = Encode(sent);
            var got = (IMsgReader)Activator.CreateInstance(t);
            ByteArray bytes = new ByteArray(data);
            try
            {
                got.Read(bytes);
                // Leftover bytes mean the client read less than the server wrote; matching
                // re-encoded bytes mean no field was dropped or misread.
                if (bytes.Available != 0 || !Encode(got).SequenceEqual(data))
                    wrong.Add(t.Name);
            }
            catch (Exception e)
            {
                wrong.Add(t.Name + ": " + e.GetType().Name);
            }
        }
        Assert.Empty(wrong);
    }

    [Fact]
    public void Every_request_is_read_by_the_server_as_the_client_wrote_it()
    {
        var wrong = new List<string>();
        foreach (Type t in Messages<IMsgWriter>())
        {
            var sent = (IMsgWriter)Fill(t, 0);
            ByteArray bytes = new ByteArray();
            sent.Write(bytes);
            byte[] data = bytes.ToArray();
            try
            {
                ByteArray read = new ByteArray(data);
                // Codec.Read is generic, so it is closed over the message type at run time.
                object got = typeof(Codec).GetMethod("Read").MakeGenericMethod(t).Invoke(null, new object[] { read });
                if (read.Available != 0 || !Encode(got).SequenceEqual(data))
                    wrong.Add(t.Name);
            }
            catch (Exception e)
            {
                // An exception thrown inside the reflected call arrives wrapped, so the inner one
                // is reported when present.
                wrong.Add(t.Name + ": " + (e.InnerException ?? e).GetType().Name);
            }
        }
        Assert.Empty(wrong);
    }
}
