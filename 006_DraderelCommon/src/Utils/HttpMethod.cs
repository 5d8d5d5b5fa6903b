namespace Draderel.Utils
{
    /// <summary>
    /// The HTTP method of a request to a web service; INVALID stands for none (no filter).
    /// </summary>
    public enum HttpMethod
    {
        INVALID,
        Get,
        Post,
        Put,
        Patch,
        Delete
    }
}
