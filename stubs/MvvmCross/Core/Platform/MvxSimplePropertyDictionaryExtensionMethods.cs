// Stands in for MvvmCross 5: turning a parameter object into the text dictionary a request carries.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MvvmCross.Core.Platform
{
    public static class MvxSimplePropertyDictionaryExtensionMethods
    {
        /// <summary>Each public property as invariant text (null stays null); a null input gives an empty dictionary.</summary>
        public static IDictionary<string, string> ToSimplePropertyDictionary(this object input)
        {
            var result = new Dictionary<string, string>();
            if (input == null)
                return result;
            foreach (var property in input.GetType().GetProperties())
            {
                var value = property.GetValue(input);
                result[property.Name] = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return result;
        }
    }
}
