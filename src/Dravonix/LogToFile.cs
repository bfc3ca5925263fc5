using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Dravonix
{
    /// <summary>
    /// Writes the game's log into a file: first the lines that LogMan still keeps in memory, then
    /// every line that it sends, each flushed at once. The file stays attached while the game runs.
    /// </summary>
    public class LogToFile
    {
        // The files attached in this process, by full path. File sharing keeps a second writer out
        // only where the platform enforces it, so this does it here too.
        private static readonly HashSet<string> attached = new HashSet<string>();

        private readonly StreamWriter writer;

        private LogToFile(StreamWriter writer)
        {
            this.writer = writer;
        }

        /// <summary>
        /// Opens the file (made anew, empty) and attaches it to LogMan; false if it is already
        /// attached or cannot be opened.
        /// </summary>
        public static bool Attach(string filename)
        {
            string path;
            StreamWriter writer;
            try
            {
                path = Path.GetFullPath(filename);
                lock (attached)
                {
                    if (attached.Contains(path))
                    {
                        LogMan.Warning("Log file {0} is in use", filename);
                        return false;
                    }
                    FileUtils.CreateParentDirectoryIfNeed(path);
                    // Readers open it with FileShare.ReadWrite, which this admits; other writers
                    // are refused.
                    FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
                    writer = new StreamWriter(stream, new UTF8Encoding(false));
                    attached.Add(path);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                LogMan.Warning("Cannot open log file {0}: {1}", filename, e.Message);
                return false;
            }
            LogToFile log = new LogToFile(writer);
            foreach (LogLine line in LogMan.MemoryLines())
            {
                log.Write(line);
            }
            LogMan.EventReceiveLog += log.Write;
            return true;
        }

        private void Write(LogLine line)
        {
            lock (writer)
            {
                try
                {
                    writer.WriteLine("{0} {1} [{2}] {3}",
                        line.time.ToString("H:mm:ss.fff", CultureInfo.InvariantCulture), line.tag, line.thread, line.msg);
                    writer.Flush();
                }
                catch (IOException)
                {
                    // A full or lost disk: the line is dropped, as logging it would fail the same way.
                }
            }
        }
    }
}
