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
        public static PathContext path_context = new PathContext();
        public static Paths path = new Paths();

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
        }
    }

    public class ConfBoot
    {
        public bool instant_log;
        public bool serverlist;
        public bool auto_update_res;
        public DravonixDataFormat configFormat;
        public LogLevel log_level;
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
