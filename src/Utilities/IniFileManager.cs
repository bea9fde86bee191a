using System;
using System.Collections.Generic;
using System.IO;

namespace calravia.GUIMaster.Utilities
{
    /// <summary>
    /// The language setting, kept as a Language=code line in appconfig.ini and gui.ini in the
    /// application folder.
    /// </summary>
    internal static class IniFileManager
    {
        private const string LanguageKey = "Language=";
        private static readonly string[] _iniFiles = { "appconfig.ini", "gui.ini" };

        /// <summary>
        /// Writes the language into both files, replacing their Language line and keeping the others.
        /// </summary>
        internal static void SetLanguage(string languageCode)
        {
            foreach (var iniFile in _iniFiles)
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, iniFile);
                var lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
                var index = lines.FindIndex(line => line.StartsWith(LanguageKey));
                if (index < 0)
                {
                    lines.Add(LanguageKey + languageCode);
                }
                else
                {
                    lines[index] = LanguageKey + languageCode;
                }
                File.WriteAllLines(path, lines.ToArray());
            }
        }

        /// <summary>
        /// The language saved in gui.ini, en_US when there is none.
        /// </summary>
        internal static string GetLanguage()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _iniFiles[1]);
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    if (line.StartsWith(LanguageKey))
                    {
                        return line.Substring(LanguageKey.Length);
                    }
                }
            }
            return "en_US";
        }
    }
}
