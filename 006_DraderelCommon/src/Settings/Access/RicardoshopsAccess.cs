/*
 * Stores a username and password for Ricardo shops under Username and Password, both with the bool
 * argument true.
 */
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;

namespace Draderel.Common.Settings.Access
{
    public class RicardoshopsAccess : MarketAccess
    {
        public string Username
        {
            get
            {
                // The keys are capitalised here, unlike the lower-case user and password keys of
                // several other access classes.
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
    }
}
