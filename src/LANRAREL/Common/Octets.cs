using System;

namespace LANRAREL.Common
{
    /// <summary>
    /// An immutable byte string; the bytes are copied in and copied out.
    /// </summary>
    public class Octets
    {
        private static readonly byte[] Empty = new byte[0];

        private readonly byte[] bytes;

        public Octets()
        {
            bytes = Empty;
        }

        public Octets(byte[] bytes)
        {
            this.bytes = bytes.Length == 0 ? Empty : (byte[])bytes.Clone();
        }

        public int Count
        {
            get { return bytes.Length; }
        }

        public byte[] GetBytes()
        {
            return (byte[])bytes.Clone();
        }

        public object Clone()
        {
            return new Octets(bytes);
        }
    }
}
