/*
 * Stores a Hitmeister client key and secret key under ClientKey and SecretKey, both with the bool
 * argument true. These keys differ from the ident and key used by HitmeisterAccessDeprecated, so
 * the two classes read separate values.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class HitmeisterAccess : MarketAccess
    {
        public string ClientKey
        {
            get
            {
                return GetSetting("ClientKey", true);
            }
            set
            {
                SetSetting("ClientKey", value, true);
            }
        }

        public string SecretKey
        {
            get
            {
                return GetSetting("SecretKey", true);
            }
            set
            {
                SetSetting("SecretKey", value, true);
            }
        }
    }
}
