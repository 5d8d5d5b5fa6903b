/*
 * Holds Breuninger account data: merchant number, channel, username, password, an FTP user and
 * password, and a counter of rejected sign-ins. Every string uses the bool argument true under a
 * key equal to its property name; the counter is a long setting.
 */
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;

namespace Draderel.Common.Settings.Access
{
    public class BreuningerAccess : MarketAccess
    {
        public string MerchantNumber
        {
            get
            {
                return GetSetting("MerchantNumber", true);
            }
            set
            {
                SetSetting("MerchantNumber", value, true);
            }
        }

        public string Channel
        {
            get
            {
                return GetSetting("Channel", true);
            }
            set
            {
                SetSetting("Channel", value, true);
            }
        }

        public string Username
        {
            get
            {
                return GetSetting("Username", true);
            }
            set
            {
                SetSetting("Username", value, true);
            }
        }

        public string Password
        {
            get
            {
                return GetSetting("Password", true);
            }
            set
            {
                SetSetting("Password", value, true);
            }
        }

        public long CredentialsWrongCounter
        {
            get
            {
                // Falls back to 0 when nothing is stored, so a fresh account starts with no
                // recorded failures. The setter replaces the count, so an increment means reading,
                // adding and writing back.
                return GetIntSetting("CredentialsWrongCounter", 0);
            }
            set
            {
                SetSetting("CredentialsWrongCounter", value);
            }
        }
        
        public string FtpUsername
        {
            get
            {
                // The FTP pair has its own keys and is kept apart from Username and Password.
                return GetSetting("FtpUsername", true);
            }
            set
            {
                SetSetting("FtpUsername", value, true);
            }
        }
        
        public string FtpPassword
        {
            get
            {
                return GetSetting("FtpPassword", true);
            }
            set
            {
                SetSetting("FtpPassword", value, true);
            }
        }
    }
}
