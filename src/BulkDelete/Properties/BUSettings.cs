/*
 * Holds per-user settings through ApplicationSettingsBase, read and written by name in the
 * settings store through the one shared instance that Default returns. Only Password changes on
 * the way: its setter protects the UTF-8 bytes with DPAPI and stores them as Base64, and its
 * getter turns them back.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace BulkDelete.Properties
{
    /// <summary>
    /// The user settings that MainWindow loads and saves: the connection string template, with
    /// {0} server, {1} organization, {2} user and {3} password, and the saved values. The password
    /// is kept encrypted for the current Windows user.
    /// </summary>
    internal sealed class BUSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized.
        /// </summary>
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
            get
            {
                var saved = (string)this["Password"];
                // An empty or null value comes back as it is, so the empty default never reaches
                // FromBase64String or Unprotect; a value protected under another Windows user
                // can't be unprotected and throws.
                return string.IsNullOrEmpty(saved) ? saved : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(saved), null, DataProtectionScope.CurrentUser));
            }
            set
            {
                // Empty or null is stored unprotected, which mirrors the getter.
                this["Password"] = string.IsNullOrEmpty(value) ? value : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
            }
        }
    }
}
