using System.Globalization;

namespace IXVEZO_Library.Client
{
    public static class StringExtension
    {
        /// <summary>
        /// Whether the value stands in the string, optionally ignoring case and accents.
        /// </summary>
        public static bool Contains(this string source, string value, bool ignoreCase, bool ignoreAccents)
        {
            var options = CompareOptions.None;
            if (ignoreCase)
            {
                options |= CompareOptions.IgnoreCase;
            }
            if (ignoreAccents)
            {
                options |= CompareOptions.IgnoreNonSpace;
            }
            return CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value, options) >= 0;
        }
    }
}
