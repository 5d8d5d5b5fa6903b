/*
 * Carries one tax entry of an order as read from JSON: a tax rate, an amount and a single currency
 * code.
 */
using System.Diagnostics.CodeAnalysis;
using Draderel.Common;
using Draderel.Common.Exceptions;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Newtonsoft.Json;


namespace Draderel.Marketplace.OttoMarket.Model
{
    public class OrderTax
    {
        [JsonProperty(PropertyName = "amountTaxRate")]
        public decimal AmountTaxRate { get; set; }

        [JsonProperty(PropertyName = "amount")]
        public decimal Amount { get; set; }

        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }

        public override string ToString()
        {
            // The one Currency value is printed after both the rate and the amount, so a rate of
            // 19 and an amount of 3.80 in EUR read "AmountTaxRate: 19 EUR, Amount: 3.80 EUR".
            return string.Format("AmountTaxRate: {0} {1}, Amount: {2} {3}",
                AmountTaxRate, Currency, Amount, Currency);
        }
    }
}
