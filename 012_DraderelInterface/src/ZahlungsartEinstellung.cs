/*
 * Pairs a Zahlungsart with an active flag and derives display-facing values from it. These are
 * whether the first option applies, the option's text with a default for some types, and a display
 * name. Option1 falls back to its fixed default only while the stored text has no content.
 */
using Draderel.Utils;

namespace Draderel.Interface
{
	public class ZahlungsartEinstellung
	{
		public Zahlungsart Zahlungsart { get; set; }

		public bool Aktiv { get; set; }

		public bool Option1Enabled
		{
			// Computed from Zahlungsart alone and true for exactly the three values listed; the
			// setter does not affect it.
			get
			{
				switch (Zahlungsart)
				{
					case Zahlungsart.PayPal:
					case Zahlungsart.PayPalExpress:
					case Zahlungsart.DaWandaPortemonnaiePayPal:
						return true;
				}
				return false;
			}
			set { option1enabled = value; }
		}
		public string Option1
		{
			get
			{
				// A stored value with content always wins. Otherwise the same three types that
				// enable the option get a fixed placeholder text, and every other type gets an
				// empty string.
				if (option1.HasContent())
					return option1;

				switch (Zahlungsart)
				{
					case Zahlungsart.PayPal:
					case Zahlungsart.PayPalExpress:
					case Zahlungsart.DaWandaPortemonnaiePayPal:
						return "Ihre_PayPal@E-Mail-hier-eintragen.de";
				}

				return string.Empty;
			}
			set { option1 = value; }
		}

		private bool option1enabled { get; set; }
		private string option1 { get; set; }

		public string Name
		{
			get
			{
				// Only the listed types have labels that differ from their member names.
				switch (Zahlungsart)
				{
					case Zahlungsart.SofortÜberweisung:
						return "sofortüberweisung.de";
					case Zahlungsart.SkrillMoneybookers:
						return "Skrill Moneybookers";
					case Zahlungsart.BillSafe:
						return "BillSAFE";
					case Zahlungsart.SieheAngebotsbeschreibung:
						return "Siehe Angebotsbeschreibung";
					case Zahlungsart.MeinPaket:
						return "Allyouneed";
					case Zahlungsart.PayPalExpress:
						return "PayPal Express";
					case Zahlungsart.BarzahlenDe:
						return "Barzahlen.de";
					case Zahlungsart.Hitmeister:
						return "Real";
					case Zahlungsart.DaWandaPortemonnaiePayPal:
						return "DaWanda Portemonnaie PayPal";
					case Zahlungsart.DaWandaPortemonnaieSofortÜberweisung:
						return "DaWanda Portemonnaie sofortüberweisung.de";
					case Zahlungsart.DaWandaPortemonnaieKreditkarte:
						return "DaWanda Portemonnaie Kreditkarte";
					case Zahlungsart.DaWandaPortemonnaieIDeal:
						return "DaWanda Portemonnaie iDeal";
					case Zahlungsart.DaWandaPortemonnaiePrzelewy24:
						return "DaWanda Portemonnaie Przelewy24";
					case Zahlungsart.AmazonPay:
						return "Amazon Pay";
					// All other types show the enum member's name as returned by ToString.
					default:
						return Zahlungsart.ToString();
				}
			}
		}
	}
}
