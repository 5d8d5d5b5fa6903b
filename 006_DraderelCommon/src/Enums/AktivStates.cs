/*
 * Active and inactive states, each also in a permanent form.
 */
namespace Draderel.Common.Enums
{
	public enum AktivStates
	{
		Aktiv,
		Inaktiv,
		PermanentAktiv,
		PermanentInaktiv
	}
}
