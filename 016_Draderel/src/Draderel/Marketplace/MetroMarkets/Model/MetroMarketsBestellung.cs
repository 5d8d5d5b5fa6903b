using Newtonsoft.Json;
using System.Collections.Generic;

namespace Draderel.Marketplace.MetroMarkets.Model
{
    /// <summary>
    /// Bestellung-Query-Typ, enthält Liste an Bestellungen als Result der Such-Query
    /// </summary>
    public class MetroMarketsBestellungQuery
    {
        /// <summary>
        /// Liste aller Bestellungen
        /// </summary>
        [JsonProperty(PropertyName = "items")]
        public List<MetroMarketsBestellungItem> Items { get; set; }

        /// <summary>
        /// Anzahl der Bestellungen insgesamt
        /// </summary>
        [JsonProperty(PropertyName = "totalCount")]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Bestellungs-Item, Suchergebnis-Listeneintrag von Bestellungen
    /// </summary>
    public class MetroMarketsBestellungItem
    {
        /// <summary>
        /// Eindeutige Bestellungs-ID
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// Bestellungsstatus
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public MetroMarketsBestellung.MetroMarketsBestellungStatus Status { get; set; }

        /// <summary>
        /// Erstellungszeitpunkt der Bestellung
        /// </summary>
        [JsonProperty(PropertyName = "createdAt")]
        public string CreatedAt { get; set; }

        /// <summary>
        /// Bearbeitungszeitpunkt der Bestellung
        /// </summary>
        [JsonProperty(PropertyName = "updatedAt")]
        public string UpdatedAt { get; set; }

        /// <summary>
        /// Gibt die aktuelle Instanz als String zurück.
        /// </summary>
        /// <returns><see cref="string"/>.</returns>
        public override string ToString()
        {
            // The timestamps are kept and printed as received strings; they are not parsed.
            return $"{OrderId} ({Status}), created at: {CreatedAt}, updated at: {UpdatedAt}";
        }
    }

    /// <summary>
    /// Payment = Zahlungsart
    /// </summary>
    public class Payment
    {
        /// <summary>
        /// METRO MARKETS payment method codification.
        /// </summary>
        [JsonProperty(PropertyName = "method")]
        public string Method { get; set; }

        /// <summary>
        /// Seller payment reference number for this order. Optional by method.
        /// </summary>
        [JsonProperty(PropertyName = "paymentReference")]
        public string PaymentReference { get; set; }

        /// <summary>
        /// The bank account owner name. Optional by method.
        /// </summary>
        [JsonProperty(PropertyName = "accountHolder")]
        public string AccountHolder { get; set; }

        /// <summary>
        /// The bank name. This is only used when account identification is made by BIC and IBAN. Optional by method.
        /// </summary>
        [JsonProperty(PropertyName = "accountBank")]
        public string AccountBank { get; set; }

        /// <summary>
        /// The bank account BIC. Optional by method.
        /// </summary>
        [JsonProperty(PropertyName = "accountBic")]
        public string AccountBic { get; set; }

        /// <summary>
        /// The bank account IBAN. Optional by method.
        /// </summary>
        [JsonProperty(PropertyName = "accountIban")]
        public string AccountIban { get; set; }

        /// <summary>
        /// The payment due date (formated as yyyy-MM-dd). Optional by method.
        /// </summary>
        [JsonProperty(PropertyName = "dueDate")]
        public string DueDate { get; set; }

        /// <summary>
        /// ISO-8601 Duration formatted amount of time that is allowed for this payment to complete. Optional by method.
        /// </summary>
        [JsonProperty(PropertyName = "dueDuration")]
        public string DueDuration { get; set; }

        /// <summary>
        /// The integrated payment system used for this payment.
        /// </summary>
        [JsonProperty(PropertyName = "paymentSystem")]
        public string PaymentSystem { get; set; }

        /// <summary>
        /// Gibt die aktuelle Instanz als String zurück.
        /// </summary>
        /// <returns><see cref="string"/>.</returns>
        public override string ToString()
        {
            // Only the method is printed; the account and reference fields stay out of log text.
            return "Method: " + Method;
        }
    }

    /// <summary>
    /// Order Tax, Steuern
    /// </summary>
    public class OrderTax
    {
        /// <summary>
        /// Steuersatz
        /// </summary>
        [JsonProperty(PropertyName = "amountTaxRate")]
        public decimal AmountTaxRate { get; set; }

        /// <summary>
        /// Steuerbetrag
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Währung / ISO-Code
        /// </summary>
        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Gibt die aktuelle Instanz als String zurück.
        /// </summary>
        /// <returns><see cref="string"/>.</returns>
        public override string ToString()
        {
            // The currency is shown next to the rate as well as next to the amount.
            return $"AmountTaxRate: {AmountTaxRate} {Currency}, Amount: {Amount} {Currency}";
        }
    }
}
