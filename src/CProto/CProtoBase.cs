/*
 * Encodes and decodes the protocol's message classes by reflection, with no code written per
 * message. Encode walks the public fields of an object and its bases in order, writing each
 * primitive, each array element and each nested structure in turn. Decode walks the same list and
 * fills the object from a window of a byte buffer. Both take the field list from a per-type cache
 * built under a lock. Both take an array's element count from its X_arraylen field, so that field
 * must come before the array. Decode checks each primitive against the end of its window and
 * throws ArgumentException when the message runs short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace CProto
{
    /// <summary>
    /// A message of the game protocol, or a structure inside one. Its public fields go on the wire in
    /// declaration order, little-endian; an array goes after the field that holds its count (X_arraylen),
    /// a string as a 16-bit byte count and its UTF-8 bytes, a nested structure field by field.
    /// </summary>
    public class CProtoBase
    {
        /// <summary>The message id (see MSG); not itself a field on the wire.</summary>
        public ushort Cmd { get; set; }

        /// <summary>
        /// Holds the ordered wire fields for each type. It is shared by all callers, filled on the
        /// first use of each type and never cleared.
        /// </summary>
        static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Fields(Type t)
        {
            lock (_fields)
            {
                FieldInfo[] f;
                if (!_fields.TryGetValue(t, out f))
                {
                    var list = new List<FieldInfo>();
                    for (Type b = t; b != null && b != typeof(CProtoBase); b = b.BaseType)
                    {
                        // GetFields returns fields in no set order, so each level is sorted by
                        // MetadataToken (declaration order) and placed in front of its subclass's
                        // fields. For example, CMD_EQUIP_OFFCS declares nothing and gets
                        // CMD_EQUIP_ONCS's m_dwRoleID, m_nBagPos and m_nWearPos, in that order.
                        list.InsertRange(0, b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).OrderBy(x => x.MetadataToken));
                    }
                    _fields[t] = f = list.ToArray();
                }
                return f;
            }
        }

        public byte[] Encode()
        {
            var buf = new List<byte>();
            Write(buf, this);
            return buf.ToArray();
        }

        /// <summary>Reads the fields from data[offset..offset+len); returns the number of bytes read.</summary>
        public int Decode(ref byte[] data, int offset, int len)
        {
            int pos = offset;
            // Reading stops at offset + len. For example, with offset 10 and len 5 on
            // CMD_BENEFIT_GIFT_CODECS, the count is read from bytes 10-11 and three code bytes
            // from 12-14, and Decode returns 5. A short message throws ArgumentException, and any
            // fields read before the throw keep their new values.
            Read(data, ref pos, offset + len, this);
            return pos - offset;
        }

        static void Write(List<byte> buf, object obj)
        {
            FieldInfo[] fields = Fields(obj.GetType());
            foreach (FieldInfo f in fields)
            {
                object v = f.GetValue(obj);
                if (f.FieldType.IsArray)
                {
                    // The count comes from X_arraylen, not from the array's length. With a count
                    // of 3 and a one-element array, the element and two defaults are written. With
                    // a count of 1 and a three-element array, only the first element goes out.
                    int count = ArrayLen(obj, f);
                    Type et = f.FieldType.GetElementType();
                    Array arr = v as Array;
                    for (int i = 0; i < count; i++)
                    {
                        object e = arr != null && i < arr.Length ? arr.GetValue(i) : null;
                        // Missing or null elements are replaced by Default, so a null nested
                        // structure still takes its full size.
                        WriteValue(buf, et, e ?? Default(et));
                    }
                }
                else
                {
                    WriteValue(buf, f.FieldType, v ?? Default(f.FieldType));
                }
            }
        }

        static int ArrayLen(object obj, FieldInfo f)
        {
            FieldInfo lenField = obj.GetType().GetField(f.Name + "_arraylen");
            if (lenField != null)
            {
                return Convert.ToInt32(lenField.GetValue(obj));
            }
            Array arr = f.GetValue(obj) as Array;
            return arr == null ? 0 : arr.Length;
        }

        static object Default(Type t)
        {
            if (t == typeof(string)) return string.Empty;
            // The true flag lets a non-public parameterless constructor run. Value types come back
            // zeroed, and message classes come back with their field initialisers applied.
            return Activator.CreateInstance(t, true);
        }

        static void WriteValue(List<byte> buf, Type t, object v)
        {
            if (t.IsEnum) { t = Enum.GetUnderlyingType(t); v = Convert.ChangeType(v, t); }
            if (t == typeof(byte)) buf.Add((byte)v);
            else if (t == typeof(sbyte)) buf.Add((byte)(sbyte)v);
            else if (t == typeof(bool)) buf.Add((bool)v ? (byte)1 : (byte)0);
            else if (t == typeof(short)) buf.AddRange(BitConverter.GetBytes((short)v));
            else if (t == typeof(ushort)) buf.AddRange(BitConverter.GetBytes((ushort)v));
            else if (t == typeof(int)) buf.AddRange(BitConverter.GetBytes((int)v));
            else if (t == typeof(uint)) buf.AddRange(BitConverter.GetBytes((uint)v));
            else if (t == typeof(long)) buf.AddRange(BitConverter.GetBytes((long)v));
            else if (t == typeof(ulong)) buf.AddRange(BitConverter.GetBytes((ulong)v));
            else if (t == typeof(float)) buf.AddRange(BitConverter.GetBytes((float)v));
            else if (t == typeof(double)) buf.AddRange(BitConverter.GetBytes((double)v));
            else if (t == typeof(string))
            {
                byte[] s = Encoding.UTF8.GetBytes((string)v);
                buf.AddRange(BitConverter.GetBytes((ushort)s.Length));
                buf.AddRange(s);
            }
            else Write(buf, v);
        }

        static void Read(byte[] data, ref int pos, int end, object obj)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                if (f.FieldType.IsArray)
                {
                    // X_arraylen precedes the array in field order, so this loop has already read
                    // it and it gives the count here. If it were declared after the array, Read
                    // would use its value from before decoding.
                    int count = ArrayLen(obj, f);
                    Type et = f.FieldType.GetElementType();
                    // A negative count makes Array.CreateInstance throw. A count of zero yields an
                    // empty array, not null.
                    Array arr = Array.CreateInstance(et, count);
                    for (int i = 0; i < count; i++)
                    {
                        arr.SetValue(ReadValue(data, ref pos, end, et), i);
                    }
                    f.SetValue(obj, arr);
                }
                else
                {
                    f.SetValue(obj, ReadValue(data, ref pos, end, f.FieldType));
                }
            }
        }

        static object ReadValue(byte[] data, ref int pos, int end, Type t)
        {
            Type raw = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
            object v;
            int size = raw == typeof(byte) || raw == typeof(sbyte) || raw == typeof(bool) ? 1
                : raw == typeof(short) || raw == typeof(ushort) ? 2
                : raw == typeof(int) || raw == typeof(uint) || raw == typeof(float) ? 4
                : raw == typeof(long) || raw == typeof(ulong) || raw == typeof(double) ? 8 : 0;
            // The check runs before the read, so a short buffer fails with ArgumentException
            // instead of an error from BitConverter. Strings and nested structures have size 0
            // here and check their own bounds below.
            if (size > 0 && pos + size > end)
            {
                throw new ArgumentException("message too short for " + t.Name);
            }
            if (raw == typeof(byte)) v = data[pos];
            else if (raw == typeof(sbyte)) v = (sbyte)data[pos];
            else if (raw == typeof(bool)) v = data[pos] != 0;
            else if (raw == typeof(short)) v = BitConverter.ToInt16(data, pos);
            else if (raw == typeof(ushort)) v = BitConverter.ToUInt16(data, pos);
            else if (raw == typeof(int)) v = BitConverter.ToInt32(data, pos);
            else if (raw == typeof(uint)) v = BitConverter.ToUInt32(data, pos);
            else if (raw == typeof(long)) v = BitConverter.ToInt64(data, pos);
            else if (raw == typeof(ulong)) v = BitConverter.ToUInt64(data, pos);
            else if (raw == typeof(float)) v = BitConverter.ToSingle(data, pos);
            else if (raw == typeof(double)) v = BitConverter.ToDouble(data, pos);
            else if (raw == typeof(string))
            {
                // The nested call reads the two count bytes and moves past them. The check below
                // then covers the text.
                int n = (ushort)ReadValue(data, ref pos, end, typeof(ushort));
                if (pos + n > end) throw new ArgumentException("message too short for a string");
                v = Encoding.UTF8.GetString(data, pos, n);
                pos += n;
                return v;
            }
            else
            {
                v = Activator.CreateInstance(t, true);
                Read(data, ref pos, end, v);
                return v;
            }
            pos += size;
            return t.IsEnum ? Enum.ToObject(t, v) : v;
        }
    }
}
