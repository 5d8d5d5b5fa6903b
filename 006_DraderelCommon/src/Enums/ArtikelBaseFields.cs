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
		MwSt,
		// Names the Etsy connector (016) asserts: the title and the long description.
		Kurztext = Name,
		Langtext = MwSt + 1
	}
}
