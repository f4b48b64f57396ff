using System;

namespace Quant.Core.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// The value of a key in a "key=value;key=value" style text: the text after the key and the
        /// assign mark, up to the next pair separator (or the end). "" when the key is not found.
        /// </summary>
        /// <param name="source">the text</param>
        /// <param name="key">the key, matched as it is written (a key preceded by a letter or digit does not match)</param>
        /// <param name="pairSeparator">what ends a value</param>
        /// <param name="assignChar">what joins a key to its value</param>
        public static string GetQueryParam(string source, string key, string pairSeparator, string assignChar)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            int index = source.IndexOf(key, StringComparison.Ordinal);
            while (index >= 0)
            {
                int start = index + key.Length;
                while (start < source.Length && char.IsWhiteSpace(source[start]))
                {
                    start++;
                }
                bool atBoundary = index == 0 || !char.IsLetterOrDigit(source[index - 1]);
                if (atBoundary && string.CompareOrdinal(source, start, assignChar, 0, assignChar.Length) == 0)
                {
                    start += assignChar.Length;
                    int end = source.IndexOf(pairSeparator, start, StringComparison.Ordinal);
                    return (end < 0 ? source.Substring(start) : source.Substring(start, end - start)).Trim();
                }
                index = source.IndexOf(key, index + 1, StringComparison.Ordinal);
            }
            return string.Empty;
        }
    }
}
