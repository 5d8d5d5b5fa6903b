/*
 * The order state that IPlugin.GetBestellungen takes: Open or Editable.
 */
namespace Draderel.Common.Enums
{
	public enum Bestellstate
	{
		Open,
		Editable
	}
}
