using System.Configuration;

namespace LorlaNo.Properties
{
    /// <summary>
    /// Application settings; the defaults below apply unless LorlaNo.exe.config overrides them.
    /// The connection string names the database the service shares, in |DataDirectory|.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting, DefaultSettingValue("Lorla")]
        public string made => (string)this["made"];

        [ApplicationScopedSetting, SpecialSetting(SpecialSetting.ConnectionString), DefaultSettingValue(@"Data Source=|DataDirectory|\ruter.db;BusyTimeout=30000")]
        public string ruterConnectionString => (string)this["ruterConnectionString"];

        /// <summary>The device the Test menu reads the signal level from; the Settings window saves it per user.</summary>
        [UserScopedSetting, DefaultSettingValue("10.0.10.170")]
        public string testAddress { get => (string)this["testAddress"]; set => this["testAddress"] = value; }

        // Where the network scan sends its enquiry (UDP 7477); a run against a stand-in names its address.
        [ApplicationScopedSetting, DefaultSettingValue("255.255.255.255")]
        public string broadcastAddress => (string)this["broadcastAddress"];
    }
}
