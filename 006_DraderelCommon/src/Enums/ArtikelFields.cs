/*
 * Article fields selectable by enum, from Beschreibung (0) to Kurzbeschreibung.
 */
namespace Draderel.Common.Enums
{
	public enum ArtikelFields
	{
		Beschreibung,
		KategorienMax30,
		PortalId,
		Gewicht,
		Kurzbeschreibung
	}
}
