using System.Globalization;

namespace Quant.Core
{
    /// <summary>
    /// Lenient conversions of stored or received values: what does not convert gives the type's
    /// default instead of an exception.
    /// </summary>
    public static class DataConvert
    {
        /// <summary>
        /// The value as an int; null, empty or unparsable text gives 0.
        /// </summary>
        public static int ToInt32(object value)
        {
            if (value == null)
            {
                return 0;
            }
            int result;
            return int.TryParse(value.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// The value as a bool: "true"/"false" in any case; anything else gives false.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            if (value == null)
            {
                return false;
            }
            if (value is bool)
            {
                return (bool)value;
            }
            bool result;
            return bool.TryParse(value.ToString().Trim(), out result) && result;
        }
    }
}
