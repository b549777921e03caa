/*
 * Exposes a configuration section with a single connectionString attribute, which it reads and
 * writes through the base ConfigurationSection indexer.
 */
using System.Configuration;

namespace LorvoRio.Konfiguracija
{
    class DatabaseSection : ConfigurationSection
    {
        [ConfigurationProperty("connectionString")]
        public string connectionString
        {
            get
            {
                return (string)this["connectionString"];
            }
            set 
            {
                this["connectionString"] = value;
            }
        }
    }
}
