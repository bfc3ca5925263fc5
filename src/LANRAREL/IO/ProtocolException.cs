using System;

namespace LANRAREL.IO
{
    /// <summary>
    /// Thrown when a protocol cannot be framed or a received frame is not a valid protocol.
    /// </summary>
    public class ProtocolException : Exception
    {
        public ProtocolException(string message) : base(message)
        {
        }

        public ProtocolException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
