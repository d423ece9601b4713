using System.Configuration;

namespace ProjectBase.Utils
{
    /// <summary>
    /// AppSettings keys match without regard to case.
    /// </summary>
    public static class Configuration
    {
        /// <summary>The appSettings value of key, null when absent.</summary>
        public static string GetAppSettingValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
