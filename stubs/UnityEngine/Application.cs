// Stand-in for the Unity engine (not Unity itself): the application as a desktop player on this
// machine, never the editor.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsPlayer,
        Android,
        IPhonePlayer,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        /// <summary>
        /// Not Unity's: set by Quit, so the player example ends its frame loop.
        /// </summary>
        public static bool quitRequested { get; private set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }
}
