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
		// States the marketplace connectors and the ERP tables report, appended so the earlier values stay stable.
		// Versendet, Freigegeben, Neu and Pruefung are other names for Versandt, EingegangenUndFreigegeben,
		// Neue_Bestellung and InPruefung.
		Neue_Bestellung,
		Bestellung_in_Bearbeitung,
		Offen,
		Bezahlt_Versand_ausständig,
		Unbestätigt,
		Fehlerhaft,
		Bezahlt,
		Blockiert,
		Erstattet,
		InPruefung,
		NotPaid,
		onHold,
		Fehler,
		Ready,
		Paid = Bezahlt,
		Freigegeben = EingegangenUndFreigegeben,
		Versendet = Versandt,
		Neu = Neue_Bestellung,
		Pruefung = InPruefung,
		// States the order-sync tasks (019) set and read.
		SyncActionCancel = Ready + 1,
		SyncActionComplete,
		ZahlungsFreigabe,
		// Name the Etsy connector (016) sets on imported orders.
		Unbearbeitet = Offen
	}
}
