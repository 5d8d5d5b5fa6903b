/*
 * Category fields selectable by enum: Name (0) and Beschreibung (1).
 */
namespace Draderel.Common.Enums
{
	public enum KategorieFields
	{
		Name,
		Beschreibung
	}
}
