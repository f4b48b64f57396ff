using System;

namespace Quant.Common.Utils
{
    /// <summary>
    /// Dates and times sent as decimal digits.
    /// </summary>
    public static class DateTimeUtils
    {
        /// <summary>
        /// A date and time from its digits. Two forms:
        /// <list type="bullet">
        /// <item>value holds a date only (yyyyMMdd, at most 8 digits): a is the time of day as
        /// digits (HHmmss) and b the number of those digits (6 if 0; a longer time such as
        /// HHmmssfff keeps only its hours, minutes and seconds). (20240105, 0) is midnight,
        /// (20240105, 93015, 6) is 09:30:15.</item>
        /// <item>value holds date and time (yyyyMMddHHmmss, more than 8 digits): a is the number of
        /// time digits (6 if 0) and b the number of date digits (8 if 0); digits after them, such as
        /// milliseconds, are ignored. (20240105093015) and (20240105093015, 6, 8) are 09:30:15.</item>
        /// </list>
        /// Zero or digits that make no valid date give DateTime.MinValue.
        /// </summary>
        public static DateTime GetDateTime(long value, int a = 0, int b = 0)
        {
            if (value <= 0)
            {
                return DateTime.MinValue;
            }
            string digits = value.ToString();
            string date;
            string time;
            if (digits.Length <= 8)
            {
                date = digits;
                int timeLength = b > 0 ? b : 6;
                time = Math.Max(a, 0).ToString().PadLeft(timeLength, '0');
            }
            else
            {
                int timeLength = a > 0 ? a : 6;
                int dateLength = b > 0 ? b : 8;
                if (digits.Length < dateLength)
                {
                    return DateTime.MinValue;
                }
                date = digits.Substring(0, dateLength);
                time = digits.Substring(dateLength, Math.Min(timeLength, digits.Length - dateLength)).PadRight(6, '0');
            }
            if (date.Length != 8 || time.Length < 6)
            {
                return DateTime.MinValue;
            }
            DateTime result;
            if (DateTime.TryParseExact(date + time.Substring(0, 6), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out result))
            {
                return result;
            }
            return DateTime.MinValue;
        }
    }
}
