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
		Retourniert,
		// Names the ERP tables (024) and the order models (016) use; where a meaning stands above, the name takes its value.
		Paid,
		NotPaid,
		InPruefung,
		Offen,
		onHold,
		Fehler,
		Ready,
		Neue_Bestellung,
		Unbestätigt,
		Fehlerhaft,
		Freigegeben = EingegangenUndFreigegeben,
		Versendet = Versandt,
		Bezahlt = Paid
	}
}
