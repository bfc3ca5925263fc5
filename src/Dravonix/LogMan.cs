using System;
using System.Collections.Generic;

namespace Dravonix
{
    public class LogLine
    {
        public LogMan.Tag tag;
        public string msg;
        public DateTime time;
        public int thread;
    }

    /// <summary>
    /// The game's log. Each line below the log level is dropped; the others go to every
    /// EventReceiveLog listener, and are kept in memory until CloseMemoryLog, so a log file
    /// attached later can start with them.
    /// </summary>
    public static class LogMan
    {
        /// <summary>
        /// In rising order of weight; None is above all, so it lets no line through.
        /// </summary>
        public enum Tag
        {
            Verbose,
            Log,
            Warning,
            Error,
            None,
        }

        public static event Action<LogLine> EventReceiveLog;

        private static Tag level = Tag.Verbose;
        private static List<LogLine> memoryLog = new List<LogLine>();

        public static void SetLogLevel(Tag tag)
        {
            level = tag;
        }

        public static void CloseMemoryLog()
        {
            memoryLog = null;
        }

        /// <summary>
        /// The lines kept in memory so far, oldest first; none once the memory log is closed.
        /// </summary>
        internal static LogLine[] MemoryLines()
        {
            return memoryLog == null ? new LogLine[0] : memoryLog.ToArray();
        }

        public static void Verbose(string fmt, params object[] args)
        {
            Write(Tag.Verbose, fmt, args);
        }

        public static void Log(string fmt, params object[] args)
        {
            Write(Tag.Log, fmt, args);
        }

        public static void Warning(string fmt, params object[] args)
        {
            Write(Tag.Warning, fmt, args);
        }

        public static void Error(string fmt, params object[] args)
        {
            Write(Tag.Error, fmt, args);
        }

        private static void Write(Tag tag, string fmt, object[] args)
        {
            if (tag < level)
            {
                return;
            }
            LogLine line = new LogLine
            {
                tag = tag,
                // A message without arguments is taken as it is, braces and all.
                msg = args == null || args.Length == 0 ? fmt : string.Format(fmt, args),
                time = DateTime.Now,
                thread = Environment.CurrentManagedThreadId,
            };
            if (memoryLog != null)
            {
                memoryLog.Add(line);
            }
            Action<LogLine> listeners = EventReceiveLog;
            if (listeners != null)
            {
                listeners(line);
            }
        }
    }
}
