namespace Draderel.Wawi.CYLATRO.NewTable
{
    /// <summary>
    /// Where TArtikelAttribut.SetAttributInWawiArticle writes a text: Wert writes it into the
    /// attribute's language row, Artikel into the article's own attribute rows.
    /// </summary>
    public enum ArtikelAttributType
    {
        Wert,
        Artikel
    }
}
