/*
 * Sort orders: manual, by popularity, or by price, name, creation date or article.
 */
namespace Draderel.Common.Enums
{
	public enum Sortierung
	{
		Manuell,
		Beliebtheit,
		PreisAufsteigend,
		PreisAbsteigend,
		NameAufsteigend,
		NameAbsteigend,
		ErstellungAbsteigend,
		ArtikelAufsteigend,
		Artikelabsteigend
	}
}
