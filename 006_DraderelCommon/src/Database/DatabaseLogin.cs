/*
 * Plain holder for SQL Server connection settings that implements ILogin; its copy constructor
 * copies all ten settings from any other ILogin.
 */
using Draderel.Common.Utils;

namespace Draderel.Common.Database
{
    public class DatabaseLogin : ILogin
    {
        public string User { get; set; }
        public string Password { get; set; }
        public string Instance { get; set; }
        public string Database { get; set; }
        public bool Pooling { get; set; }
        public bool Mars { get; set; }
        public int MinPoolSize { get; set; }
        public int MaxPoolSize { get; set; }
        public int ConnectionTimeout { get; set; }
        public int CommandTimeout { get; set; }

        /// <summary>
        /// Concatenates Instance, Database and User with no separator; Password, pool and timeout
        /// settings do not change it.
        /// </summary>
        public string ConnectionIdentifier
        {
            get { return Instance + Database + User; }
        }

        public DatabaseLogin()
        {
        }

        /// <summary>
        /// Copies every setting from another login.
        /// </summary>
        public DatabaseLogin(ILogin login)
        {
            // login must not be null, otherwise this first read throws NullReferenceException.
            User = login.User;
            Password = login.Password;
            Instance = login.Instance;
            Database = login.Database;
            Pooling = login.Pooling;
            Mars = login.Mars;
            MinPoolSize = login.MinPoolSize;
            MaxPoolSize = login.MaxPoolSize;
            ConnectionTimeout = login.ConnectionTimeout;
            CommandTimeout = login.CommandTimeout;
        }
    }
}
