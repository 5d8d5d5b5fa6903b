/*
 * A web plugin exception that keeps an ApiError value, exposed through the LicenceError property,
 * alongside its message and optional inner exception.
 */
using System;

namespace Draderel.Common.Exceptions.Web
{
  public class ApiException : WebPluginException
  {
    public ApiError LicenceError { get; private set; }

    public ApiException(ApiError error, string message) : base(message)
    {
      LicenceError = error;
    }

    public ApiException(ApiError error, string message, Exception innerException) :
      base(message, innerException)
    {
      LicenceError = error;
    }
  }
}
