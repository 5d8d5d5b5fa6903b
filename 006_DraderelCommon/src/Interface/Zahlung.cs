/*
 * Serializable payment record that links a Wawi payment method by id and name with transaction id,
 * date, amount, remark, and flags for direct debit and down payment.
 */
using System;

namespace Draderel.Common.Interface
{
	[Serializable]
	public class Zahlung
	{
		public long WawiZahlungsartId { get; set; }
		public string WawiZahlungsartName { get; set; }
		public Zahlungsart Zahlungsart { get; set; }
		public bool ZahlungsartIstLastschrift { get; set; } = false;
		public string ZahlungsTransactionId { get; set; }
		public DateTime? ZahlungsDatum { get; set; }
		public bool IstAnzahlung { get; set; } = false;
		public decimal Betrag { get; set; }
		public string Hinweis { get; set; }
	}
}
