/*
 * Serializable order record exchanged as a MappingObject: status, payment, shipping costs, dates,
 * customer and delivery addresses, articles, vouchers and several state flags. Besides plain
 * properties it derives three values. Anmerkung merges customer and merchant remarks,
 * GuiBestellStatus reduces the flags to one display status, and ToString(Enum) reads any property
 * by an enum member's name through reflection. The constructor creates empty article and voucher
 * lists, so ToString can list articles right away.
 */
using System;
using System.Collections.Generic;
using Draderel.Utils;

namespace Draderel.Interface
{
	[Serializable]
	public class Bestellung : MappingObject, IPropertyObject
	{
		public Status BestellStatus
		{
			get;
			set;
		}

		public string Rechnungsnummer
		{
			get;
			set;
		}

		public Waehrung Waehrung
		{
			get;
			set;
		}

		public Zahlungsart Zahlungsart
		{
			get;
			set;
		}

		public bool ZahlungsartIstLastschrift
		{
			get;
			set;
		}

		public bool ZahlungsartIstKreditkarte
		{
			get;
			set;
		}

		public ZahlungDaten ZahlungDaten
		{
			get;
			set;
		}

		public decimal Versandkosten
		{
			get;
			set;
		}

		public string VersandDienstleister
		{
			get;
			set;
		}

		public decimal Gesammtkosten
		{
			get;
			set;
		}

		public DateTime? Bestelldatum
		{
			get;
			set;
		}

		public DateTime? Lieferdatum
		{
			get;
			set;
		}

		public Kunde Kunde
		{
			get;
			set;
		}

		public Anschrift Lieferanschrift
		{
			get;
			set;
		}

		public Anschrift LieferanschriftOriginal
		{
			get;
			set;
		}

		public string LieferanschriftChanges
		{
			get;
			set;
		}

		public string MailReOriginal
		{
			get;
			set;
		}

		public string MailLiOriginal
		{
			get;
			set;
		}

		public List<Artikel> Artikel
		{
			get;
			set;
		}

		public string Kundenbemerkung
		{
			get;
			set;
		}

		public string Händlerbemerkung
		{
			get;
			set;
		}

		public List<Gutschein> Gutscheine
		{
			get;
			set;
		}

		public decimal Value
		{
			get;
			set;
		}

		public bool Send
		{
			get;
			set;
		}

		public bool Paid
		{
			get;
			set;
		}

		public bool TeilPaid
		{
			get;
			set;
		}

		public decimal TeilPaidWert
		{
			get;
			set;
		}

		public bool Canceled
		{
			get;
			set;
		}

		public bool Finished
		{
			get;
			set;
		}

		public bool Statistic
		{
			get;
			set;
		}

		public Storno Storno
		{
			get;
			set;
		}

		public bool Bezahlt
		{
			get;
			set;
		}

		public string WawiAuftragsNummer
		{
			get;
			set;
		}

		public string ZahlungsTransactionId
		{
			get;
			set;
		}

		//Digital Goods
		public bool IsDownload
		{
			get;
			set;
		}

		public bool IsExterneRechnung
		{
			get;
			set;
		}


		public Waehrung OriginalWaehrung
		{
			get;
			set;
		}

		public decimal OriginalGesamtkosten
		{
			get;
			set;
		}

		public string Anmerkung
		{
			get
			{
				// A customer remark gets a trailing space before any merchant remark is appended.
				// Trim removes that space when only the customer remark is present, so "bitte
				// klingeln" with no merchant remark stays "bitte klingeln".
				string Result = string.Empty;
				if (TextUtils.HasContent(Kundenbemerkung) == true)
				{
					Result = Result + Kundenbemerkung + " ";
				}
				if (TextUtils.HasContent(Händlerbemerkung) == true)
				{
					Result = Result + Händlerbemerkung;
				}

				return Result.Trim();
			}
		}

		public Bestellung()
		{
			Artikel = new List<Artikel>();
			Gutscheine = new List<Gutschein>();
		}

		public string ToString(Enum property)
		{
			// The enum member's name must match a public property of Bestellung exactly. Otherwise
			// GetProperty returns null and the GetValue call throws NullReferenceException.
			return TextUtils.ToString(typeof(Bestellung).GetProperty(property.ToString()).GetValue(this, null));
		}

		public override string ToString()
		{
			return string.Format("Bestellung({0}, {1}, {2})[{3}]", WawiId, ShopId, Rechnungsnummer, Artikel.Implode(", "));
		}

		public GuiStatus GuiBestellStatus
		{
			get
			{
				// Checks run in priority order: Canceled wins over Finished, and Finished wins
				// over paid-and-sent, which also gives Abgeschlossen. After that, paid alone gives
				// Bezahlt, sent alone gives Versandt, and no flag gives Offen. Paid and Bezahlt
				// count the same, so Bezahlt true with Send true gives Abgeschlossen.
				if (Canceled == true)
				{
					return GuiStatus.Storniert;
				}
				if (Finished == true)
				{
					return GuiStatus.Abgeschlossen;
				}
				if (Paid == true || Bezahlt == true)
				{
					if (Send == true)
					{
						return GuiStatus.Abgeschlossen;
					}
				}
				if (Paid == true || Bezahlt == true)
				{
					return GuiStatus.Bezahlt;
				}
				if (Send == true)
				{
					return GuiStatus.Versandt;
				}
				return GuiStatus.Offen;
			}
		}
	}
}
