using System;

namespace Draderel.Common.Database
{
  /// <summary>
  /// A database could be reached but refused the access (login or rights). The article lookups
  /// of 024 retry once on it.
  /// </summary>
  [Serializable]
  public class AccessException : DatabaseException
  {
    public AccessException(string message) : base("Access to the database was refused: " + message)
    {
    }

    public AccessException(string message, Exception innerException) : base("Access to the database was refused: " + message, innerException)
    {
    }
  }
}
