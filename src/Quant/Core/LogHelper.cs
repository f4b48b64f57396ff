using System;
using System.IO;

namespace Quant.Core
{
    /// <summary>
    /// Writes timestamped lines to the log file (logs/quant.log beside the program).
    /// </summary>
    public static class LogHelper
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// Debug mode: extra copies of messages are published for inspection.
        /// </summary>
        public static bool IsDebug { get; set; }

        public static string LogFile { get; set; } = Path.Combine(AppContext.BaseDirectory, "logs", "quant.log");

        public static void Info(string msg)
        {
            Write("INFO", msg);
        }

        public static void Error(string msg)
        {
            Write("ERROR", msg);
        }

        public static void Error(string msg, Exception ex)
        {
            Write("ERROR", msg + Environment.NewLine + ex);
        }

        private static void Write(string level, string msg)
        {
            lock (_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                File.AppendAllText(LogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, msg, Environment.NewLine));
            }
        }
    }
}
