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

        [ApplicationScopedSetting, SpecialSetting(SpecialSetting.ConnectionString), DefaultSettingValue(@"Data Source=|DataDirectory|\ruter.db")]
        public string ruterConnectionString => (string)this["ruterConnectionString"];
    }
}
