/*
 * Database exception types whose messages put the failed operation before the cause and keep any
 * inner exception. Read and write errors also include the command's SQL text. Their constructors
 * are internal, so only this assembly creates them.
 */
using System;
using System.Data;

namespace Draderel.Common.Database
{
  [Serializable]
  public class ConnectException : DatabaseException
  {
    internal ConnectException(string message) : base("Could not connect to database, because: " + message)
    {
    }

    internal ConnectException(string connectString, Exception innerException) : base(
      "Could not connect to database with: " + connectString, innerException)
    {
    }
  }

  [Serializable]
  public class ReadException : DatabaseException
  {
    internal ReadException(Exception innerException, IDbCommand command) : base(
      "Could not read from database (" + command.CommandText + ")", innerException)
    {
    }
  }

  [Serializable]
  public class WriteException : DatabaseException
  {
    internal WriteException(Exception innerException, IDbCommand command) : base(
      "Could not write to database (" + command.CommandText + ")", innerException)
    {
    }
  }
}
