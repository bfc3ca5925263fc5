using System.IO;
using System.Linq;

namespace Dravonix
{
    /// <summary>
    /// Fills Locale from the .txt files of a folder: one "key=text" a line, \n for a line break,
    /// lines starting with # left out. A later file overrides a key of an earlier one.
    /// </summary>
    public static class LocaleReader
    {
        public static void Clear()
        {
            Locale.texts.Clear();
        }

        public static void AddLocaleFromFolder(string folder)
        {
            if (!Directory.Exists(folder))
            {
                LogMan.Warning("Locale folder {0} not found", folder);
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*.txt").OrderBy(f => f))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && !line.StartsWith("#"))
                    {
                        Locale.texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
                    }
                }
            }
        }
    }
}
