// Stand-in for MsgPack's BoxingPacker: packs boxed values (dictionaries, lists, strings, numbers, bools, null)
// as MessagePack; the writing is handed on to the MessagePack package's MessagePackWriter.
using System;
using System.Buffers;
using System.Collections;
using MessagePack;

namespace MsgPack
{
    public class BoxingPacker
    {
        public byte[] Pack(object o)
        {
            var buffer = new ArrayBufferWriter<byte>();
            var writer = new MessagePackWriter(buffer);
            Write(ref writer, o);
            writer.Flush();
            return buffer.WrittenSpan.ToArray();
        }

        static void Write(ref MessagePackWriter writer, object o)
        {
            if (o == null) writer.WriteNil();
            else if (o is string) writer.Write((string)o);
            else if (o is bool) writer.Write((bool)o);
            else if (o is float) writer.Write((float)o);
            else if (o is double) writer.Write((double)o);
            else if (o is ulong) writer.Write((ulong)o);
            else if (o is byte[]) writer.Write((byte[])o);
            else if (o.GetType().IsPrimitive || o is Enum) writer.Write(Convert.ToInt64(o));
            else if (o is IDictionary)
            {
                var dict = (IDictionary)o;
                writer.WriteMapHeader(dict.Count);
                foreach (DictionaryEntry e in dict)
                {
                    Write(ref writer, e.Key);
                    Write(ref writer, e.Value);
                }
            }
            else if (o is ICollection)
            {
                var list = (ICollection)o;
                writer.WriteArrayHeader(list.Count);
                foreach (var item in list) Write(ref writer, item);
            }
            else writer.Write(o.ToString());
        }
    }
}
