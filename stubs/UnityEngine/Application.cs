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
        /// The data shipped with the game: the folder that the STREAMING_ASSETS setting of the
        /// environment names, else the data folder beside the program, or above it.
        /// </summary>
        public static string streamingAssetsPath
        {
            get
            {
                string set = System.Environment.GetEnvironmentVariable("STREAMING_ASSETS");
                if (!string.IsNullOrEmpty(set))
                {
                    return set;
                }
                for (var dir = new System.IO.DirectoryInfo(System.AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                {
                    string data = System.IO.Path.Combine(dir.FullName, "data");
                    if (System.IO.Directory.Exists(data))
                    {
                        return data;
                    }
                }
                return System.IO.Path.Combine(System.AppContext.BaseDirectory, "data");
            }
        }

        /// <summary>
        /// The user's own writable folder for the game.
        /// </summary>
        public static string persistentDataPath
        {
            get { return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Dravonix"); }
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

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>
        /// The same for one user on one machine.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(System.Environment.MachineName + "/" + System.Environment.UserName));
                return System.Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
