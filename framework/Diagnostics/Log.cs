using System;
using System.Diagnostics;
using System.IO;

namespace Zaldaren.Diagnostics
{
    /// <summary>
    /// Conditional logging: lines are written only when logging was switched on, by the
    /// environment variable ZALDAREN_LOG naming the log file.
    /// </summary>
    public sealed class Log
    {
        private static string logFile;

        private Log()
        {
        }

        /// <summary>Switches logging on when ZALDAREN_LOG names a file.</summary>
        public static void InitConditionalLogging()
        {
            string file = Environment.GetEnvironmentVariable("ZALDAREN_LOG");
            logFile = string.IsNullOrEmpty(file) ? null : file;
        }

        /// <summary>Writes a time-stamped line when logging is on.</summary>
        public static void WriteLineCond(string message)
        {
            if (logFile == null)
                return;
            string line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + message;
            Trace.WriteLine(line);
            try
            {
                File.AppendAllText(logFile, line + Environment.NewLine);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
