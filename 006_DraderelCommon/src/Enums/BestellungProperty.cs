/*
 * Order properties selectable by enum, for example through IPropertyObject.ToString: status,
 * numbers, payment, costs, dates, customer, address, items, remarks and vouchers.
 */
namespace Draderel.Common.Enums
{
	public enum BestellungProperty
	{
		Status,
		Bestellungsnummer,
		Rechnungsnummer,
		Waehrung,
		Zahlungsart,
		ZahlungsartIstLastschrift,
		ZahlungsartIstKreditkarte,
		ZahlungDaten,
		Versandkosten,
		Gesammtkosten,
		Bestelldatum,
		Lieferdatum,
		Kunde,
		Lieferanschrift,
		Artikel,
		Kundenbemerkung,
		Händlerbemerkung,
		Gutscheine
	}
}
