/*
 * Loads, edits and stores the settings of one marketplace through the shared settings base, and
 * exposes three named mapping groups as typed dictionaries. Reads parse the stored string groups
 * through the base class. Writes pass through IsAllowed first and are dropped without notice when
 * the running program is not permitted. The static Load and Save overloads either open their own
 * DatabaseConnector for one call or use the caller's connection, and hand the work to
 * SettingsConnector. Update loads, applies the caller's change and returns the object, leaving any
 * save to the caller.
 */
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;

using System.Collections.Generic;
using Draderel.Common.Interface;

namespace Draderel.Common.Settings
{
    public class MarketplaceSettings : SettingsBase
    {
        public MarketplaceSettings GetCopy()
        {
            return ClassUtils.Clone(this);
        }

        /// <summary>
        /// Keys are parsed as long, and a key that fails parsing comes back as 0.
        /// </summary>
        public Dictionary<long, string> VersandKlassenMapping
        {
            get
            {
                return this.GetIsMapping("VersandKlassenMapping");
            }
            set
            {
                // Returning here leaves the stored group unchanged for a program that is not
                // permitted, and raises no error.
                if (!this.IsAllowed()) { return; }
                this.SetMapping("VersandKlassenMapping", value);
            }
        }

        public Dictionary<long, long> VersandKlassenLieferzeitAddMapping
        {
            get
            {
                // Both keys and values are parsed as long, and any text that fails parsing reads
                // as 0.
                return GetIiMapping("VersandKlassenLieferzeitAddMapping");
            }
            set
            {
                if (!this.IsAllowed()) { return; }
                this.SetMapping("VersandKlassenLieferzeitAddMapping", value);
            }
        }

        public Dictionary<long, string> VersandKlassenVersandkostenMapping
        {
            get
            {
                return GetIsMapping("VersandKlassenVersandkostenMapping");
            }
            set
            {
                if (!this.IsAllowed()) { return; }
                this.SetMapping("VersandKlassenVersandkostenMapping", value);
            }
        }

        public static MarketplaceSettings Load(Marketplaces marketplace)
        {
            // The connection lives only for this load and is disposed before the caller uses the
            // result.
            using (var unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                return MarketplaceSettings.Load(unicorn, marketplace);
            }
        }

        public static MarketplaceSettings Load(DatabaseConnector unicorn, Marketplaces marketplace)
        {
            return SettingsConnector.LoadSettings(unicorn, marketplace);
        }

        public static void Save(Marketplaces marketplace, MarketplaceSettings marketplaceSettings)
        {
            using (var unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                // The four-argument Save takes a user name, and this overload passes
                // "MarketplaceSettings" in that position.
                SettingsConnector.SaveSettings(unicorn, "MarketplaceSettings", marketplace, marketplaceSettings, false);
            }
        }

        public static void Save(DatabaseConnector unicorn, string user, Marketplaces marketplace, MarketplaceSettings marketplaceSettings)
        {
            SettingsConnector.SaveSettings(unicorn, user, marketplace, marketplaceSettings, false);
        }

        public static MarketplaceSettings Update(Marketplaces marketplace, string user, System.Action<MarketplaceSettings> setter)
        {
            // Load opens and closes its own connection. The setter receives the loaded object, and
            // its changes stay in memory until the object is passed to Save.
            var settings = Load(marketplace);
            setter(settings);
            return settings;
        }

        public static MarketplaceSettings Update(DatabaseConnector unicorn, Marketplaces marketplace, string user, System.Action<MarketplaceSettings> setter)
        {
            var settings = Load(unicorn, marketplace);
            setter(settings);
            return settings;
        }
    }
}
