using System;

namespace LANRAREL.Common
{
    /// <summary>
    /// Thrown when an OctetsStream is read past its end or holds a malformed value.
    /// </summary>
    public class MarshalException : Exception
    {
        public MarshalException(string message) : base(message)
        {
        }
    }
}
