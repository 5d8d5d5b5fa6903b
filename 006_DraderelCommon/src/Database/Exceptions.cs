/*
 * Defines three serializable exceptions derived from DatabaseException, each with an internal
 * constructor: two carry fixed messages about the connection state, and one wraps the exception
 * that made a transaction fail.
 */
using System;

namespace Draderel.Common.Database
{
    [Serializable]
    public class AlreadyConnectedException : DatabaseException
    {
        internal AlreadyConnectedException()
            :base("DatabaseConnector is already connected to database")
        {
        }
    }

    [Serializable]
    public class IsNotConnectedException : DatabaseException
    {
        internal IsNotConnectedException()
            :base("DatabaseConnector is not connected to database")
        {
        }
    }

    [Serializable]
    public class TransactionException : DatabaseException
    {
        /// <summary>
        /// The caught exception goes to the base constructor along with the fixed message.
        /// </summary>
        internal TransactionException(Exception exception)
            :base("Could not execute Transaction" , exception)
        {
        }
    }


}
