using System;
using System.Globalization;

namespace OBRANOR.Util
{
    /// <summary>Turns the text of a CSV cell into a value of a row's field type.</summary>
    public static class StringUtils
    {
        public static object GetValue(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (string.IsNullOrEmpty(text))
                return GetDefaultValue(type);
            if (type.IsEnum)
                return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        public static object GetDefaultValue(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
