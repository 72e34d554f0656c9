/*
 * Reads settings by key from the application's appSettings section, with an integer reader that
 * falls back to a default.
 */
using System.Configuration;

namespace AisConfig
{
    /// <summary>
    /// Параметры приложения из его конфигурационного файла (appSettings)
    /// </summary>
    public static class aisConfig
    {
        public static string keyValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        public static int KeyValue(string key, int defaultValue)
        {
            // A missing key yields null, which TryParse rejects, so an absent or "abc" value
            // returns defaultValue.
            return int.TryParse(keyValue(key), out int value) ? value : defaultValue;
        }
    }
}
