/*
 * Three layout choices; Produkte is 0 and therefore the default.
 */
namespace Draderel.Common.Enums
{
	public enum Layout
	{
		Produkte,
		ProduktKinder,
		NurBeschreibung
	}
}
