/*
 * Exposes a configuration section with a single path attribute, which it reads and writes through
 * the ConfigurationSection indexer.
 */
using System.Configuration;

namespace LorvoRio.Konfiguracija
{
    class LogFolderSection : ConfigurationSection
    {
        [ConfigurationProperty("path")]
        public string path
        {
            get
            {
                return (string)this["path"];
            }
            set
            {
                this["path"] = value;
            }
        }
    }
}
