// Stands in for the device SDK's Java base types (Java.Lang, Java.Util) and Android.Runtime helpers.
using System;

namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject { }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language, string country = "")
        {
            Language = language;
            Country = country;
        }

        /// <summary>The device's language: English, United States.</summary>
        public static Locale Default { get; } = new Locale("en", "US");

        public string Language { get; }

        public string Country { get; }
    }
}

namespace Android.Runtime
{
    public interface IJavaObject { }

    public static class Extensions
    {
        /// <summary>
        /// Just a C# cast here; the binding checks the Java-side type and can return a new wrapper.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}
