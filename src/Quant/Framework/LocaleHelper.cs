using Quant.Core;
using System;
using System.Collections.Generic;
using System.IO;

namespace Quant.Framework
{
    /// <summary>
    /// Locale strings, read from data/strings.txt (one key=text line each; text may hold {0} places).
    /// </summary>
    public static class LocaleHelper
    {
        private static readonly Lazy<Dictionary<string, string>> _strings = new Lazy<Dictionary<string, string>>(
            () => AppSettings.ReadFile(Path.Combine(AppContext.BaseDirectory, "data", "strings.txt")));

        public static string GetString(string key, params object[] args)
        {
            if (!_strings.Value.TryGetValue(key, out string text))
            {
                return key;
            }
            return args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
