namespace Draderel.Utils
{
    /// <summary>
    /// The column of a dictionary that <see cref="DictionaryExtension.OrderBy{TKey,TValue}"/> sorts by.
    /// </summary>
    public enum DictionaryColumn
    {
        Key,
        Value
    }

    /// <summary>
    /// The direction in which <see cref="DictionaryExtension.OrderBy{TKey,TValue}"/> sorts.
    /// </summary>
    public enum DictionarySorting
    {
        Ascending,
        Descending
    }
}
