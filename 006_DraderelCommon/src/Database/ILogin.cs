/*
 * Read-only database login settings: credentials, server instance and database, pooling switch and
 * pool size bounds, connection and command timeouts, a connection identifier and a Mars flag.
 */
namespace Draderel.Common.Database
{
    public interface ILogin
    {
        string User { get; }
        string Password { get; }
        string Instance { get; }
        string Database { get; }

        bool Pooling { get; }
        int MinPoolSize { get; }
        int MaxPoolSize { get; }
        int ConnectionTimeout { get; }
        int CommandTimeout { get; }

        string ConnectionIdentifier { get; }

        bool Mars { get; }
    }
}
