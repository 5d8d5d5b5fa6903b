namespace Draderel.Common.Enums
{
	/// <summary>
	/// Neutral is first, so it is the default value.
	/// </summary>
	public enum Geschlecht
	{
		Neutral,
		Männlich,
		Weiblich
	}
}
