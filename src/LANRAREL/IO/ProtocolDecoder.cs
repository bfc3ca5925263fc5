using System;

namespace LANRAREL.IO
{
    /// <summary>
    /// Cuts received bytes into protocols. Bytes arrive through Feed in pieces of any size; Next
    /// returns each protocol once its whole frame is there. After a ProtocolException the stream is
    /// out of step and the decoder should be dropped.
    /// </summary>
    public class ProtocolDecoder
    {
        private byte[] buffer = new byte[1024];
        private int start;
        private int end;
        // The protocol whose header has been read and whose payload is still awaited.
        private Protocol pending;
        private int pendingSize;

        public void Feed(byte[] buffer, int offset, int count)
        {
            if (this.buffer.Length - end < count)
            {
                int size = end - start;
                byte[] target = this.buffer;
                if (target.Length - size < count)
                {
                    target = new byte[Math.Max(target.Length * 2, size + count)];
                }
                Buffer.BlockCopy(this.buffer, start, target, 0, size);
                this.buffer = target;
                start = 0;
                end = size;
            }
            Buffer.BlockCopy(buffer, offset, this.buffer, end, count);
            end += count;
        }

        /// <summary>
        /// The next whole protocol, or null if more bytes are needed.
        /// </summary>
        public Protocol Next()
        {
            if (pending == null && !ReadHeader())
            {
                return null;
            }
            if (end - start < pendingSize)
            {
                return null;
            }
            byte[] payload = new byte[pendingSize];
            Buffer.BlockCopy(buffer, start, payload, 0, pendingSize);
            LANRAREL.Common.OctetsStream os = new LANRAREL.Common.OctetsStream(payload);
            Protocol p = pending;
            try
            {
                p.unmarshal(os);
            }
            catch (LANRAREL.Common.MarshalException e)
            {
                throw new ProtocolException(p.GetType().Name + " payload does not unmarshal: " + e.Message, e);
            }
            if (os.Remaining != 0)
            {
                throw new ProtocolException(p.GetType().Name + " payload leaves " + os.Remaining + " of its " + pendingSize + " bytes unread.");
            }
            start += pendingSize;
            pending = null;
            pendingSize = 0;
            return p;
        }

        // Reads the type and size of the next frame, checking both before any payload is awaited.
        private bool ReadHeader()
        {
            int pos = start;
            uint type;
            uint size;
            if (!ReadCompact(ref pos, out type) || !ReadCompact(ref pos, out size))
            {
                return false;
            }
            Protocol p = type <= int.MaxValue ? Protocol.Create((int)type) : null;
            if (p == null)
            {
                throw new ProtocolException("Unknown protocol type " + type + ".");
            }
            if (size > (uint)p.MaxSize)
            {
                throw new ProtocolException(p.GetType().Name + " declares " + size + " bytes, over its limit of " + p.MaxSize + ".");
            }
            pending = p;
            pendingSize = (int)size;
            start = pos;
            return true;
        }

        // The compact uint32 layout of OctetsStream, read from the buffer only once it is complete.
        private bool ReadCompact(ref int pos, out uint value)
        {
            value = 0;
            if (pos >= end)
            {
                return false;
            }
            byte first = buffer[pos];
            int length;
            uint mask;
            if (first < 0x80)
            {
                length = 1;
                mask = 0x7F;
            }
            else if (first < 0xC0)
            {
                length = 2;
                mask = 0x3FFF;
            }
            else if (first < 0xE0)
            {
                length = 4;
                mask = 0x1FFFFFFF;
            }
            else if (first == 0xE0)
            {
                length = 5;
                mask = 0xFFFFFFFF;
            }
            else
            {
                throw new ProtocolException("Bad compact uint32 prefix 0x" + first.ToString("X2") + ".");
            }
            if (end - pos < length)
            {
                return false;
            }
            for (int i = length == 5 ? 1 : 0; i < length; i++)
            {
                value = (value << 8) | buffer[pos + i];
            }
            value &= mask;
            pos += length;
            return true;
        }
    }
}
