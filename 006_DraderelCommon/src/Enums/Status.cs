namespace Draderel.Common.Enums
{
	/// <summary>
	/// Order states. Gesperrt and Retourniert come last, so the earlier values stay stable.
	/// </summary>
	public enum Status
	{
		Eingegangen,
		EingegangenUndFreigegeben,
		WarteAufHändlerbestätigung,
		InBearbeitung,
		Versandt,
		Ausbezahlt,
		Storniert,
		Gesperrt,
		Retourniert
	}
}
