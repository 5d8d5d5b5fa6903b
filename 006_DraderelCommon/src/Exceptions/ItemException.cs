using System;

namespace Draderel.Common.Exceptions
{
    /// <summary>
    /// Carries an ItemError, so callers can report the error of the item that failed.
    /// </summary>
    public class ItemException : PluginException
    {
        public ItemError ItemError { get; private set; }

        public ItemException(ItemError error) : base(error?.ToString())
        {
            ItemError = error;
        }

        public ItemException(ItemError error, Exception innerException) : base(error?.ToString(), innerException)
        {
            ItemError = error;
        }
    }
}
