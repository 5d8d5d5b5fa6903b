/*
 * Wraps one Artikel reference as QuerVerweisArtikel, with no further logic.
 */
namespace Draderel.Interface
{
    public class ArtikelQuerverkauf
    {
        public Artikel QuerVerweisArtikel { get; set; }
    }
}
