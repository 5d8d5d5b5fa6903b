namespace Draderel.Common.Enums
{
	/// <summary>
	/// Neutral is first, so it is the default value.
	/// </summary>
	public enum Geschlecht
	{
		Neutral,
		Männlich,
		Weiblich,
		// Names the ERP tables (024) use; where a meaning stands above, the name takes its value.
		Undefined = Neutral,
		unbekannt = Neutral,
		Male = Männlich,
		männlich = Männlich,
		Female = Weiblich,
		weiblich = Weiblich,
		// Short names the shipping notices (001) use.
		NA = Neutral,
		M = Männlich,
		W = Weiblich
	}
}
