/*
 * Double helpers for detecting values that are not finite and for formatting numbers without
 * trailing zeros or exponent notation.
 */
namespace Ixritra.Client.Global.Extensions
{
    public static class DoubleExtensions
    {
        public static bool IsInvalid(this double value)
        {
            return double.IsNaN(value) || double.IsInfinity(value);
        }

        #region HumanReadableString

        /// <summary>
        /// One required integer digit followed by a long run of optional decimals, so 1.50 prints
        /// as "1.5" and 2.0 prints as "2".
        /// </summary>
        private const string HumanReadableStringFormat = "0."
                                                         + "###################################################################################################################################################################################################################################################################################################################################################";

        public static string ToHumanReadableString(this double value, string format = "")
        {
            // A null or empty format falls back to the long default, and output uses the current
            // culture.
            format = string.IsNullOrEmpty(format)
                ? HumanReadableStringFormat
                : format;
            return value.ToString(format);
        }

        #endregion
    }
}
