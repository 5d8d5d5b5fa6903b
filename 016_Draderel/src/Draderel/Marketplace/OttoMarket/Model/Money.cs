/*
 * Holds an amount together with the currency code that WaehrungsUtil.ToIso returns, as one JSON
 * object with "amount" and "currency" members.
 */
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    public class Money
    {    
        [JsonProperty(PropertyName = "amount")]
        public decimal Amount { get; set; }

        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Amount is set before the currency is converted, so if ToIso throws, the warning is
        /// logged for the shop and Currency stays null while Amount keeps its value.
        /// </summary>
        public Money(UShop shop, decimal amount, Waehrung waehrung)
        {
            try
            {
                Amount = amount;
                Currency = WaehrungsUtil.ToIso(waehrung);
            }
            catch (System.Exception ex)
            {
                Log.Warning("Money.Money():\r\n" + ex.Message, shop);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", Amount, Currency);
        }
    }
}
