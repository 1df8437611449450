/*
 * String helpers for display text: one splits camel case into words, the other normalizes
 * capitalization.
 */
using System;
using System.Text.RegularExpressions;
namespace DravaLio.Core.Extensions
{
    public static class StringExtension
    {
        public static string SplitCamelCase(this string value)
        {
            // Splits before every uppercase letter except the first character, so "DravaLio"
            // becomes "Drava Lio" and "ABC" becomes "A B C".
            var results = Regex.Split(value, "(?<!^)(?=[A-Z])");
            return String.Join(" ", results);
        }

        public static string OnlyFirstLetterToUpper (this string value)
        {
            // Null, empty and whitespace-only input is returned unchanged.
            if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
            {
                return value;
            }
            else if (value.Length > 1)
            {
                // Uses the current culture, so "hELLO" becomes "Hello".
                return char.ToUpper(value[0]) + value.Substring(1).ToLower();
            }
            else
            {
                return value.ToUpper();
            }
        }
    }
}
