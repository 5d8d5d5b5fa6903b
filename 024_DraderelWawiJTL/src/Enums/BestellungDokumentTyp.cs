namespace Draderel.Wawi.JTL
{
    /// <summary>
    /// Kind of a document stored with an order (tBestellungDokument.nDokumentTyp). The stored
    /// number is cast as it is, so unknown kinds keep their number.
    /// </summary>
    public enum BestellungDokumentTyp
    {
        Unbekannt = 0
    }
}
