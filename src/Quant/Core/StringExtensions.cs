using System.Globalization;

namespace Quant.Core
{
    /// <summary>
    /// Number parsing of text read from files; what does not parse gives 0.
    /// </summary>
    public static class StringExtensions
    {
        public static int ToInt32(this string text)
        {
            return DataConvert.ToInt32(text);
        }

        public static double ToDouble(this string text)
        {
            double result;
            return double.TryParse((text ?? string.Empty).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }
    }
}
