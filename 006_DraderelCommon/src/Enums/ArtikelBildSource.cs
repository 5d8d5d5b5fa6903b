namespace Draderel.Common.Enums
{
	/// <summary>
	/// Tells which level an article image belongs to.
	/// </summary>
	public enum ArtikelBildSource
	{
		Artikel,
		Variant,
		VakoArtikel,
		// Names the ERP tables (024) use; where a meaning stands above, the name takes its value.
		Wawi,
		WawiVariationKind,
		WawiVariationsVater
	}
}
