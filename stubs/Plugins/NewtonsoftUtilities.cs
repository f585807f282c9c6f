// Stand-in for the two utility classes of the Json.NET source port that the game's converters call
// (Newtonsoft.Json.Utilities.ReflectionUtils and StringUtils, internal in the NuGet package).
using System;

namespace Newtonsoft.Json.Utilities
{
    public static class ReflectionUtils
    {
        public static bool IsNullableType(Type t)
        {
            return !t.IsValueType || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>));
        }
    }

    public static class StringUtils
    {
        public static string FormatWith(string format, IFormatProvider provider, params object[] args)
        {
            return string.Format(provider, format, args);
        }
    }
}
