namespace Draderel.Common.Interface
{
    /// <summary>
    /// Numbers are given explicitly because they are stored and compared as values. The number 10
    /// is not used.
    /// </summary>
    public enum BestellposType
    {
        Freiposition = 0,
        Artikel = 1,
        Versand = 2,
        Kupon = 3,
        Gutschein = 4,
        Zahlungsart = 5,
        Versandzuschlag = 6,
        Neukundenkupon = 7,
        Nachnahmegebühr = 8,
        Geschenkverpackung = 9,
        Gratisgeschenk = 11,
        // Names the ERP tables (024) use; where a meaning stands above, the name takes its value.
        StandardArtikel = Artikel,
        Coupon = Kupon,
        Artikelvariante = 12,
        Artikel_ohne_Lagerbestand = 13,
        UNDEFINED = -1
    }
}
