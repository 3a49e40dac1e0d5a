/*
 * Appends timestamped lines to a named file in the per-user folder, which Config also uses for
 * comport.txt. The constructor creates that folder, so each later write only has to append.
 */
using System;
using System.IO;

namespace ASCOM.MotorFocus
{
    public enum LogLevel
    {
        ALL
    }

    /// <summary>
    /// Writes timestamped lines into one file in the per-user "Belrorel MotorFocus" folder,
    /// beside the presets' settings.json.
    /// </summary>
    public class Logger
    {
        internal static readonly string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Belrorel MotorFocus");
        string filePath;

        public Logger(LogLevel level, string fileName)
        {
            Directory.CreateDirectory(folder);
            filePath = Path.Combine(folder, fileName);
        }

        public void writeLog(string message)
        {
            // The stamp is local time on a 24-hour clock, with milliseconds.
            File.AppendAllText(filePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
        }

        public void writeException(string message, Exception ex)
        {
            // Joining with ex calls Exception.ToString, so the line carries the exception's type,
            // message and stack trace.
            writeLog(message + " " + ex);
        }
    }
}
