/*
 * Stores a merchant code and a primary token for this marketplace network. Each uses a key equal
 * to its property name and the bool argument true.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class InternationalMarketplaceNetworkAccess : MarketAccess
    {
        public string MerchantCode
        {
            get
            {
                return GetSetting("MerchantCode", true);
            }
            set
            {
                SetSetting("MerchantCode", value, true);
            }
        }

        public string PrimaryToken
        {
            get
            {
                return GetSetting("PrimaryToken", true);
            }
            set
            {
                SetSetting("PrimaryToken", value, true);
            }
        }
    }
}
