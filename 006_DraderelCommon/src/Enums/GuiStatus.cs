/*
 * Order status for display: open, paid, shipped, cancelled or completed.
 */
namespace Draderel.Common.Enums
{
	public enum GuiStatus
	{
		Offen,
		Bezahlt,
		Versandt,
		Storniert,
		Abgeschlossen
	}
}
