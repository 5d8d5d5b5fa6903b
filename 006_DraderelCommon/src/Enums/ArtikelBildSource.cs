namespace Draderel.Common.Enums
{
	/// <summary>
	/// Tells which level an article image belongs to.
	/// </summary>
	public enum ArtikelBildSource
	{
		Artikel,
		Variant,
		VakoArtikel
	}
}
