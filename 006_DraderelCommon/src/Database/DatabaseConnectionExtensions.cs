using System.Data.SqlClient;
using System.Reflection;

namespace Draderel.Common.Database
{
    /// <summary>
    /// The connection string a DatabaseConnection was built with, for code that opens its own
    /// SqlConnection to the same server (the configuration wizard's reachability check).
    /// </summary>
    public static class DatabaseConnectionExtensions
    {
        private static readonly FieldInfo SqlConnectionField = typeof(DatabaseConnection).GetField("_sqlConnection", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// withDatabase false leaves the database out, so the string reaches the server even
        /// before the login's database exists. Read before the connection is opened, the string
        /// still holds the password.
        /// </summary>
        public static string GetConnectionString(this DatabaseConnection connection, bool withDatabase)
        {
            var sqlConnection = (SqlConnection)SqlConnectionField.GetValue(connection);
            var builder = new SqlConnectionStringBuilder(sqlConnection.ConnectionString);
            if (!withDatabase)
            {
                builder.Remove("Initial Catalog");
            }
            return builder.ConnectionString;
        }
    }
}
