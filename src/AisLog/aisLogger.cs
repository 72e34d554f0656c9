/*
 * Appends time-stamped lines, each tagged INFO or EXCEPTION, to a log file in the per-user
 * directory. A lock keeps writers in this process from interleaving their lines.
 */
using AisModuleCore;
using System;
using System.IO;

namespace AisLog
{
    public enum aisLogItemType
    {
        INFO,
        EXCEPTION
    }

    /// <summary>
    /// Лог клиента (client.log в каталоге пользователя)
    /// </summary>
    public static class aisLogger
    {
        private static readonly object sync = new object();

        /// <summary>
        /// Reading this creates the per-user directory when it is absent, through UserAppDir.
        /// </summary>
        public static string LogFile => Path.Combine(aisAppCoordinator.UserAppDir, "client.log");

        public static void Write(string text, aisLogItemType type = aisLogItemType.INFO)
        {
            lock (sync)
                File.AppendAllText(LogFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {type} {text}{Environment.NewLine}");
        }

        public static void Write(Exception ex)
        {
            // ToString puts the exception type, message, stack trace and any inner exceptions into
            // the entry.
            Write(ex.ToString(), aisLogItemType.EXCEPTION);
        }
    }
}
