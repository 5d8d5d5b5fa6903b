/*
 * Holds Shipcloud shop data: two typed lists converted to and from the base's object lists, and
 * four Nn bank fields. NnIban and NnBic pass the bool argument true and the other two pass false.
 * The string setters are skipped when IsAllowed() is false; the list setters write without that
 * check.
 */
using System.Collections.Generic;
namespace Draderel.Common.Settings.Shops
{
    public class ShipcloudShopSettings : ShopSettings
    {
        public List<string> LogistikerWithUserManagedAccounts
        {
            get
            {
                // ConvertAll builds a new list, so editing the returned list changes nothing
                // stored until it is assigned back. Any element that is not a string throws
                // InvalidCastException.
                return GetListSetting("LogistikerWithUserManagedAccounts").ConvertAll(x => (string)x);
            }
            set
            {
                // A null list throws NullReferenceException at ConvertAll.
                SetListSetting("LogistikerWithUserManagedAccounts", value.ConvertAll(x => (object)x));
            }
        }

        public string NnInhaber
        {
            get
            {
                return GetSetting("NnInhaber", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("NnInhaber", value, false);
            }
        }

        public string NnBank
        {
            get
            {
                return GetSetting("NnBank", false);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("NnBank", value, false);
            }
        }

        public string NnIban
        {
            get
            {
                return GetSetting("NnIban", true);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("NnIban", value, true);
            }
        }

        public string NnBic
        {
            get
            {
                return GetSetting("NnBic", true);
            }
            set
            {
                if (!IsAllowed()) return;
                SetSetting("NnBic", value, true);
            }
        }

        public List<long> AllowedVersandarten
        {
            get
            {
                // The cast unboxes, so each stored element has to be a boxed long; a boxed int,
                // for example, throws InvalidCastException.
                return GetListSetting("AllowedVersandarten").ConvertAll(x => (long)x);
            }
            set
            {
                SetListSetting("AllowedVersandarten", value.ConvertAll(x => (object)x));
            }
        }

        public ShipcloudShopSettings()
        {
        }
    }
}
