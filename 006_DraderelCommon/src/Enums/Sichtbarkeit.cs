/*
 * Visibility: shown, hidden or deactivated; Angezeigt is 0 and therefore the default.
 */
namespace Draderel.Common.Enums
{
	public enum Sichtbarkeit
	{
		Angezeigt,
		Ausgeblendet,
		Deaktiviert
	}
}
