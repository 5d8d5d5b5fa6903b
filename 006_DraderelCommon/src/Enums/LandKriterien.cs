/*
 * Country groupings, from all countries through DACH, EU and Europe to single continents.
 */
namespace Draderel.Common.Enums
{
	public enum LandKriterien
	{
		Alle,
		Dach,
		EU,
		Europa,
		Nordamerika,
		Südamerika,
		Asien,
		Afrika
	}
}
