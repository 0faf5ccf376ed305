// Stand-in for MiniMessagePack: MessagePack bytes to Dictionary<string, object>, List<object>, string, long,
// double, bool, byte[] and null. Reading is handed on to the MessagePack package's MessagePackReader.
using System;
using System.Buffers;
using System.Collections.Generic;
using MessagePack;

namespace MiniMessagePack
{
    public class MiniMessagePacker
    {
        public object Unpack(byte[] bytes)
        {
            var reader = new MessagePackReader(new ReadOnlyMemory<byte>(bytes));
            return Read(ref reader);
        }

        static object Read(ref MessagePackReader reader)
        {
            switch (reader.NextMessagePackType)
            {
                case MessagePackType.Nil: reader.ReadNil(); return null;
                case MessagePackType.Boolean: return reader.ReadBoolean();
                case MessagePackType.Integer: return reader.ReadInt64();
                case MessagePackType.Float: return reader.ReadDouble();
                case MessagePackType.String: return reader.ReadString();
                case MessagePackType.Binary: return reader.ReadBytes()?.ToArray();
                case MessagePackType.Array:
                {
                    int count = reader.ReadArrayHeader();
                    var list = new List<object>(count);
                    for (int i = 0; i < count; i++) list.Add(Read(ref reader));
                    return list;
                }
                case MessagePackType.Map:
                {
                    int count = reader.ReadMapHeader();
                    var dict = new Dictionary<string, object>(count);
                    for (int i = 0; i < count; i++)
                    {
                        var key = Read(ref reader);
                        dict[Convert.ToString(key)] = Read(ref reader);
                    }
                    return dict;
                }
                default: reader.Skip(); return null;
            }
        }
    }
}
