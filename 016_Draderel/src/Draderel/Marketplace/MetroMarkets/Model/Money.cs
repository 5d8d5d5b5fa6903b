using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.MetroMarkets.Model
{
    /// <summary>
    /// Geldbetrag auf Basis von Betrag (numerisch) und Währungsinformation
    /// </summary>
    public class Money
    {
        /// <summary>
        /// Betrag
        /// </summary>
        [JsonProperty(PropertyName = "amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Währung (ISO)
        /// </summary>
        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Erzeugt neue Instanz von Money-Objekt als Eingabeschnittstelle für METRO Markets
        /// </summary>
        /// <param name="shop">Der UShop.<see cref="UShop"/></param>
        /// <param name="amount">Der Betrag.</param>
        /// <param name="waehrung">Die Währung.<see cref="Waehrung"/></param>
        public Money(UShop shop, decimal amount, Waehrung waehrung)
        {
            // A failing currency conversion is only logged; the amount is already set and Currency
            // then stays null.
            try
            {
                Amount = amount;
                Currency = WaehrungsUtil.ToIso(waehrung);
            }
            catch(System.Exception e)
            {
                Log.Warning("Money.Money():\r\n" + e.Message, shop);
            }
        }

        /// <summary>
        /// Gibt die aktuelle Instanz als String zurück.
        /// </summary>
        /// <returns><see cref="string"/>.</returns>
        public override string ToString()
        {
            // The amount is printed with the current culture's number formatting.
            return string.Format("{0} {1}", Amount, Currency);
        }
    }
}
