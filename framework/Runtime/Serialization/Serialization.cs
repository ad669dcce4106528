using System;
using System.Runtime.Serialization;

namespace Zaldaren.Runtime.Serialization
{
    /// <summary>
    /// Helpers for reading ISerializable data: a missing key keeps the caller's value, and the
    /// entry forms tell whether an entry with the given name was consumed.
    /// </summary>
    public static class Serialization
    {
        /// <summary>Returns the entry's value when its name matches, otherwise null.</summary>
        public static object GetValue(SerializationEntry entry, string name)
        {
            return entry.Name == name ? entry.Value : null;
        }

        public static bool GetBoolean(SerializationEntry entry, IFormatterConverter c, string name, ref bool value)
        {
            if (entry.Name != name)
                return false;
            value = c.ToBoolean(entry.Value);
            return true;
        }

        public static bool GetInt32(SerializationEntry entry, IFormatterConverter c, string name, ref int value)
        {
            if (entry.Name != name)
                return false;
            value = c.ToInt32(entry.Value);
            return true;
        }

        public static bool GetString(SerializationEntry entry, IFormatterConverter c, string name, ref string value)
        {
            if (entry.Name != name)
                return false;
            value = entry.Value == null ? null : c.ToString(entry.Value);
            return true;
        }

        /// <summary>Returns the value stored under name, or null when there is none.</summary>
        public static object GetValue(SerializationInfo info, string name, Type type)
        {
            object value = Find(info, name);
            return value == null ? null : info.GetValue(name, type);
        }

        public static object GetValue(SerializationInfo info, string name, object defaultValue)
        {
            object value = Find(info, name);
            if (value == null)
                return defaultValue;
            if (defaultValue != null && defaultValue.GetType().IsEnum && !(value.GetType().IsEnum))
                return Enum.ToObject(defaultValue.GetType(), value);
            return value;
        }

        public static bool GetBoolean(SerializationInfo info, string name, bool defaultValue)
        {
            object value = Find(info, name);
            return value == null ? defaultValue : Convert.ToBoolean(value);
        }

        /// <summary>Like GetBoolean, also keeping the default when the stored value is not a boolean.</summary>
        public static bool TryGetBoolean(SerializationInfo info, string name, bool defaultValue)
        {
            object value = Find(info, name);
            return value is bool ? (bool)value : defaultValue;
        }

        public static int GetInt32(SerializationInfo info, string name, int defaultValue)
        {
            object value = Find(info, name);
            return value == null ? defaultValue : Convert.ToInt32(value);
        }

        public static string GetString(SerializationInfo info, string name, string defaultValue)
        {
            object value = Find(info, name);
            return value == null ? defaultValue : value.ToString();
        }

        private static object Find(SerializationInfo info, string name)
        {
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                if (e.Name == name)
                    return e.Value;
            }
            return null;
        }
    }
}
