using System.IO;

namespace Dravonix
{
    /// <summary>
    /// The boot settings: the [OData] sections are read from the boot config folder; the paths
    /// come from the context that AppMan sets up.
    /// </summary>
    public class AppConfig
    {
        [OData]
        public static ConfBoot boot = new ConfBoot();
        [OData]
        public static ConfRandomServer server = new ConfRandomServer();
        [OData]
        public static ConfUpdate update = new ConfUpdate();
        public static PathContext path_context = new PathContext();
        public static Paths path = new Paths();
        [OData]
        public static Validation validation = new Validation();
        public static EditorDebug editor_debug = new EditorDebug();

        public class Validation
        {
            /// <summary>
            /// Check the loaded config before the game uses it.
            /// </summary>
            public bool validate_resource;
        }

        public class EditorDebug
        {
            /// <summary>
            /// The least weight of a log line that is also shown on the engine's console.
            /// </summary>
            public LogMan.Tag unityConsoleLog = LogMan.Tag.None;
        }

        public class PathContext
        {
            /// <summary>
            /// Where the game's data lives and its logs and saves go.
            /// </summary>
            public string external_folder;
            /// <summary>
            /// The data shipped with the application, copied to the external folder on phones.
            /// </summary>
            public string init_data_folder;
        }

        public class Paths
        {
            private static string External(string relative)
            {
                return Path.Combine(path_context.external_folder, relative);
            }

            public string BootConfigFolder
            {
                get { return External("boot/config"); }
            }

            public string BootLocaleFolder
            {
                get { return External("boot/locale"); }
            }

            public string ExternalBinaryConfigFolder
            {
                get { return External("config"); }
            }

            public string ExternalLocaleFolder
            {
                get { return External("locale"); }
            }

            public string ExternalLogFolder
            {
                get { return External("log"); }
            }

            public string ExternalCrashLogFolder
            {
                get { return External("log/crash"); }
            }

            /// <summary>
            /// The revision of the resources in the external folder.
            /// </summary>
            public string ExternalRevisionFile
            {
                get { return External("rev.txt"); }
            }

            public string DebugReplayFolder
            {
                get { return External("replay"); }
            }

            public string GetExternalLogFile(int index)
            {
                return Path.Combine(ExternalLogFolder, "game" + index + ".log");
            }

            /// <summary>
            /// The list of resource files that a data folder holds.
            /// </summary>
            public string GetVersionFile(string folder)
            {
                return Path.Combine(folder, "files.txt");
            }

            /// <summary>
            /// The asset files that stay loaded for the whole game.
            /// </summary>
            public string[] GetGlobalAssetFiles()
            {
                return System.Array.ConvertAll(boot.global_assets, a => External(a));
            }
        }
    }

    public class ConfBoot
    {
        public bool instant_log;
        public bool serverlist;
        public bool auto_update_res;
        public DravonixDataFormat configFormat;
        public LogLevel log_level;
        public string[] global_assets = new string[0];
    }

    /// <summary>
    /// Where the client and resource updates come from; empty for none.
    /// </summary>
    public class ConfUpdate
    {
        public string url = string.Empty;
        public string test_url = string.Empty;
    }

    /// <summary>
    /// The server the game connects to: entry choice of the server list.
    /// </summary>
    public class ConfRandomServer
    {
        public int choice;

        public ConfServer GetSelectedServer()
        {
            return Config.serverconst.server_list[choice];
        }
    }
}
