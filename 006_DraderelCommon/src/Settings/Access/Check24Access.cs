/*
 * Holds a Check24 connection: host, port, user, password and an FTPS switch. The host, port and
 * switch are read with fallbacks; the user and password use the bool argument true.
 */
using System.Windows.Forms;

namespace Draderel.Common.Settings.Access
{
    public class Check24Access : MarketAccess
    {
        public string Host
        {
            get
            {
                // The second argument here is a string, so this overload supplies a host when none
                // is stored. The setter still passes false as its bool argument.
                return GetSetting("host", "partnerftp.shopping.check24.de");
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
                // Falls back to 44021 when no port is stored.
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
        
        public bool UseFtps
        {
            get
            {
                // Reads as true until set.
                return GetBoolSetting("UseFtps", true);
            }
            set
            {
                SetSetting("UseFtps", value);
            }
        }
    }
}
