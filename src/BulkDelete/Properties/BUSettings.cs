using System.Configuration;

namespace BulkDelete.Properties
{
    /// <summary>
    /// The user settings that MainWindow loads and saves: the connection string template, with
    /// {0} server, {1} organization, {2} user and {3} password, and the saved values.
    /// </summary>
    internal sealed class BUSettings : ApplicationSettingsBase
    {
        private static readonly BUSettings defaultInstance = (BUSettings)Synchronized(new BUSettings());

        public static BUSettings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Server=https://{0}/{1}/;Username={2};Password={3}")]
        public string CSTemplate
        {
            get { return (string)this["CSTemplate"]; }
            set { this["CSTemplate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Organization
        {
            get { return (string)this["Organization"]; }
            set { this["Organization"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Username
        {
            get { return (string)this["Username"]; }
            set { this["Username"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Password
        {
            get { return (string)this["Password"]; }
            set { this["Password"] = value; }
        }
    }
}
