/*
 * Serializable invoice record with addresses, item and shipping positions, payment method, gross
 * total, and the invoice file either as a URL or as raw bytes with its extension.
 */
using System;
using System.Collections.Generic;
using AutoMapper;


namespace Draderel.Common.Interface
{
	[Serializable]
	public class Rechnung
	{
		#region Properties

		public string ShopId { get; set; }
		public string RechnungsNr { get; set; }
		public DateTime? Erstellt { get; set; }
		public DateTime? Valuta { get; set; }
		public DateTime? Leistungsdatum { get; set; }
		public bool IstDropshipping { get; set; } = false;

		#region Rechnungsdatei
		public string RechnungsDateiUrl { get; set; }
		public byte[] RechnungsDatei { get; set; }
		public string RechnungsDateiFileExtension { get; set; }
		#endregion

		public Anschrift Rechnungsadresse { get; set; }
		public Anschrift Lieferadresse { get; set; }
        public List<RechnungsPosition> Rechnungspositionen { get; set; }
        public List<VersandPosition> Versandpositionen { get; set; }
		public Zahlungsart Zahlungsart { get; set; }

		#region Rechnungssummen

		public decimal GesamtSummeBrutto { get; set; }
		#endregion

		#endregion

		#region Standard Methods
		/// <summary>
		/// Starts both position lists empty so positions can be added right away; the public
		/// setters still allow the lists to be replaced.
		/// </summary>
		public Rechnung()
		{
            this.Rechnungspositionen = new List<RechnungsPosition>();
            this.Versandpositionen = new List<VersandPosition>();
		}

        /// <summary>
        /// With RechnungsNr "R-1" and ShopId "7" this gives "R-1 (ID: 7)".
        /// </summary>
        public override string ToString()
        {
            return this.RechnungsNr + " (ID: " + this.ShopId + ")";
        }
        #endregion
    }
}
