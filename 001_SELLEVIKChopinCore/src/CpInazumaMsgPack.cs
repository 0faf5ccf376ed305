/*
 * Converts object graphs to and from MessagePack bytes over streams, byte arrays or files, and
 * turns packed bytes into a readable text dump. Pack chooses a writer from the runtime value:
 * null, primitives, strings, byte arrays, lists and dictionaries each have their own. Any other
 * type is reflected into a sorted field list by Analyze and written as a map, an array or a bare
 * run of values, depending on the static PackMode. Unpack reads one format byte through
 * GetPackFormat and sends it to the matching reader, using the requested Type to build typed
 * lists, dictionaries or field-filled instances. All callers share static state: the pack mode and
 * dump options, the stack that PushSetting and PopSetting save them on, the cache of analyzed
 * types, and one 8-byte scratch buffer for integer decoding.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using prim_type = System.TypeCode;

namespace SELLEVIK.Chopin.Core
{
    public static class CpInazumaMsgPack
    {
        //------------------------------------------------------
        // LOCAL GLOBALS
        //------------------------------------------------------
        private static readonly Encoding kNotBomUtf8Encoding = new UTF8Encoding(false);
        /// <summary>
        /// Eight bytes is the width of an Int64, the widest integer GetInteger assembles; it also
        /// sizes cache_buffer_.
        /// </summary>
        private static readonly int kCacheBufferSize   = 8;
        /// <summary>
        /// Initial capacity only; the analyzed type table can hold more types than this.
        /// </summary>
        private static readonly int kAnalyzedTableSize = 64;
        /// <summary>
        /// Starting capacity for the Dump StringBuilder, which grows on its own when a dump is
        /// longer.
        /// </summary>
        private static readonly int kDumpStringBufferSize = 8192;
        /// <summary>
        /// Initial capacity for the settings stack; Stack grows past it if pushes nest deeper.
        /// </summary>
        private static readonly int kSettingStackSize = 8;

        /// <summary>
        /// Snapshot of the three mutable settings, so PopSetting can restore them together.
        /// </summary>
        private class InternalSettingData
        {
            public  CpCustomDataPackMode    PackMode    = CpCustomDataPackMode.Map;
            public  int                     DumpStringLength = 15;
            public  bool                    DumpStringEraseNewLine = true;
        }
        /// <summary>
        /// Read only by the pack path: Older forces 32-bit headers for lists, tables, strings and
        /// binaries, and PackUserData switches between map, array and headerless layouts on it.
        /// </summary>
        private static CpCustomDataPackMode     pack_mode_  = CpCustomDataPackMode.Map;
        private static Stack<InternalSettingData> setting_stack_ = null;
        /// <summary>
        /// Maps each Type to its field list. Analyze fills it, and the shown code never removes an
        /// entry, so each type is reflected at most once per process.
        /// </summary>
        private static CpAnalyzedTable          analyzed_table_ = null;
        /// <summary>
        /// Scratch space that GetInteger zeroes and refills on every call; its contents are only
        /// meaningful right after that call.
        /// </summary>
        private static byte[]                   cache_buffer_   = null;
        /// <summary>
        /// Maximum characters of each string shown by Dump. A negative value makes the Substring
        /// call in DumpGetData throw ArgumentOutOfRangeException.
        /// </summary>
        private static int                      dump_string_length_ = 15;
        private static bool                     dump_string_erase_newline_ = true;
        //------------------------------------------------------
        // Static Method
        //------------------------------------------------------
        static CpInazumaMsgPack()
        {
            cache_buffer_   = new byte[kCacheBufferSize];
            Array.Clear(cache_buffer_, 0, kCacheBufferSize);
            // Created in the static constructor, so the table, buffer and stack exist before any
            // public method runs.
            analyzed_table_ = new CpAnalyzedTable(kAnalyzedTableSize);
            setting_stack_  = new Stack<InternalSettingData>(kSettingStackSize);
        }

        /// <summary>
        /// Only Pack reads this setting. Unpack works out the layout of user data from the format
        /// byte it reads instead.
        /// </summary>
        public static CpCustomDataPackMode PackMode
        {
            get { return pack_mode_; }
            set { pack_mode_ = value; }
        }

        public static int DumpStringLength
        {
            get { return dump_string_length_; }
            set { dump_string_length_ = value; }
        }

        public static bool DumpStringEraseNewLine
        {
            get { return dump_string_erase_newline_; }
            set { dump_string_erase_newline_ = value; }
        }

        /// <summary>
        /// Saves the current mode and dump options on the stack so the caller can change them and
        /// restore them later with PopSetting; calls are meant to be paired in LIFO order.
        /// </summary>
        public static void PushSetting()
        {
            InternalSettingData setting = new InternalSettingData ();
            setting.PackMode = pack_mode_;
            setting.DumpStringLength = dump_string_length_;
            setting.DumpStringEraseNewLine = dump_string_erase_newline_;
            setting_stack_.Push (setting);
        }

        public static void PopSetting()
        {
            // With nothing pushed, this returns and the current settings stay as they are; no
            // exception is thrown.
            if (setting_stack_.Count == 0) return;

            InternalSettingData setting = setting_stack_.Pop ();
            pack_mode_                  = setting.PackMode;
            dump_string_length_         = setting.DumpStringLength;
            dump_string_erase_newline_  = setting.DumpStringEraseNewLine;
        }
        //------------------------------------------------------
        // Method
        //------------------------------------------------------
        private static byte[] ToBigEndian( byte[] data )
        {
            // Reverses the array in place on little-endian hosts and returns that same array, so
            // the caller's bytes are changed. The same swap turns host-order bytes into wire order
            // and wire bytes back into host order.
            if ( BitConverter.IsLittleEndian )
                Array.Reverse( data );
            return data;
        }

        /// <summary>
        /// Reads a big-endian integer of up to eight bytes and returns it zero-extended to Int64.
        /// Example on a little-endian host: bytes 0x01 0x02 are reversed to 0x02 0x01 and placed at
        /// the start of the zeroed buffer, so ToInt64 gives 0x0102 = 258.
        /// </summary>
        private static Int64 GetInteger( Stream stream, int length )
        {
            // Caps the read at the scratch buffer size; any longer request reads only eight bytes.
            length = ( length <= kCacheBufferSize ) ? length : kCacheBufferSize;
            byte[] read_buffer = new byte[length];
            stream.Read( read_buffer, 0, length );
            // Clearing is required because a shorter read leaves the upper bytes alone. Without
            // it, a 2-byte read after an 8-byte read would pick up stale high bytes.
            Array.Clear( cache_buffer_, 0, cache_buffer_.Length );
            ToBigEndian( read_buffer ).CopyTo( cache_buffer_, 0 );
            // No sign extension happens here. Int16 bytes 0xFF 0xFE give 65534, and
            // UnpackPrimitive's (short) cast turns that back into -2.
            return BitConverter.ToInt64( cache_buffer_, 0 );
        }

        /// <summary>
        /// Reads four big-endian bytes and turns them into host order before BitConverter reads the
        /// IEEE single.
        /// </summary>
        private static float GetNumber32( Stream stream )
        {
            byte[] read_buffer = new byte[4];
            stream.Read( read_buffer, 0, 4 );
            return BitConverter.ToSingle( ToBigEndian( read_buffer ), 0 );
        }

        private static double GetNumber64( Stream stream )
        {
            byte[] read_buffer = new byte[8];
            stream.Read( read_buffer, 0, 8 );
            return BitConverter.ToDouble( ToBigEndian( read_buffer ), 0 );
        }

        /// <summary>
        /// Gives how many bytes follow the format byte: the length header for bin, ext, str, array
        /// and map formats, or the value width for numbers. Fixed and one-byte formats get 0, which
        /// lets UnpackUserData's forward Seek skip nothing for FixArray.
        /// </summary>
        private static int GetNeedNextSize( PackFormat format, sbyte param )
        {
            switch( format )
            {
                case PackFormat.Bin8:      return sizeof(byte);
                case PackFormat.Bin16:     return sizeof(ushort);
                case PackFormat.Bin32:     return sizeof(uint);
                case PackFormat.Ext8:      return sizeof(byte);
                case PackFormat.Ext16:     return sizeof(ushort);
                case PackFormat.Ext32:     return sizeof(uint);
                case PackFormat.Float32:   return sizeof(float);
                case PackFormat.Float64:   return sizeof(double);
                case PackFormat.Uint8:     return sizeof(byte);
                case PackFormat.Uint16:    return sizeof(ushort);
                case PackFormat.Uint32:    return sizeof(uint);
                case PackFormat.Uint64:    return sizeof(ulong);
                case PackFormat.Int8:      return sizeof(sbyte);
                case PackFormat.Int16:     return sizeof(short);
                case PackFormat.Int32:     return sizeof(int);
                case PackFormat.Int64:     return sizeof(long);
                case PackFormat.Str8:      return sizeof(byte);
                case PackFormat.Str16:     return sizeof(ushort);
                case PackFormat.Str32:     return sizeof(uint);
                case PackFormat.Array16:   return sizeof(ushort);
                case PackFormat.Array32:   return sizeof(uint);
                case PackFormat.Map16:     return sizeof(ushort);
                case PackFormat.Map32:     return sizeof(uint);
            }

            return 0;
        }

        /// <summary>
        /// Gets the element, pair or byte count of a container or payload, reading a header only
        /// when the format carries one.
        /// </summary>
        private static int ReadLength( Stream stream, PackFormat format, sbyte param )
        {
            // The fix formats already carry their count in the low bits of the format byte, which
            // GetPackFormat put in param, so no bytes are read.
            if( format == PackFormat.FixStr )   return param;
            if( format == PackFormat.FixMap )   return param;
            if( format == PackFormat.FixArray ) return param;

            // Any other format has no length, so this returns 0 without touching the stream.
            if( !IsArrayFormat(format)
             && !IsMapFormat(format)
             && !IsStringFormat(format)
             && !IsBinaryFormat(format) )
                return 0;

            int next_size = GetNeedNextSize( format, param );
            long length    = GetInteger( stream, next_size );
            // Every element, pair or payload byte needs at least one byte of data, so a count
            // larger than what remains cannot be valid. Example: a Str8 header of 5 with only 3
            // bytes left throws IOException here, before a buffer is allocated.
            long remaining = stream.Length - stream.Position;
            if( length < 0 || length > remaining )
                throw new IOException( "Invalid length in packed data." );
            return (int)length;
        }

        /// <summary>
        /// A FixMap holds at most 15 pairs in its low four bits, and Map16 up to 65535. Example: 16
        /// pairs gives Map16, whose header is 3 bytes instead of 1.
        /// </summary>
        private static PackFormat GetJustSizeMapFormat( int length )
        {
            if( length <= 15 )      return PackFormat.FixMap;
            if( length <= 65535 )   return PackFormat.Map16;
            return PackFormat.Map32;
        }

        /// <summary>
        /// Same limits as maps: four bits for FixArray, sixteen bits for Array16, and Array32 above
        /// that.
        /// </summary>
        private static PackFormat GetJustSizeArrayFormat( int length )
        {
            if( length <= 15 )      return PackFormat.FixArray;
            if( length <= 65535 )   return PackFormat.Array16;
            return PackFormat.Array32;
        }

        /// <summary>
        /// The length here is in UTF-8 bytes, not characters. FixStr holds up to 31 in five bits;
        /// example: a 200-byte string gets Str8 with a one-byte length.
        /// </summary>
        private static PackFormat GetJustSizeStringFormat( int length )
        {
            if( length <= 31 )      return PackFormat.FixStr;
            if( length <= 255 )     return PackFormat.Str8;
            if( length <= 65535 )   return PackFormat.Str16;
            return PackFormat.Str32;
        }

        /// <summary>
        /// Binary has no fixed form, so even an empty array uses Bin8 with a zero length.
        /// </summary>
        private static PackFormat GetJustSizeBinaryFormat( int length )
        {
            if( length <= 255 )     return PackFormat.Bin8;
            if( length <= 65535 )   return PackFormat.Bin16;
            return PackFormat.Bin32;
        }

        /// <summary>
        /// Consumes exactly one byte and classifies it. Fix formats come back as their family and
        /// param holds the value or count taken from the low bits; other formats come back as the
        /// byte itself.
        /// </summary>
        private static PackFormat GetPackFormat( Stream stream, out sbyte param )
        {
            param = 0;

            // At end of stream ReadByte returns -1, which casts to 0xFF and is reported below as
            // NegativeFixInt with param -1.
            byte format = (byte)stream.ReadByte();

            // 0xE0
            if( (byte)(format >> 5) ==  0x6 )
                return (PackFormat)format;

            // 0x7F
            if( (byte)(format >> 7) == 0x0 )
            {
                param = (sbyte)format;
                return PackFormat.PositiveFixInt;
            }

            // Bytes 0xE0 to 0xFF: casting to sbyte gives -32 to -1. Example: 0xE0 becomes -32, and
            // 0xFB becomes -5.
            if( (byte)(format >> 5) == 0x7 )
            {
                param = (sbyte)format;
                return PackFormat.NegativeFixInt;
            }

            // 0x0F
            if( (byte)(format >> 4) == 0x8 )
            {
                param = (sbyte)((byte)format & 0x0F);
                return PackFormat.FixMap;
            }

            // Bytes 0x90 to 0x9F: the low nibble is the element count.
            if( (byte)(format >> 4) == 0x9 )
            {
                param = (sbyte)((byte)format & 0x0F);
                return PackFormat.FixArray;
            }

            // 0x01F
            if( (byte)(format >> 5) == 0x5 )
            {
                param = (sbyte)((byte)format & 0x1F);
                return PackFormat.FixStr;
            }

            return PackFormat.NeverUsed;
        }

        /// <summary>
        /// Writes a format byte followed by a big-endian payload. For header formats, data is the
        /// length or count rather than the content, which the callers write next. A format with no
        /// case here writes nothing.
        /// </summary>
        private static void WritePackData( object data, PackFormat format, Stream stream )
        {
            switch( format )
            {
                case PackFormat.Nil:
                case PackFormat.False:
                case PackFormat.True:
                    // For these formats the format byte is the whole value, so data is ignored.
                    stream.WriteByte( (byte)format );
                    break;

                case PackFormat.PositiveFixInt:
                {
                    // The single byte is the value itself. PackPrimitive sends only unsigned
                    // values up to 0x7F here, so the mask leaves the value unchanged.
                    ulong work = Convert.ToUInt64( data );
                    stream.WriteByte( Convert.ToByte( work & 0xFF ) );
                    break;
                }

                case PackFormat.NegativeFixInt:
                {
                    // Masking keeps the two's-complement low byte: -5 becomes 0xFB. For -32 to -1
                    // this always lands in the 0xE0 to 0xFF range that GetPackFormat reads back as
                    // NegativeFixInt.
                    long work = Convert.ToInt64( data );
                    stream.WriteByte( Convert.ToByte( work & 0xFF ) );
                    break;
                }

                case PackFormat.Float32:
                    stream.WriteByte( (byte)format );
                    // BitConverter gives host byte order; ToBigEndian turns it into the wire's
                    // big-endian order before writing.
                    stream.Write( ToBigEndian( BitConverter.GetBytes( Convert.ToSingle(data) ) ), 0, sizeof(float) );
                    break;

                case PackFormat.Float64:
                    stream.WriteByte( (byte)format );
                    stream.Write( ToBigEndian( BitConverter.GetBytes( Convert.ToDouble(data) ) ), 0, sizeof(double) );
                    break;

                case PackFormat.Uint8:
                case PackFormat.Bin8:
                case PackFormat.Ext8:
                case PackFormat.FixExt1:
                case PackFormat.FixExt2:
                case PackFormat.FixExt4:
                case PackFormat.FixExt8:
                case PackFormat.FixExt16:
                case PackFormat.Str8:
                    // One-byte payload after the format byte. Convert.ToByte throws
                    // OverflowException above 255, and the Str8 and Bin8 callers stay within that
                    // limit through the GetJustSize checks.
                    stream.WriteByte( (byte)format );
                    stream.WriteByte( Convert.ToByte( data ) );
                    break;

                case PackFormat.Uint16:
                case PackFormat.Bin16:
                case PackFormat.Ext16:
                case PackFormat.Str16:
                case PackFormat.Array16:
                case PackFormat.Map16:
                    stream.WriteByte( (byte)format );
                    // Convert.ToUInt16 accepts 0 to 65535, the range the 16-bit header formats are
                    // chosen for.
                    stream.Write( ToBigEndian( BitConverter.GetBytes( Convert.ToUInt16(data) ) ), 0, sizeof(ushort) );
                    break;

                case PackFormat.Uint32:
                case PackFormat.Bin32:
                case PackFormat.Ext32:
                case PackFormat.Str32:
                case PackFormat.Array32:
                case PackFormat.Map32:
                    stream.WriteByte( (byte)format );
                    stream.Write( ToBigEndian( BitConverter.GetBytes( Convert.ToUInt32(data) ) ), 0, sizeof(uint) );
                    break;

                case PackFormat.Uint64:
                    stream.WriteByte( (byte)format );
                    stream.Write( ToBigEndian( BitConverter.GetBytes( Convert.ToUInt64(data) ) ), 0, sizeof(ulong) );
                    break;

                case PackFormat.Int8:
                    stream.WriteByte( (byte)format );
                    // An unchecked cast keeps the two's-complement bits: -100 is written as 0x9C.
                    stream.WriteByte( unchecked( (byte)Convert.ToSByte(data) ) );
                    break;

                case PackFormat.Int16:
                    stream.WriteByte( (byte)format );
                    stream.Write( ToBigEndian( BitConverter.GetBytes( Convert.ToInt16(data) ) ), 0, sizeof(short) );
                    break;

                case PackFormat.Int32:
                    stream.WriteByte( (byte)format );
                    stream.Write( ToBigEndian( BitConverter.GetBytes( Convert.ToInt32(data) ) ), 0, sizeof(int) );
                    break;

                case PackFormat.Int64:
                    stream.WriteByte( (byte)format );
                    stream.Write( ToBigEndian( BitConverter.GetBytes( Convert.ToInt64(data) ) ), 0, sizeof(long) );
                    break;

                case PackFormat.FixMap:
                case PackFormat.FixArray:
                {
                    byte work = Convert.ToByte( data );
                    // The count is OR-ed into the low four bits of the format byte, so a 3-element
                    // FixArray takes one byte in total.
                    stream.WriteByte( (byte)((byte)format | ( work & 0xF )) );
                    break;
                }

                case PackFormat.FixStr:
                {
                    byte work = Convert.ToByte( data );
                    // Five low bits hold a FixStr length of up to 31 bytes.
                    stream.WriteByte( (byte)((byte)format | ( work & 0x1F )) );
                    break;
                }
            }
        }

        /// <summary>
        /// Char and Boolean are not counted as integers, so they never take the fixint paths in
        /// PackPrimitive.
        /// </summary>
        private static bool IsInteger( prim_type type_code )
        {
            switch( type_code )
            {
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Byte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                    return true;
            }

            return false;
        }

        private static bool IsSignedInteger( prim_type type_code )
        {
            switch( type_code )
            {
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True and False count as primitives and Nil does not; Unpack handles Nil before this
        /// check.
        /// </summary>
        private static bool IsPrimitiveFormat( PackFormat format )
        {
            switch( format )
            {
                case PackFormat.True:
                case PackFormat.False:
                case PackFormat.PositiveFixInt:
                case PackFormat.NegativeFixInt:
                case PackFormat.Uint8:
                case PackFormat.Uint16:
                case PackFormat.Uint32:
                case PackFormat.Uint64:
                case PackFormat.Int8:
                case PackFormat.Int16:
                case PackFormat.Int32:
                case PackFormat.Int64:
                case PackFormat.Float32:
                case PackFormat.Float64:
                    return true;
            }
            return false;
        }

        private static bool IsArrayFormat( PackFormat format )
        {
            switch( format )
            {
                case PackFormat.FixArray:
                case PackFormat.Array16:
                case PackFormat.Array32:
                    return true;
            }
            return false;
        }

        private static bool IsMapFormat( PackFormat format )
        {
            switch( format )
            {
                case PackFormat.FixMap:
                case PackFormat.Map16:
                case PackFormat.Map32:
                    return true;
            }
            return false;
        }

        private static bool IsStringFormat( PackFormat format )
        {
            switch( format )
            {
                case PackFormat.FixStr:
                case PackFormat.Str8:
                case PackFormat.Str16:
                case PackFormat.Str32:
                    return true;
            }
            return false;
        }

        private static bool IsBinaryFormat( PackFormat format )
        {
            switch( format )
            {
                case PackFormat.Bin8:
                case PackFormat.Bin16:
                case PackFormat.Bin32:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the container UnpackList fills by index and reports the element type to request.
        /// Arrays use their own element type. Generic lists use their first type argument, and
        /// anything else falls back to object.
        /// </summary>
        private static IList CreateArrayInstance( Type order_type, int capacity, out Type element_type )
        {
            element_type = order_type.GetElementType();

            if( element_type == null )
            {
                // For List<int> this gives int. A non-generic type such as object or ArrayList
                // leaves element_type null here and falls back to object.
                if( order_type.IsGenericType )      element_type = order_type.GetGenericArguments()[0];
                if( element_type == null )          element_type = typeof(object);

                Type list_type  = typeof(List<>).MakeGenericType( element_type );
                // Building the List from a pre-sized array makes its Count equal capacity, filled
                // with defaults, so the container[i] assignments in UnpackList do not go out of
                // range.
                return Activator.CreateInstance( list_type, Array.CreateInstance( element_type, capacity ) ) as IList;
            }
            else
                return Activator.CreateInstance( order_type, capacity ) as IList;
        }

        /// <summary>
        /// Unpack returns the narrowest wire type, for example byte for a positive fixint. This
        /// converts it to the type a field or dictionary slot expects: an int field receiving byte
        /// 5 gets int 5. Non-primitive type codes return data unchanged.
        /// </summary>
        private static object CastPrimitive( object data, prim_type type_code )
        {
            switch( type_code )
            {
                case TypeCode.Boolean:  return Convert.ToBoolean( data );
                case TypeCode.Char:     return Convert.ToChar   ( data );
                case TypeCode.SByte:    return Convert.ToSByte  ( data );
                case TypeCode.Byte:     return Convert.ToByte   ( data );
                case TypeCode.Int16:    return Convert.ToInt16  ( data );
                case TypeCode.UInt16:   return Convert.ToUInt16 ( data );
                case TypeCode.Int32:    return Convert.ToInt32  ( data );
                case TypeCode.UInt32:   return Convert.ToUInt32 ( data );
                case TypeCode.Int64:    return Convert.ToInt64  ( data );
                case TypeCode.UInt64:   return Convert.ToUInt64 ( data );
                case TypeCode.Single:   return Convert.ToSingle ( data );
                case TypeCode.Double:   return Convert.ToDouble ( data );
            }
            return data;
        }
        //------------------------------------------------------
        // pack
        //------------------------------------------------------
        public static void Pack( object data, string file_path )
        {
            // FileMode.Create replaces any existing file at the path.
            FileStream out_stream = new FileStream( file_path, FileMode.Create );
            Pack( data, out_stream );
            out_stream.Close();
        }

        /// <summary>
        /// Writes one value recursively. The order of the type tests matters: strings and byte
        /// arrays have to be caught before the IList and IDictionary branches.
        /// </summary>
        public static void Pack( object data, Stream stream )
        {
            // 引数チェック
            if( stream == null || !stream.CanWrite )
                throw new IOException( "Can't write stream." );

            // null
            if( data == null )
            {
                WritePackData( null, PackFormat.Nil, stream );
                return;
            }

            // プリミティブ
            if( data.GetType().IsPrimitive )
            {
                PackPrimitive( data, stream );
                return;
            }

            // 文字列
            if( data is string )
            {
                PackString( (string)data, stream );
                return;
            }

            // バイナリ
            if( data is byte[] )
            {
                PackBinary( (byte[])data, stream );
                return;
            }

            // 配列
            if( data is IList )
            {
                // A byte[] never reaches this point, because arrays implement IList and the binary
                // test comes first. Without that order, a byte array would be written as an array
                // of small integers.
                PackList( (IList)data, stream );
                return;
            }

            // テーブル
            if( data is IDictionary )
            {
                PackTable( (IDictionary)data, stream );
                return;
            }

            // その他
            var info = new CpSerializeInfo();
            // Analyze turns down a bare object instance, for example, and then nothing at all is
            // written for the value.
            if( Analyze( data.GetType(), ref info ) )
            {
                PackUserData( data, ref info, stream );
                return;
            }

        }

        /// <summary>
        /// Picks the most compact encoding the type allows. Negative signed values from -32 to -1
        /// and unsigned values up to 127 take one byte; everything else keeps the full width of its
        /// CLR type.
        /// </summary>
        private static void PackPrimitive( object data, Stream stream )
        {
            prim_type type_code = Type.GetTypeCode( data.GetType() );


            // NegativeFixInt
            if( IsSignedInteger( type_code ) && Convert.ToInt64( data ) < 0 && Convert.ToInt64( data ) >= -32 )
            {
                WritePackData( data, PackFormat.NegativeFixInt, stream );
                return;
            }
            // PositiveFixIntf
            if( IsInteger( type_code ) && !IsSignedInteger( type_code ) && Convert.ToUInt64( data ) <= 0x7F )
            {
                WritePackData( data, PackFormat.PositiveFixInt, stream );
                return;
            }

            switch( type_code )
            {
                case TypeCode.Boolean:  
                    WritePackData( null, ( !(bool)data ) ? PackFormat.False : PackFormat.True, stream );
                    break;

                case TypeCode.Single:   WritePackData( data, PackFormat.Float32, stream );              break;
                case TypeCode.Double:   WritePackData( data, PackFormat.Float64, stream );              break;
                // A char is written as its 16-bit code unit, so it unpacks as a ushort rather than
                // a char.
                case TypeCode.Char:     WritePackData( data, PackFormat.Uint16, stream );               break;
                case TypeCode.SByte:    WritePackData( data, PackFormat.Int8  , stream );               break;
                case TypeCode.Int16:    WritePackData( data, PackFormat.Int16 , stream );               break;
                case TypeCode.Int32:    WritePackData( data, PackFormat.Int32 , stream );               break;
                case TypeCode.Int64:    WritePackData( data, PackFormat.Int64 , stream );               break;
                case TypeCode.Byte:     WritePackData( data, PackFormat.Uint8 , stream );               break;
                case TypeCode.UInt16:   WritePackData( data, PackFormat.Uint16, stream );               break;
                case TypeCode.UInt32:   WritePackData( data, PackFormat.Uint32, stream );               break;
                case TypeCode.UInt64:   WritePackData( data, PackFormat.Uint64, stream );               break;
            }
        }

        /// <summary>
        /// Writes the count header and then each element through Pack, so a list may mix element
        /// types. In Older mode the header is always Array32 with a 4-byte count, whatever the
        /// size.
        /// </summary>
        private static void PackList( IList list, Stream stream )
        {
            int count = list.Count;
            if( pack_mode_ == CpCustomDataPackMode.Older )
            {
                stream.WriteByte( (byte)PackFormat.Array32 );
                stream.Write( ToBigEndian( BitConverter.GetBytes( count ) ), 0, sizeof(int) );
            }
            else
                WritePackData( list.Count, GetJustSizeArrayFormat( count ), stream );
            for( int i = 0; i < count; ++i )
                Pack( list[i], stream );
        }

        /// <summary>
        /// Pairs are written in the dictionary's enumeration order, each key and value through
        /// Pack, so keys need not be strings.
        /// </summary>
        private static void PackTable( IDictionary table, Stream stream )
        {
            int count = table.Count;
            if( pack_mode_ == CpCustomDataPackMode.Older )
            {
                stream.WriteByte( (byte)PackFormat.Map32 );
                stream.Write( ToBigEndian( BitConverter.GetBytes( count ) ), 0, sizeof(int) );
            }
            else
                WritePackData( count, GetJustSizeMapFormat( count ), stream );
            foreach( DictionaryEntry pair in table )
            {
                Pack( pair.Key, stream );
                Pack( pair.Value, stream );
            }
        }

        private static void PackString( string str, Stream stream )
        {
            // The header length is the encoded byte count, not str.Length: "é" is one char but two
            // UTF-8 bytes.
            byte[] str_buffer = kNotBomUtf8Encoding.GetBytes( str );
            int length = str_buffer.Length;

            if( pack_mode_ == CpCustomDataPackMode.Older )
            {
                stream.WriteByte( (byte)PackFormat.Str32 );
                stream.Write( ToBigEndian( BitConverter.GetBytes( length ) ), 0, sizeof(int) );
            }
            else
                WritePackData( length, GetJustSizeStringFormat( length ), stream );
            stream.Write( str_buffer, 0, str_buffer.Length );
        }

        private static void PackBinary( byte[] bin, Stream stream )
        {
            int length = bin.Length;
            if( pack_mode_ == CpCustomDataPackMode.Older )
            {
                stream.WriteByte( (byte)PackFormat.Str32 );
                stream.Write( ToBigEndian( BitConverter.GetBytes( length ) ), 0, sizeof(int) );
            }
            else
            {
                WritePackData( length, GetJustSizeBinaryFormat( length ), stream );
            }
            stream.Write( bin, 0, bin.Length );
        }

        /// <summary>
        /// Writes a user object's fields in FieldList order. Array mode adds an array header, None
        /// writes the values with no header, and Map and Older write a map keyed by field name.
        /// Older takes the smallest map header here, not the fixed Map32 used by PackTable.
        /// </summary>
        private static void PackUserData( object data, ref CpSerializeInfo info, Stream stream )
        {
            if( pack_mode_ == CpCustomDataPackMode.Array )
                WritePackData( info.FieldList.Count, GetJustSizeArrayFormat( info.FieldList.Count ), stream );

            // In None mode nothing records the field count. UnpackUserData reads these values back
            // by stepping the format byte back and reading one value per analyzed field.
            if( pack_mode_ == CpCustomDataPackMode.None || pack_mode_ == CpCustomDataPackMode.Array )
            {
                for( int i=0; i < info.FieldList.Count; ++i )
                {
                    CpFieldInfo field = info.FieldList[i];
                    Pack( field.FieldInfo.GetValue( data ), stream );
                }
                return;
            }

            if( pack_mode_ == CpCustomDataPackMode.Map || pack_mode_ == CpCustomDataPackMode.Older )
            {
                WritePackData( info.FieldList.Count, GetJustSizeMapFormat( info.FieldList.Count ), stream );

                for( int i=0; i < info.FieldList.Count; ++i )
                {
                    CpFieldInfo field = info.FieldList[i];
                    // The key is the attribute name when one was given, which is the name
                    // UnpackUserData matches on.
                    PackString( field.Name, stream );
                    Pack( field.FieldInfo.GetValue( data ), stream );
                }
                return;
            }

        }

        //------------------------------------------------------
        // unpack
        //------------------------------------------------------
        public static T Unpack<T>( byte[] buffer )
        {
            // Convert.ChangeType changes the narrow wire type into T. Example: a packed 5 comes
            // back as byte, and Unpack<int> receives int 5. A value that already has type T and is
            // not IConvertible passes through only when its runtime type is exactly T.
            return (T)Convert.ChangeType( Unpack( buffer, typeof(T) ), typeof(T) );
        }

        public static object Unpack( byte[] buffer, Type type )
        {
            // A null buffer yields null without reading anything.
            if( buffer == null ) return null;
            MemoryStream stream = new MemoryStream( buffer );
            var order = Unpack( stream, type );
            stream.Close();
            return order;
        }

        public static T Unpack<T>( string file_path )
        {
            // A missing file returns default(T) rather than throwing.
            if( !File.Exists( file_path ) )
                return default( T );
            FileStream input_stream = new FileStream( file_path, FileMode.Open );
            T order = Unpack<T>( input_stream );
            input_stream.Close();
            return order;
        }

        public static T Unpack<T>( Stream stream )
        {
            Type type = typeof(T);
            return (T)Convert.ChangeType( Unpack( stream, type ), type );
        }

        /// <summary>
        /// Reads one value. Seeking is required because some paths step back over the format byte
        /// they just read. The requested type is checked with Analyze before any byte is read. For
        /// other types it only shapes containers; scalars come back in their wire type.
        /// </summary>
        public static object Unpack( Stream stream, Type type )
        {
            // 引数チェック
            if( stream == null || !stream.CanRead || !stream.CanSeek )
                throw new IOException( "Can't write stream." );

            // その他
            var info = default( CpSerializeInfo );
            if( Analyze( type, ref info ) )
                return UnpackUserData( stream, ref info );

            // PackFormat取得
            sbyte param;
            PackFormat format = GetPackFormat( stream, out param );
            if( format == PackFormat.NeverUsed )
            {
                // Stepping back leaves the unrecognised byte unread for the caller, and the result
                // is null.
                stream.Seek( -1, SeekOrigin.Current );
                return null;
            }
            // Nil consumes its single byte and returns null.
            if( format == PackFormat.Nil )
                return null;


            // プリミティブ
            if( IsPrimitiveFormat( format ) )
            {
                return UnpackPrimitive( stream, format, param );
            }

            // 配列
            if( IsArrayFormat( format ) )
            {
                // The requested type is passed on so the list can be built with the right element
                // type.
                return UnpackList( stream, format, param, type );
            }

            // テーブル
            if( IsMapFormat( format ) )
            {
                return UnpackTable( stream, format, param, type );
            }

            // 文字列
            if( IsStringFormat( format ) )
            {
                return UnpackString( stream, format, param );
            }

            // バイナリ
            if( IsBinaryFormat( format ) )
            {
                return UnpackBinary( stream, format, param );
            }

            // Formats without a reader here, such as the ext family, also put their byte back and
            // give null.
            stream.Seek( -1, SeekOrigin.Current );
            return null;
        }

        /// <summary>
        /// Returns the narrowest CLR type for each wire format: byte for positive fixints and
        /// Uint8, sbyte for negative fixints and Int8. Wider integers are cut down from
        /// GetInteger's Int64, which brings back the sign of Int16 and Int32 values.
        /// </summary>
        private static object UnpackPrimitive( Stream stream, PackFormat format, sbyte param )
        {
            switch( format )
            {
                case PackFormat.True:           return true;
                case PackFormat.False:          return false;
                case PackFormat.PositiveFixInt: return (byte)param;
                case PackFormat.NegativeFixInt: return (sbyte)param;
                case PackFormat.Uint8:          return (byte)stream.ReadByte();
                case PackFormat.Int8:           return (sbyte)stream.ReadByte();
                case PackFormat.Uint16:         return (ushort)GetInteger( stream, sizeof(ushort) );
                case PackFormat.Uint32:         return (uint)GetInteger( stream, sizeof(uint) );
                // GetInteger already holds the full 64-bit pattern, and casting it to ulong keeps
                // those bits, so values above Int64.MaxValue come back as written.
                case PackFormat.Uint64:         return (ulong)GetInteger( stream, sizeof(ulong) );
                case PackFormat.Int16:          return (short)GetInteger( stream, sizeof(short) );
                case PackFormat.Int32:          return (int)GetInteger( stream, sizeof(int) );
                case PackFormat.Int64:          return GetInteger( stream, sizeof(long) );
                case PackFormat.Float32:        return GetNumber32( stream );
                case PackFormat.Float64:        return GetNumber64( stream );
            }

            // Reached only when a format outside IsPrimitiveFormat is passed in.
            return null;
        }

        /// <summary>
        /// Creates a container sized to the header count and fills it slot by slot. Each element is
        /// read with the container's element type, so nested lists, tables and user types are built
        /// with their own types.
        /// </summary>
        private static object UnpackList( Stream stream, PackFormat format, sbyte param, Type order_type )
        {
            int read_size = ReadLength( stream, format, param );

            Type element_type = null;
            IList container = CreateArrayInstance( order_type, read_size, out element_type );
            for( int i = 0; i < read_size; ++i )
            {
                object element = Unpack( stream, element_type );
                try
                {
                    // ChangeType widens wire types, for example byte to int for an int[] slot.
                    // Only InvalidCastException is caught, so an out-of-range value such as 300
                    // for a byte element throws OverflowException out of this method.
                    container[i] = Convert.ChangeType( element, element_type );
                }
                catch( InvalidCastException )
                {
                    // For element types ChangeType cannot target, such as user classes, the value
                    // read is stored as it is.
                    container[i] = element;
                }
            }
            return container;
        }

        /// <summary>
        /// Builds a Dictionary from the generic arguments of the requested type, falling back to
        /// object keys and values for non-generic types. The result is always a
        /// Dictionary&lt;,&gt;, whatever concrete type was asked for.
        /// </summary>
        private static object UnpackTable( Stream stream, PackFormat format, sbyte param, Type order_type )
        {

            Type key_type   = typeof(object);
            Type value_type = typeof(object);

            if( order_type.IsGenericType )
            {
                Type[] gen_types = order_type.GetGenericArguments();
                if( gen_types.Length >= 1 ) key_type    = gen_types[0];
                if( gen_types.Length >= 2 ) value_type  = gen_types[1];
            }

            int read_size = ReadLength( stream, format, param );
            IDictionary table =
                Activator.CreateInstance(
                    typeof(Dictionary<,>).MakeGenericType( key_type, value_type ) ) as IDictionary;
            for( int i = 0; i < read_size; ++i )
            {
                object key      = Unpack( stream, key_type );
                object value    = Unpack( stream, value_type );
                // The non-generic Add throws ArgumentException when a key does not match the
                // dictionary's key type, so a byte key read for Dictionary<int, string> must first
                // be widened. A key that appears twice also makes Add throw.
                table.Add( CastPrimitive( key, Type.GetTypeCode( key_type ) ),
                           CastPrimitive( value, Type.GetTypeCode( value_type ) ) );
            }
            return table;
        }

        /// <summary>
        /// Reads the length header, then that many bytes, and decodes them as UTF-8. Each call
        /// writes progress lines to the Unity console, including calls made from Dump and
        /// UnpackUserData.
        /// </summary>
        private static string UnpackString( Stream stream, PackFormat format, sbyte param )
        {
            Debug.LogFormat( "UnpackString format = {0} param = {1}", format, param );
            int read_size = ReadLength( stream, format, param );
            Debug.LogFormat( "UnpackString read_size = {0}", read_size );
            byte[] str_buffer = new byte[read_size];
            Debug.Log( "UnpackString Create Str_buffer" );
            stream.Read( str_buffer, 0, read_size );
            Debug.Log ( "UnpackString stream.Read" );
            string unpacked = kNotBomUtf8Encoding.GetString( str_buffer );
            Debug.LogFormat( "UnpackString getString = {0}", unpacked );
            return unpacked;
        }

        /// <summary>
        /// Reads the payload into a new array of exactly the header length; a zero length gives an
        /// empty array.
        /// </summary>
        private static byte[] UnpackBinary( Stream stream, PackFormat format, sbyte param )
        {
            int read_size = ReadLength( stream, format, param );
            byte[] bin_buffer = new byte[read_size];
            stream.Read( bin_buffer, 0, read_size );
            return bin_buffer;
        }

        /// <summary>
        /// Fills a new instance of info.DataType from either layout. A map is matched to fields by
        /// name; anything else is read as one value per field in FieldList order.
        /// Activator.CreateInstance needs a parameterless constructor, and the instance is created
        /// before the format is examined.
        /// </summary>
        private static object UnpackUserData( Stream stream, ref CpSerializeInfo info )
        {
            sbyte param;
            PackFormat format       = GetPackFormat( stream, out param );
            object     field_object = Activator.CreateInstance( info.DataType );

            // MAP
            if( IsMapFormat( format ) )
            {
                int read_size = ReadLength( stream, format, param );

                for( int i=0; i<read_size; ++i )
                {
                    // Map keys are assumed to be strings: whatever format comes next is passed to
                    // UnpackString.
                    format = GetPackFormat( stream, out param );
                    string key = UnpackString( stream, format, param );

                    // フィールド検索
                    CpFieldInfo field = info.FieldList.Find(
                            delegate( CpFieldInfo x )
                            {
                                return ( x.Name == key );
                            }
                    );

                    // キーに対応したリストがなければ捨てる
                    if( field == null )
                    {
                        // The value of an unknown key is still read and thrown away, which keeps
                        // the stream lined up on the next key.
                        Unpack( stream, typeof(object) );
                        continue;
                    }

                    prim_type type_code = Type.GetTypeCode(field.FieldInfo.FieldType);
                    // Unpack may return a narrower type than the field, for example byte for an
                    // int field, and CastPrimitive widens it so SetValue accepts it.
                    object    field_value = CastPrimitive(
                                            Unpack( stream, field.FieldInfo.FieldType ), type_code );

                    field.FieldInfo.SetValue( field_object, field_value );
                }
                return field_object;

            }

            if( IsArrayFormat( format ) )
            {
                // For array layouts this skips the count header: 0 bytes for FixArray and 2 for
                // Array16. The count itself is never compared with the number of fields.
                stream.Seek( GetNeedNextSize( format, param ), SeekOrigin.Current );
            }
            else
            {
                // A Nil object becomes null, and the instance created above is dropped.
                if( format == PackFormat.Nil ) return null;
                // With no header, as in None mode, the byte just read is the first field's value,
                // so the stream steps back to read it again.
                stream.Seek( -1, SeekOrigin.Current );
            }

            for( int i = 0; i < info.FieldList.Count; ++i )
            {
                var field = info.FieldList[i].FieldInfo;
                var field_value = Unpack( stream, field.FieldType );
                // A null value leaves the field at the value the constructor gave it.
                if( field_value == null )   continue;
                field.SetValue( field_object, Convert.ChangeType( field_value, field.FieldType ) );
            }

            return field_object;
        }

        /// <summary>
        /// Public way to analyze T ahead of time; returns whether T will be packed as user data.
        /// </summary>
        public static bool Analyze<T>()
        {
            var info = default( CpSerializeInfo );
            return Analyze<T>( ref info );
        }

        private static bool Analyze<T>( ref CpSerializeInfo info )
        {
            return Analyze( typeof(T), ref info );
        }

        /// <summary>
        /// Builds and caches the ordered field list for a user type, and returns false for types
        /// Pack and Unpack handle directly. On a false return, info is left as the caller passed
        /// it.
        /// </summary>
        private static bool Analyze( Type type, ref CpSerializeInfo info )
        {
            if( analyzed_table_.TryGetValue( type, out info ) )
                return true;

            if( type.IsPrimitive                    ||
                typeof(IList).IsAssignableFrom(type)    ||
                typeof(IDictionary).IsAssignableFrom(type) ||
                type == typeof(object)                  ||
                typeof(string) == type )
                return false;

            // DeclaredOnly leaves out inherited fields, so base class state is not packed. Private
            // instance fields are included.
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            FieldInfo[] fields = type.GetFields( flags );
            List<CpFieldInfo> field_list = new List<CpFieldInfo>( fields.Length );

            bool serialize_field_attribute_exists = false;
            for( int i = 0; i < fields.Length; ++i )
            {
                FieldInfo finfo = fields[i];

                if( finfo.IsDefined( typeof(NonSerializedAttribute), false ) ) continue;
                CpFieldInfo field_info = new CpFieldInfo();
                field_info.Name     = finfo.Name;
                // Fields without the attribute sort to the end when any field in the type has one.
                field_info.Order    = int.MaxValue;
                field_info.FieldInfo= finfo;

                object[] attribute = finfo.GetCustomAttributes( typeof(CpSerializeFieldAttribute), false );
                if( attribute.Length > 0 && attribute[0] is CpSerializeFieldAttribute )
                {
                    serialize_field_attribute_exists = true;
                    CpSerializeFieldAttribute sfa = attribute[0] as CpSerializeFieldAttribute;
                    // An attribute without a name keeps the field's own name as the key.
                    field_info.Name = ( sfa.Name ?? finfo.Name );
                    field_info.Order= sfa.Order;
                }

                field_list.Add( field_info );
            }

            // Reflection does not fix the order of GetFields, so the list is sorted to make the
            // layout repeatable. List.Sort is not stable, so fields with equal Order values may
            // come out in either order.
            if( serialize_field_attribute_exists )
                field_list.Sort(
                        delegate( CpFieldInfo x, CpFieldInfo y )
                        {
                            return x.Order.CompareTo( y.Order );
                        }
                     );
            else
                field_list.Sort(
                        delegate( CpFieldInfo x, CpFieldInfo y )
                        {
                            // Ordinal comparison orders by code point, so "Zeta" sorts before
                            // "alpha".
                            return System.StringComparer.Ordinal.Compare( x.Name, y.Name );
                        }
                     );

            CpSerializeInfo seri_info = new CpSerializeInfo();
            seri_info.DataType  = type;
            seri_info.FieldList = field_list;

            // The entry is stored before recursing into field types, so a type that refers to
            // itself hits the cache on the way down and the recursion ends.
            analyzed_table_[type] = seri_info;

            var children = default( CpSerializeInfo );
            // Analyzes every field type ahead of time; the results are dropped and only the cache
            // entries matter.
            for( int i = 0; i < field_list.Count; ++i )
                Analyze( field_list[i].FieldInfo.FieldType, ref children );

            info = seri_info;

            return true;
        }

        public static string Dump( string file_path )
        {
            // A null, empty or missing path gives an empty string.
            if( string.IsNullOrEmpty( file_path ) || !File.Exists( file_path ) )
                return string.Empty;

            FileStream input_stream = new FileStream( file_path, FileMode.Open );
            string str_dump         = Dump( input_stream );
            input_stream.Close();
            return str_dump;
        }

        public static string Dump( byte[] buffer )
        {
            if( buffer == null ) return string.Empty;

            MemoryStream input_stream   = new MemoryStream( buffer );
            string       str_dump       = Dump( input_stream );
            input_stream.Close();
            return str_dump;
        }

        /// <summary>
        /// Lists every item from the current position to the end, one entry each, and then seeks
        /// back to where it started. Containers show only their count; their elements follow as
        /// separate flat entries. A stream that cannot read or seek gives an empty string.
        /// </summary>
        public static string Dump( Stream stream )
        {
            if( stream == null || !stream.CanRead || !stream.CanSeek )
                return string.Empty;


            StringBuilder builder = new StringBuilder( kDumpStringBufferSize );

            int index           = 0;
            builder.Append( "========== Message Pack Dump ==========\n" );

            long pos_store  = stream.Position;
            while( stream.Position < stream.Length )
            {
                long pos    = stream.Position;

                sbyte param;
                PackFormat  format  = GetPackFormat( stream, out param );
                // DumpGetData consumes the item's bytes, which moves the stream to the next item.
                string      content = DumpGetData( stream, format, param );

                ++index;

                builder.AppendFormat( "{0,-10}: {1}\n",         "Format",   format );
                builder.AppendFormat( "{0,-10}: {1}\n",         "Content",  content );
                builder.AppendFormat( "{0,-10}: {1:N0} byte\n", "Offset",   pos );
                // Bytes this item used, format byte included. Example: int 5 packed as Int32 shows
                // 5 bytes.
                builder.AppendFormat( "{0,-10}: {1:N0} byte\n", "Length",   stream.Position - pos );
                builder.Append( "---------------------------------------\n" );
            }
            builder.AppendFormat( "{0,-20}: {1:N0} byte\n", "Pack Size",    stream.Length );
            builder.AppendFormat( "{0,-20}: {1:N0}\n",      "Data count",   index );
            // When no item is read, index is 0 and the double division gives NaN or infinity
            // instead of throwing.
            builder.AppendFormat( "{0,-20}: {1:N3} byte\n", "Data Length Average", ( ( (double)stream.Length ) / index ) );
            builder.Append( "=======================================\n" );

            // Restoring the position lets the caller still unpack the same stream after dumping
            // it.
            stream.Seek( pos_store, SeekOrigin.Begin );

            return builder.ToString();
        }

        /// <summary>
        /// Turns one item into a short text and advances past its bytes. For arrays and maps only
        /// the header is consumed.
        /// </summary>
        private static string DumpGetData( Stream stream, PackFormat format, sbyte param )
        {
            if( format == PackFormat.NeverUsed ) return "NeverUsed";
            if( format == PackFormat.Nil )  return "null";


            if( IsPrimitiveFormat( format ) )
                return UnpackPrimitive( stream, format, param ).ToString();

            // 配列
            if( IsArrayFormat( format ) )
            {
                // Reading only the count leaves the elements in the stream, and the Dump loop then
                // prints them as entries of their own.
                int read_size = ReadLength( stream, format, param );
                return string.Format( "Element count {0}", read_size );
            }

            // テーブル
            if( IsMapFormat( format ) )
            {
                int read_size = ReadLength( stream, format, param );
                return string.Format( "Pair count {0}", read_size );
            }

            // 文字列
            if( IsStringFormat( format ) )
            {
                string content = UnpackString( stream, format, param );
                // Line breaks are removed before truncation, so the preview counts visible
                // characters: "a\nbcd" with a length of 3 shows "abc".
                if( dump_string_erase_newline_ ) content = content.Replace( "\r", string.Empty ).Replace( "\n", string.Empty );
                return string.Format( "\"{0}\"",
                        content.Substring( 0, Math.Min( content.Length, dump_string_length_ ) )
                      );
            }

            // バイナリ
            if( IsBinaryFormat( format ) )
                return string.Format( "Length {0:N0} byte", UnpackBinary( stream, format, param ).Length );

            // Formats with no case above, such as ext, get empty content, and their payload bytes
            // are read as the next items.
            return string.Empty;
        }

    }
}
