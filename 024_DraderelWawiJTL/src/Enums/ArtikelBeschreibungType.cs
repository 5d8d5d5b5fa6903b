namespace Draderel.Wawi.JTL
{
    /// <summary>
    /// Which article text draderel_spAddOrUpdateProductText writes (nArtikelBeschreibungType).
    /// </summary>
    public enum ArtikelBeschreibungType
    {
        Beschreibung = 0,
        Kurzbeschreibung = 1
    }
}
