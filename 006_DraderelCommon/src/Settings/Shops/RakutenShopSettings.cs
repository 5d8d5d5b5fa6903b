/*
 * Holds Rakuten shop switches and one enum choice, each read through the inherited helpers. Most
 * setters first call IsAllowed() and return without writing when it is false, so a blocked
 * assignment leaves the stored value untouched and raises no error.
 */
namespace Draderel.Common.Settings.Shops
{
    public class RakutenShopSettings : ShopSettings
    {
        public bool ReverseCrossseling
        {
            get
            {
                // Reads as true when unset, as NoCategoryDescription does; the other stored
                // switches here fall back to false.
                return GetBoolSetting("ReverseCrossseling", true);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("ReverseCrossseling", value);
            }
        }

        public bool Connect
        {
            get
            {
                return GetBoolSetting("Connect", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("Connect", value);
            }
        }

        /// <summary>
        /// The explicit numbers fix each member's value, so reordering the members keeps 0 and 1
        /// tied to the same names.
        /// </summary>
        public enum HandleToManyEigenschaftenEnum
        {
            TruncateEigenschaften = 0,
            IgnoreArtikel = 1
        }

        public HandleToManyEigenschaftenEnum HandleToManyEigenschaften
        {
            get
            {
                return GetEnumSetting<HandleToManyEigenschaftenEnum>("HandleToManyEigenschaften");
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("HandleToManyEigenschaften", value);
            }
        }

        public bool HostInPath
        {
            get
            {
                return GetBoolSetting("HostInPath", false);
            }
            set
            {
                // This setter makes no IsAllowed() check and reaches SetSetting on every
                // assignment.
                SetSetting("HostInPath", value);
            }
        }
        
        public bool NoManufacturer
        {
            get
            {
                return GetBoolSetting("NoManufacturer", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("NoManufacturer", value);
            }
        }

        
        public bool Max7500DescLength
        {
            get
            {
                return GetBoolSetting("Max7500DescLength", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("Max7500DescLength", value);
            }
        }

        public bool UseRakutenProxy
        {
            get
            {
                return true;
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("UseRakutenProxy", value);
            }
        }

        public bool NoCategoryDescription
        {
            get
            {
                return GetBoolSetting("NoCategoryDescription", true);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("NoCategoryDescription", value);
            }
        }

        public RakutenShopSettings()
        {
        }
    }
}
