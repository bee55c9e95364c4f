/*
 * Looks up one key in one section of an INI file by scanning its lines in order. The first
 * matching key inside a matching section wins.
 */
using System.IO;

namespace dravalio.schoolmaster.inicls
{
    /// <summary>
    /// ini 파일 읽기
    /// </summary>
    public static class IniControl
    {
        /// <summary>
        /// [section] 의 key 값. 파일이나 키가 없으면 "error"
        /// </summary>
        public static string getIni(string iniFile, string section, string key)
        {
            if (!File.Exists(iniFile)) return "error";

            bool insection = false;
            foreach (string line in File.ReadAllLines(iniFile))
            {
                string l = line.Trim();
                if (l.StartsWith("[") && l.EndsWith("]"))
                {
                    // Names are trimmed and compared case-insensitively, so "[ Web ]" matches
                    // "web". A key that appears before any header never matches.
                    insection = string.Compare(l.Substring(1, l.Length - 2).Trim(), section, true) == 0;
                    continue;
                }
                int eq = l.IndexOf('=');
                // eq > 0 skips lines with no "=" and lines that start with it. The value is
                // trimmed, so "Url = a " yields "a".
                if (insection && eq > 0 && string.Compare(l.Substring(0, eq).Trim(), key, true) == 0)
                    return l.Substring(eq + 1).Trim();
            }
            return "error";
        }
    }
}
