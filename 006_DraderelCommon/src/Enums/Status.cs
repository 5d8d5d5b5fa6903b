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
		Bezahlt = Paid,
		// further states the connectors report (016 second half); Neu and Pruefung are other names for Neue_Bestellung and InPruefung.
		Bestellung_in_Bearbeitung,
		Bezahlt_Versand_ausständig,
		Blockiert,
		Erstattet,
		Neu = Neue_Bestellung,
		Pruefung = InPruefung
	}
}
