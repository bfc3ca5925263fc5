using System;

namespace Dravonix
{
    public static class Global
    {
        /// <summary>
        /// Throws when the condition fails, so a broken rule stops the step that relies on it.
        /// </summary>
        public static void Assert(bool condition, string message = null)
        {
            if (!condition)
            {
                throw new Exception("Assert failed" + (message == null ? "" : ": " + message));
            }
        }
    }
}
