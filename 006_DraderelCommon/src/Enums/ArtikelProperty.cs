/*
 * Article properties selectable by enum, from Aktiv through portal data and status to EkNetto.
 */
namespace Draderel.Common.Enums
{
	public enum ArtikelProperty
	{
		Aktiv,
		Schreibschutz,
		ArtikelNummer,
		Name,
		Preis,
		Lagerbestand,
		Hersteller,
		PortalName,
		PortalId,
		Hinweis,
		Status,
		Message,
		HatDropshippingLieferant,
        EkNetto
	}
}
