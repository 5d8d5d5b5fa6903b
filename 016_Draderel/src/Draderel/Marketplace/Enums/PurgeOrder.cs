/*
 * Two members with fixed values 0 and 1, set explicitly rather than left to declaration order.
 */
namespace Draderel.Marketplace.Enums
{
    public enum PurgeOrder
    {
        KategorieArtikel = 0,
        ArtikelKategorie = 1
    }
}
