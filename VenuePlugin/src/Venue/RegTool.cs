using Microsoft.Win32;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Reads single registry values.
    /// </summary>
    public static class RegTool
    {
        /// <summary>
        /// The value as stored (a string, an int, ...), or null when the key or value is missing.
        /// </summary>
        public static object GetRegistryValue(RegistryHive hive, string subKey, string valueName)
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(hive, RegistryView.Default))
            using (RegistryKey key = root.OpenSubKey(subKey))
            {
                return key == null ? null : key.GetValue(valueName);
            }
        }

        public static string GetStringValue(RegistryHive hive, string subKey, string valueName)
        {
            object value = GetRegistryValue(hive, subKey, valueName);
            return value == null ? null : value.ToString();
        }
    }
}
