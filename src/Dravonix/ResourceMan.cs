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
            /// <summary>
            /// A place that a screen shows, such as the lottery's.
            /// </summary>
            Location,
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
        /// Keeps the bundle file loaded for the reason, with the files it depends on: a bundle of
        /// the stand-in's depends on none.
        /// </summary>
        public void MarkAllocMainAndDependent(string file, Reason reason)
        {
            marked[file] = reason;
        }

        /// <summary>
        /// Nothing is kept for the reason any more; the next unload lets its files go.
        /// </summary>
        public void MarkDelloc(Reason reason)
        {
            foreach (string asset in new List<string>(marked.Keys))
            {
                if (marked[asset] == reason)
                {
                    marked.Remove(asset);
                }
            }
        }

        /// <summary>
        /// Lets go of what is loaded and no longer marked.
        /// </summary>
        public void UnloadUnused()
        {
            foreach (string asset in new List<string>(loaded.Keys))
            {
                if (!marked.ContainsKey(asset))
                {
                    loaded.Remove(asset);
                }
            }
        }

        /// <summary>
        /// The bytes of a loaded file, or null.
        /// </summary>
        public byte[] GetLoaded(string asset)
        {
            byte[] bytes;
            return loaded.TryGetValue(asset, out bytes) ? bytes : null;
        }

        /// <summary>
        /// Loads what is marked and not loaded, and lets go of what is loaded and no longer marked.
        /// </summary>
        public void LoadAndUnload()
        {
            UnloadUnused();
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
