namespace Draderel.Wawi.JTL
{
    /// <summary>
    /// Kind of a customer address (tAdresse.nTyp).
    /// </summary>
    public enum AdresseTyp
    {
        Lieferadresse = 0,
        Rechnungsadresse = 1
    }
}
