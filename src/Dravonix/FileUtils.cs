using System.IO;

namespace Dravonix
{
    /// <summary>
    /// Small helpers for the files that the game writes.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// Makes the folder that will hold the file, with the folders above it, if it is missing.
        /// </summary>
        public static void CreateParentDirectoryIfNeed(string file)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            if (!string.IsNullOrEmpty(dir))
            {
                CreateDirectoryIfNeed(dir);
            }
        }

        /// <summary>
        /// Makes the folder, with the folders above it, if it is missing.
        /// </summary>
        public static void CreateDirectoryIfNeed(string dir)
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Clears the read-only flag of the file, if it exists and has it, so it can be
        /// overwritten or deleted.
        /// </summary>
        public static void RemoveReadonlyAttribute(string file)
        {
            if (!File.Exists(file))
            {
                return;
            }
            FileAttributes attributes = File.GetAttributes(file);
            if ((attributes & FileAttributes.ReadOnly) != 0)
            {
                File.SetAttributes(file, attributes & ~FileAttributes.ReadOnly);
            }
        }
    }
}
