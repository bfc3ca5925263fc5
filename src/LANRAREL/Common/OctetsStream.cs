/*
 * Encodes and decodes protocol messages as bytes. Writers grow the buffer through Reserve and
 * append at count. Readers check with Need or ReadSize before taking bytes at position, and throw
 * MarshalException with position unchanged. An encoder and a decoder stay in step only if both
 * call the same methods in the same order.
 */
using System;
using System.Text;

namespace LANRAREL.Common
{
    /// <summary>
    /// A growable byte buffer with a read position: writers append at the end, readers consume from
    /// the position. ints and longs are big-endian; strings and Octets are a compact size followed
    /// by the bytes, strings in UTF-8.
    /// </summary>
    public class OctetsStream
    {
        /// <summary>
        /// Capacity may be larger than the data, and only the first count bytes matter; 0 &lt;=
        /// position &lt;= count &lt;= buffer.Length holds throughout.
        /// </summary>
        private byte[] buffer;
        private int count;
        private int position;

        public OctetsStream()
        {
            buffer = new byte[64];
        }

        public OctetsStream(byte[] data)
        {
            // The array is copied so that later changes to the caller's array do not reach the
            // stream. All of it is readable from position 0.
            buffer = (byte[])data.Clone();
            count = buffer.Length;
        }

        /// <summary>
        /// The number of bytes written and not yet read.
        /// </summary>
        public int Remaining
        {
            get { return count - position; }
        }

        /// <summary>
        /// A copy of every byte written, including the ones already read.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] result = new byte[count];
            Buffer.BlockCopy(buffer, 0, result, 0, count);
            return result;
        }

        public OctetsStream marshal(byte x)
        {
            Reserve(1);
            buffer[count++] = x;
            return this;
        }

        public OctetsStream marshal(int x)
        {
            Reserve(4);
            // Big-endian order: 0x01020304 is written as 01 02 03 04.
            buffer[count++] = (byte)(x >> 24);
            buffer[count++] = (byte)(x >> 16);
            buffer[count++] = (byte)(x >> 8);
            buffer[count++] = (byte)x;
            return this;
        }

        public OctetsStream marshal(long x)
        {
            // The high half goes first and the low half second, 8 bytes in all, which is what
            // unmarshal_long expects.
            marshal((int)(x >> 32));
            return marshal((int)x);
        }

        /// <summary>
        /// Writes the string as UTF-8 Octets; null is written as the empty string.
        /// </summary>
        public OctetsStream marshal(string x)
        {
            byte[] bytes = string.IsNullOrEmpty(x) ? new byte[0] : Encoding.UTF8.GetBytes(x);
            return WriteSized(bytes);
        }

        public OctetsStream marshal(Octets x)
        {
            return WriteSized(x.GetBytes());
        }

        public OctetsStream marshal(LANRAREL.Marshal.IMarshal x)
        {
            x.marshal(this);
            return this;
        }

        /// <summary>
        /// Writes one byte below 0x80, two bytes tagged 10 below 0x4000, four bytes tagged 110 below
        /// 0x20000000, else the byte 0xE0 and four bytes.
        /// </summary>
        public OctetsStream marshal_compact_uint32(uint x)
        {
            // Examples: 0x7F is written as 7F, 0x100 as 81 00, 0x4000 as C0 00 40 00, and
            // 0x20000000 as E0 20 00 00 00.
            if (x < 0x80)
            {
                return marshal((byte)x);
            }
            if (x < 0x4000)
            {
                marshal((byte)((x >> 8) | 0x80));
                return marshal((byte)x);
            }
            if (x < 0x20000000)
            {
                return marshal((int)(x | 0xC0000000));
            }
            marshal((byte)0xE0);
            return marshal((int)x);
        }

        public byte unmarshal_byte()
        {
            Need(1);
            return buffer[position++];
        }

        public int unmarshal_int()
        {
            Need(4);
            // Each byte is promoted to int before the shift, and the top byte's shift sets the
            // sign, so FF FF FF FF reads as -1.
            int x = (buffer[position] << 24) | (buffer[position + 1] << 16) | (buffer[position + 2] << 8) | buffer[position + 3];
            position += 4;
            return x;
        }

        public long unmarshal_long()
        {
            // All 8 bytes are checked first, so a short stream throws before the high half is
            // consumed.
            Need(8);
            long high = unmarshal_int();
            // The low half goes through uint so it is not sign-extended. For bytes 00 00 00 00 80
            // 00 00 00 the result is 2147483648; an int low half would give -2147483648 after the
            // OR.
            long low = (uint)unmarshal_int();
            return (high << 32) | low;
        }

        public uint unmarshal_compact_uint32()
        {
            Need(1);
            // The first byte is peeked, not consumed; each branch moves position itself once its
            // bytes are known to be there.
            byte first = buffer[position];
            if (first < 0x80)
            {
                position++;
                return first;
            }
            if (first < 0xC0)
            {
                Need(2);
                // The 10 tag is masked off, so 81 00 reads as 0x100.
                uint x = ((uint)(first & 0x3F) << 8) | buffer[position + 1];
                position += 2;
                return x;
            }
            if (first < 0xE0)
            {
                // The prefix byte is read as part of the int, then the 110 tag is masked off, so
                // C0 00 40 00 reads as 0x4000.
                return (uint)unmarshal_int() & 0x1FFFFFFF;
            }
            if (first == 0xE0)
            {
                // Five bytes, the 0xE0 prefix plus the int, are checked before the prefix is
                // skipped.
                Need(5);
                position++;
                return (uint)unmarshal_int();
            }
            throw new MarshalException("Bad compact uint32 prefix 0x" + first.ToString("X2") + ".");
        }

        public Octets unmarshal_Octets()
        {
            int size = ReadSize();
            byte[] bytes = new byte[size];
            Buffer.BlockCopy(buffer, position, bytes, 0, size);
            position += size;
            return new Octets(bytes);
        }

        public string unmarshal_String()
        {
            int size = ReadSize();
            // The bytes are decoded as UTF-8. A size of zero gives the empty string, which is also
            // what marshal writes for null.
            string x = Encoding.UTF8.GetString(buffer, position, size);
            position += size;
            return x;
        }

        /// <summary>
        /// Fills x in place from the stream.
        /// </summary>
        public OctetsStream unmarshal(LANRAREL.Marshal.IMarshal x)
        {
            x.unmarshal(this);
            return this;
        }

        private OctetsStream WriteSized(byte[] bytes)
        {
            marshal_compact_uint32((uint)bytes.Length);
            Reserve(bytes.Length);
            Buffer.BlockCopy(bytes, 0, buffer, count, bytes.Length);
            count += bytes.Length;
            return this;
        }

        private int ReadSize()
        {
            int start = position;
            uint size = unmarshal_compact_uint32();
            if (size > (uint)Remaining)
            {
                // The size prefix is put back, so a failed read leaves the stream where it was.
                position = start;
                throw new MarshalException("Size " + size + " is larger than the " + Remaining + " bytes left.");
            }
            return (int)size;
        }

        private void Need(int size)
        {
            if (Remaining < size)
            {
                throw new MarshalException("Read of " + size + " bytes past the end, " + Remaining + " left.");
            }
        }

        private void Reserve(int size)
        {
            if (buffer.Length - count >= size)
            {
                return;
            }
            // The buffer doubles, or grows to the exact need if that is larger. With 64 bytes and
            // count 60, Reserve(10) gives 128 and Reserve(100) gives 160.
            int capacity = Math.Max(buffer.Length * 2, count + size);
            Array.Resize(ref buffer, capacity);
        }
    }
}
