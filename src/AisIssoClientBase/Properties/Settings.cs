/*
 * Keeps per-user settings that persist between runs: the server host text, which defaults to
 * "localhost", and the number of the last data set, which defaults to 0.
 */
using System.Configuration;

namespace AisIssoClientBase.Properties
{
    /// <summary>
    /// Пользовательские настройки: адреса серверов (через ";", последний первым) и последний набор данных
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// There is one synchronized instance, so reads and writes from several threads go through
        /// a lock. Changes are kept only once Save is called.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("localhost")]
        public string serverHost
        {
            get => (string)this["serverHost"];
            set => this["serverHost"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int dbSet
        {
            get => (int)this["dbSet"];
            set => this["dbSet"] = value;
        }
    }
}
