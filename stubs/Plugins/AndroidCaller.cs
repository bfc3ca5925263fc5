// Stand-in for the bridge to the Android native plug-in, which this desktop machine lacks.
using System;

namespace Dravonix.Unity
{
    /// <summary>
    /// Calls into the Android native plug-in. There is none on this machine: IsImplemented is
    /// false and callers check it, or the platform, first.
    /// </summary>
    public static class AndroidCaller
    {
        public static bool IsImplemented
        {
            get { return false; }
        }

        public static T Call<T>(string method, params object[] args)
        {
            throw new NotSupportedException("No Android plug-in for " + method);
        }

        public static void Call(string method, params object[] args)
        {
            throw new NotSupportedException("No Android plug-in for " + method);
        }
    }
}
