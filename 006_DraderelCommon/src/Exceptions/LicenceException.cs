/*
 * A plugin exception that carries a LicenceError value alongside its message; either constructor
 * sets it, and it is read-only outside the class.
 */
using System;

namespace Draderel.Common.Exceptions
{
  public class LicenceException : PluginException
  {
    public LicenceError LicenceError { get; private set; }

    public LicenceException(LicenceError error, string message) : base(message)
    {
      LicenceError = error;
    }

    public LicenceException(LicenceError error, string message, Exception innerException) :
      base(message, innerException)
    {
      LicenceError = error;
    }
  }
}
