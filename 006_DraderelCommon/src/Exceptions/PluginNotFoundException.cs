namespace Draderel.Common.Exceptions
{
    /// <summary>No plugin of the configured name could be found or loaded (neither on disk nor stored in the database).</summary>
    public class PluginNotFoundException : PluginException
    {
        public PluginNotFoundException(string message) : base(message)
        {
        }
    }
}
