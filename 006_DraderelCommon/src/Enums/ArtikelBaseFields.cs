namespace Draderel.Common.Enums
{
	/// <summary>
	/// Base article fields. They are separate from the extra fields in ArtikelFields.
	/// </summary>
	public enum ArtikelBaseFields
	{
		Ean,
		Lagerbestand,
		Name,
		Preis,
		Taric,
		Herstellungsland,
		Bilder,
		Kurzbeschreibung,
		ArtikelId,
		MwSt
	}
}
