/*
 * Holds the connection and credentials for a second Check24 target: a host and port read with
 * fallbacks, and a user and password passed with the bool argument true. It matches Check24Access
 * except for the fallback host and the missing FTPS switch.
 */
using System.Windows.Forms;
namespace Draderel.Common.Settings.Access
{
    public class Check24FashionAccess : MarketAccess
    {
        public string Host
        {
            get
            {
                return GetSetting("host", "partnerftp.testsieger.de");
            }
            set
            {
                SetSetting("host", value, false);
            }
        }

        public long Port
        {
            get
            {
                // Uses the same fallback port as Check24Access, 44021.
                return GetIntSetting("port", 44021);
            }
            set
            {
                SetSetting("port", value);
            }
        }

        public string User
        {
            get
            {
                return GetSetting("user", true);
            }
            set
            {
                SetSetting("user", value, true);
            }
        }

        public string Password
        {
            get
            {
                return GetSetting("password", true);
            }
            set
            {
                SetSetting("password", value, true);
            }
        }
    }
}
