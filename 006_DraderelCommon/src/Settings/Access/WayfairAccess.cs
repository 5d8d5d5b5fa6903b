/*
 * Holds a Wayfair host and port connection with user, password, a passive-mode switch and a
 * supplier id. Host, port, user, password and passive mode are read through overloads that take a
 * fallback from the private constants; the supplier id is read without one.
 */
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;

namespace Draderel.Common.Settings.Access
{
    public class WayfairAccess : MarketAccess
    {
        /// <summary>
        /// These constants are the read-time fallbacks, so changing one changes what an unset
        /// setting reads as.
        /// </summary>
        private const string DEFAULT_HOST = "203.0.113.14";
        private const int DEFAULT_PORT = 21;

        private const string DEFAULT_USER = "";
        private const string DEFAULT_PASSWORD = "";
        private const bool DEFAULT_PASSIVE_MODE = true;

        private const string DEFAULT_ROOT_DIRECTORY = "";

        public string Host
        {
            get
            {
                return GetSetting("Host", DEFAULT_HOST);
            }
            set
            {
                SetSetting("Host", value, false);
            }
        }

        public long Port
        {
            get
            {
                // Falls back to 21 when no port is stored.
                return GetIntSetting("Port", DEFAULT_PORT);
            }
            set
            {
                SetSetting("Port", value);
            }
        }
        
        public string User
        {
            get
            {
                // The three-argument overload combines the fallback with the bool argument true,
                // which the setter passes too.
                return GetSetting("User", DEFAULT_USER, true);
            }
            set
            {
                SetSetting("User", value, true);
            }
        }

        public string Password
        {
            get
            {
                return GetSetting("Password", DEFAULT_PASSWORD, true);
            }
            set
            {
                SetSetting("Password", value, true);
            }
        }

        public bool PassiveMode
        {
            get
            {
                // Reads as true until set.
                return GetBoolSetting("PassiveMode", DEFAULT_PASSIVE_MODE);
            }
            set
            {
                // Written through the three-argument SetSetting with false, unlike Port, which
                // uses the two-argument form.
                SetSetting("PassiveMode", value, false);
            }
        }

        public string SupplierId
        {
            get
            {
                return GetSetting("SupplierId", false);
            }
            set
            {
                SetSetting("SupplierId", value, false);
            }
        }
    }
}
