using System;

namespace Draderel.Common.Database
{
    /// <summary>
    /// Base of the exceptions of the database layer (connect, read, write, transaction, ...).
    /// </summary>
    [Serializable]
    public class DatabaseException : Exception
    {
        public DatabaseException(string message) : base(message)
        {
        }

        public DatabaseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
