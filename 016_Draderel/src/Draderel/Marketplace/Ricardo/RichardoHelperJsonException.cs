using System;
using System.Collections.Generic;

namespace Draderel.Marketplace.Ricardo
{
    /// <summary>
    /// The error list Ricardo's JSON endpoints answer with: the kind of errors (CustomerErrors,
    /// ArticleErrors, …) and each error's code and text.
    /// </summary>
    public class RicardoJsonError
    {
        public string ErrorCodesType { get; set; }

        public List<KeyValuePair<int, string>> ErrorCodes { get; set; } = new List<KeyValuePair<int, string>>();
    }

    /// <summary>
    /// Thrown by RicardoHelper when a call is answered with an error list instead of a result.
    /// </summary>
    public class RichardoHelperJsonException : Exception
    {
        public RicardoJsonError JsonError { get; }

        public RichardoHelperJsonException(RicardoJsonError jsonError)
            : base("Ricardo " + jsonError?.ErrorCodesType + ": " + string.Join("; ", (jsonError?.ErrorCodes ?? new List<KeyValuePair<int, string>>()).ConvertAll(x => x.Key + " " + x.Value)))
        {
            JsonError = jsonError;
        }
    }
}
