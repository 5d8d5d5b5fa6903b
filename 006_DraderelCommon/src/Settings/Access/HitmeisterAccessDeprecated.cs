/*
 * Stores an ident and an access key as two string settings, both with the bool argument true.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class HitmeisterAccessDeprecated : MarketAccess
    {
        public string Ident
        {
            get
            {
                return GetSetting("ident", true);
            }
            set
            {
                SetSetting("ident", value, true);
            }
        }

        public string AccessKey
        {
            get
            {
                // The stored key is key, not AccessKey; the property name plays no part in lookup.
                return GetSetting("key", true);
            }
            set
            {
                SetSetting("key", value, true);
            }
        }
    }
}
