namespace Draderel.Wawi.CYLATRO.NewTable
{
    /// <summary>
    /// Which parts of an external invoice document are filled: the URL, the content, both or
    /// none.
    /// </summary>
    public enum ExterneRechnungDokumentTyp
    {
        None,
        Url,
        Content,
        Both
    }
}
