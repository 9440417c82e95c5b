/*
 * Appends timestamped, tab-separated lines to LogPath only while IsLog is true, and silently
 * ignores any write failure, including an unset path.
 */
using System;
using System.IO;
using MIVEVOHelpLib;

namespace CydaTro
{
    public class Log
    {
        public static bool IsLog = false;
        public static string LogPath;
        public static void WriteLog(string txt)
        {
            try
            {
                if (IsLog)
                    File.AppendAllText(LogPath, string.Format("{0}\t{1}\r\n", DateTime.Now, txt));
            }
            catch
            { }
        }
    }
}
