using System;
using System.Collections.Generic;
using System.IO;

namespace Quant.Core
{
    /// <summary>
    /// The client's settings, read from data/settings.txt beside the program: one key=value line
    /// each; lines starting with '#' are comments.
    /// </summary>
    public static class AppSettings
    {
        private static readonly Lazy<Dictionary<string, string>> _values = new Lazy<Dictionary<string, string>>(() => ReadFile(SettingsFile));

        public static string SettingsFile { get; } = Path.Combine(AppContext.BaseDirectory, "data", "settings.txt");

        /// <summary>
        /// A setting's text, or defaultValue when it is missing or empty.
        /// </summary>
        public static string Get(string key, string defaultValue = "")
        {
            string value;
            if (_values.Value.TryGetValue(key, out value) && value.Length > 0)
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// The key=value lines of a settings-style file; a missing file is logged and gives none.
        /// </summary>
        public static Dictionary<string, string> ReadFile(string file)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(file))
            {
                LogHelper.Error("配置文件不存在：" + file);
                return values;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string text = line.Trim();
                int index = text.IndexOf('=');
                if (text.StartsWith("#") || index <= 0)
                {
                    continue;
                }
                values[text.Substring(0, index).Trim()] = text.Substring(index + 1).Trim();
            }
            return values;
        }
    }
}
