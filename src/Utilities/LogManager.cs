using System;
using System.IO;

namespace calravia.GUIMaster.Utilities
{
    internal static class LogManager
    {
        /// <summary>
        /// Appends a time-stamped line to GUIMaster.log in the application folder.
        /// </summary>
        internal static void Log(string message)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GUIMaster.log"),
                               DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
