/*
 * Holds two parallel sets of database connection data: server, database, username and password,
 * plus a second set whose keys carry the suffix Google. All eight are strings read and written
 * with the bool argument true under keys equal to the property names.
 */
using Draderel.Common.Settings.Attributes;

namespace Draderel.Common.Settings.Access
{
    public class DraderelAccess : MarketAccess
    {
        public string Server
        {
            get
            {
                // Each getter and its setter share one key literal. Existing stored data keeps
                // working after a property rename only if that literal stays the same.
                return GetSetting("Server", true);
            }
            set
            {
                SetSetting("Server", value, true);
            }
        }

        public string Database
        {
            get
            {
                return GetSetting("Database", true);
            }
            set
            {
                SetSetting("Database", value, true);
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

        public string ServerGoogle
        {
            get
            {
                // The Google set is independent: writing Server leaves ServerGoogle as it was, so
                // each set has to be read as a whole.
                return GetSetting("ServerGoogle", true);
            }
            set
            {
                SetSetting("ServerGoogle", value, true);
            }
        }

        public string DatabaseGoogle
        {
            get
            {
                return GetSetting("DatabaseGoogle", true);
            }
            set
            {
                SetSetting("DatabaseGoogle", value, true);
            }
        }

        public string UsernameGoogle
        {
            get
            {
                return GetSetting("UsernameGoogle", true);
            }
            set
            {
                SetSetting("UsernameGoogle", value, true);
            }
        }

        public string PasswordGoogle
        {
            get
            {
                return GetSetting("PasswordGoogle", true);
            }
            set
            {
                SetSetting("PasswordGoogle", value, true);
            }
        }

    }
}
