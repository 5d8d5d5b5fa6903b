using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common.Enums;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class Bestellung : MappingObject
    {
        /// <summary>
        /// Option1, Option2, the date fields and the document bytes are marked JsonIgnore and are
        /// not written to or read from JSON.
        /// </summary>
        [JsonIgnore] public string Option1;

        [JsonIgnore] public string Option2;

        /// <summary>
        /// The lists have no setter and are created in the constructor, so they are never null for
        /// objects built through it.
        /// </summary>
        public List<Artikel> Artikel { get; }
        public List<Gutschein> Gutscheine { get; }
        public List<Zahlung> Zahlungen { get; }

        public Draderel.Common.Enums.Status BestellStatus { get; set; }

        public string Bestellnummer { get; set; }

        public string Rechnungsnummer { get; set; }

        [JsonIgnore] public DateTime RechnungsDatum { get; set; }

        public string Gutschriftssnummer { get; set; }

        [JsonIgnore] public DateTime GutschriftsDatum { get; set; }

        public string FileName { get; set; }

        public Waehrung Waehrung { get; set; }

        public Zahlungsart Zahlungsart { get; set; }

        /// <summary>
        /// Gibt es in Unicorn und wird manchmal für SEPA und/oder für die
        /// Übergabe von Bankdaten bzw SEPA-Basisdaten genutzt.
        /// Wird ansonsten ignoriert.
        /// </summary>
        public bool ZahlungsartIstLastschrift { get; set; }

        /// <summary>
        /// Gibt es in Unicorn und wird bisher ignoriert.
        /// Wird übergebn, falls es von der Wawie bekommen wird.
        /// </summary>
        public bool ZahlungsartIstKreditkarte { get; set; }

        /// <summary>
        /// Gibt es in Unicorn und wird genutzt für den
        /// Manuellen Marketplace, falls es von der Wawie bekommen wird.
        /// </summary>
        public bool ZahlungsartIstÜberweisungMitAnderenBankdaten { get; set; }

        public ZahlungDaten ZahlungDaten { get; set; }

        public decimal Versandkosten { get; set; }

        public string VersandDienstleister { get; set; }

        public decimal Gesamtkosten { get; set; }

        /// <summary>
        /// Read-only, built on every call: the manual marketplace, the customer remark and the
        /// merchant remark, in that order, each on its own line. Empty parts are skipped, so no
        /// blank lines appear and all-empty gives an empty string.
        /// </summary>
        public string Anmerkung
        {
            get
            {
                var sb = new StringBuilder();

                if (ManuellerMarktplatz.HasContent())
                {
                    if (sb.Length > 0) { sb.AppendLine(); }
                    sb.Append(ManuellerMarktplatz);
                }

                if (Kundenbemerkung.HasContent())
                {
                    if (sb.Length > 0) { sb.AppendLine(); }
                    sb.Append(Kundenbemerkung);
                }

                if (Händlerbemerkung.HasContent())
                {
                    if (sb.Length > 0) { sb.AppendLine(); }
                    sb.Append(Händlerbemerkung);
                }

                return sb.ToString();
            }
        }

        public DateTime? Bestelldatum { get; set; }

        public DateTime? Lieferdatum { get; set; }

        public Kunde Kunde { get; set; }

        public Anschrift Lieferanschrift { get; set; }

        public Anschrift LieferanschriftOriginal { get; set; }

        public string LieferanschriftChanges { get; set; }

        public string MailReOriginal { get; set; }
        public string MailLiOriginal { get; set; }

        public Sprache Sprache { get; set; }

        public string Kundenbemerkung { get; set; }

        public string Händlerbemerkung { get; set; }

        public bool CheckInvoiceDownload { get; set; }

        public int KundeId { get; set; }

        public decimal Value { get; set; }

        public bool Send { get; set; }

        public bool Paid { get; set; }

        public bool TeilPaid { get; set; }

        public decimal TeilPaidWert { get; set; }

        public bool Canceled { get; set; }

        public bool Finished { get; set; }

        public bool Statistic { get; set; }

        public Storno Storno { get; set; }

        /// <summary>
        /// true if order got flagged as payed in the customers backend etc.
        /// </summary>
        public bool Bezahlt { get; set; }

        // wird auch Merchant-Orderid genannt
        public string WawiAuftragsNummer { get; set; }

        // bei Klarna ist das die OrderId, sonst kann die beliebige TransactionId sein.
        public string ZahlungsTransactionId { get; set; }

        public bool IsDownload { get; set; }

        /// <summary>
        /// true if you (not via plenty) actually have to upload an invoice, and not just trust plenty.
        /// </summary>
        public bool IsExterneRechnung { get; set; }

        /// <summary>
        /// true if order comes via amazon and is fulfillment by amazon ("Versand durch Amazon")
        /// </summary>
        public bool IsFulFillmentByMarketplace { get; set; }

        //
        // Summary:
        //     bitte Orginal-Werte aus der Bestellung
        public Waehrung OriginalWaehrung { get; set; }

        [JsonIgnore] public byte[] RechnungsDokument { get; set; }

        [JsonIgnore] public byte[] GutschriftDokument { get; set; }

        //
        // Summary:
        //     bitte Orginal-Werte aus der Bestellung
        public decimal OriginalGesamtkosten { get; set; }

        public int Priorität { get; set; }

        public Anschrift Rechnungsanschrift { get; set; }

        public int ZahlungszielTage { get; set; }

        public DateTime? ZahlungsDatum { get; set; }

        public int? MaxLiefertage { get; set; }

        public bool IsReadOnly { get; set; }

        public byte[] ExterneRechnung { get; set; }

        public string ManuellerMarktplatz { get; set; }

        public string ExterneRechnungDateiErweiterung { get; set; }

        public List<Rechnung> Rechnungen { get; set; }

        public Bestellung()
        {
            Artikel = new List<Artikel>();
            Gutscheine = new List<Gutschein>();
            Zahlungen = new List<Zahlung>();
        }

        public override string ToString()
        {
            return $"Bestellung({WawiId}, {ShopId}, {Bestellnummer}, {Rechnungsnummer})[{Artikel.Implode(", ")}]";
        }

        /// <summary>
        /// Order of checks matters: cancelled wins over everything, then finished. Paid (Paid or
        /// Bezahlt) and sent together count as finished, paid alone as paid, sent alone as sent,
        /// otherwise open.
        /// </summary>
        public GuiStatus GuiBestellStatus
        {
            get
            {
                if (Canceled) { return GuiStatus.Storniert; }

                if (Finished) { return GuiStatus.Abgeschlossen; }

                if (Paid || Bezahlt)
                {
                    if (Send) { return GuiStatus.Abgeschlossen; }
                }

                if (Paid || Bezahlt)
                {
                    return GuiStatus.Bezahlt;
                }

                if (Send)
                {
                    return GuiStatus.Versandt;
                }
                return GuiStatus.Offen;
            }
        }
    }
}
