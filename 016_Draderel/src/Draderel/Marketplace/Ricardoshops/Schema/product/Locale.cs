/*
 * Two locales numbered by declaration order, so de is 0 and the default.
 */
namespace Draderel.Marketplace.Ricardoshops.Schema.product
{
    public enum Locale
    {
        de,

        fr,
    }
}
