/*
 * Compares two strings for equality ignoring case, by the invariant culture's rules.
 */
using System;

namespace zalvevio.OutlookZipper.Zipper
{
    public static class StringExtensions
    {
        public static bool EqualIgnoreCase(this string value1, string value2)
        {
            return string.Compare(value1, value2, StringComparison.InvariantCultureIgnoreCase) == 0;
        }
    }
}
