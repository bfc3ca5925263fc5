using System.Collections.Generic;
using System.IO;

namespace Dravonix
{
    /// <summary>
    /// The game's resource files: which are resident, the resource version, the progress of an
    /// extraction, and where updates come from.
    /// </summary>
    public class ResourceMan : Bean<ResourceMan>
    {
        public enum Reason
        {
            BootGlobal,
        }

        public string resVersion = string.Empty;
        public int externalResSum;
        public int externalResCopied;
        /// <summary>
        /// Set when the update server sent this client to the test servers.
        /// </summary>
        public bool redirectToTestServer;

        private readonly Dictionary<string, Reason> marked = new Dictionary<string, Reason>();
        private readonly Dictionary<string, byte[]> loaded = new Dictionary<string, byte[]>();

        public string ResourceUrl
        {
            get { return redirectToTestServer ? AppConfig.update.test_url : AppConfig.update.url; }
        }

        /// <summary>
        /// Keeps the asset file loaded for the reason.
        /// </summary>
        public void MarkAllocGlobal(string asset, Reason reason)
        {
            marked[asset] = reason;
        }

        /// <summary>
        /// Loads what is marked and not loaded, and lets go of what is loaded and no longer marked.
        /// </summary>
        public void LoadAndUnload()
        {
            foreach (string asset in new List<string>(loaded.Keys))
            {
                if (!marked.ContainsKey(asset))
                {
                    loaded.Remove(asset);
                }
            }
            foreach (string asset in marked.Keys)
            {
                if (!loaded.ContainsKey(asset))
                {
                    if (File.Exists(asset))
                    {
                        loaded[asset] = File.ReadAllBytes(asset);
                    }
                    else
                    {
                        LogMan.Warning("Asset {0} not found", asset);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stand-in for the analytics service: the events are written to the game's log instead of
    /// being sent.
    /// </summary>
    public static class AnalyzeLogMan
    {
        public const string START_GAME = "start_game";
        public const string LOGIN = "login";
        public const string START_EXTRACT = "start_extract";
        public const string FINISH_EXTRACT = "finish_extract";

        public static void SendLog(string eventName)
        {
            LogMan.Log("Analytics: {0}", eventName);
        }
    }

    /// <summary>
    /// The list of resource files of a data folder: one relative path a line, then optionally its
    /// size or hash after a space.
    /// </summary>
    public class VersionTable
    {
        private readonly List<string> files = new List<string>();

        public IEnumerable<string> Files
        {
            get { return files; }
        }

        public bool ReadTableFromFile(string path)
        {
            files.Clear();
            if (!File.Exists(path))
            {
                return false;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string file = line.Split(' ', '\t')[0].Trim();
                if (file.Length > 0)
                {
                    files.Add(file);
                }
            }
            return true;
        }
    }
}
