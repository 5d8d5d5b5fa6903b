using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Addon.Currency
{
    /// <summary>
    /// Exchange rates of the currencies the marketplaces sell in. A rate is stored in tKurs (UKurs) as units of the
    /// currency per euro and fetched from the daily reference rates of the European Central Bank (RatesUrl).
    /// As an add-on it converts an article's prices into its first supported currency.
    /// </summary>
    public class Converter : AddonConnector
    {
        public Converter(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
        {
        }

        /// <summary>The prices, given in the ERP's default currency, in the article's first supported currency.</summary>
        public override void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel)
        {
            var ziel = artikel.SupportedWaehrungen[0];
            artikel.Preis = Convert(unicorn, artikel.Preis, ziel, wawi, Shop);
            artikel.PreisReduziert = Convert(unicorn, artikel.PreisReduziert, ziel, wawi, Shop);
            artikel.PreisUvp = Convert(unicorn, artikel.PreisUvp, ziel, wawi, Shop);
            artikel.Preise[ziel] = artikel.Preis;
        }

        /// <summary>The daily euro reference rates (XML, Cube currency="USD" rate="1.08").</summary>
        public static string RatesUrl { get; set; } = "https://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml";

        /// <summary>Fetches the current rate of the currency and stores it.</summary>
        public static void UpdateKurs(DatabaseConnector unicorn, Waehrung waehrung)
        {
            var iso = WaehrungsUtil.ToIso(waehrung);
            if (iso == "EUR")
            {
                UKurs.SetKurs(unicorn, waehrung, 1m);
                return;
            }

            string xml;
            using (var client = new WebClient())
            {
                xml = client.DownloadString(RatesUrl);
            }

            var rate = ReadRate(xml, iso);
            if (rate == null)
            {
                Log.Warning($"Converter.UpdateKurs(): no rate for {iso}");
                return;
            }

            UKurs.SetKurs(unicorn, waehrung, rate.Value);
        }

        /// <summary>The rate (units per euro) of the ISO currency in the ECB reference rate document, or null.</summary>
        public static decimal? ReadRate(string xml, string iso)
        {
            var cube = XDocument.Parse(xml).Descendants()
                .FirstOrDefault(e => e.Name.LocalName == "Cube" && (string)e.Attribute("currency") == iso);
            if (cube == null)
                return null;
            return decimal.Parse((string)cube.Attribute("rate"), NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        /// <summary>Units of the currency per euro; fetched when none is stored yet.</summary>
        private static decimal GetKurs(DatabaseConnector unicorn, Waehrung waehrung)
        {
            if (WaehrungsUtil.ToIso(waehrung) == "EUR")
                return 1m;
            var kurs = UKurs.GetKurs(unicorn, waehrung);
            if (kurs <= 0)
            {
                UpdateKurs(unicorn, waehrung);
                kurs = UKurs.GetKurs(unicorn, waehrung);
            }
            return kurs;
        }

        /// <summary>The price given in the currency, in euros (unchanged when no rate is known).</summary>
        public static decimal ConvertToEuro(DatabaseConnector unicorn, decimal preis, Waehrung waehrung, DatabaseConnector wawi, UShop shop)
        {
            var kurs = GetKurs(unicorn, waehrung);
            if (kurs <= 0)
            {
                Log.Warning($"Converter.ConvertToEuro(): no rate for {waehrung}", shop);
                return preis;
            }
            return preis / kurs;
        }

        /// <summary>
        /// The price given in the source currency (by default the ERP's default currency) in the target currency
        /// (unchanged when a rate is missing).
        /// </summary>
        public static decimal Convert(DatabaseConnector unicorn, decimal preis, Waehrung ziel, DatabaseConnector wawi, UShop shop, Waehrung? quelle = null)
        {
            var von = quelle ?? WaehrungsUtil.MapFromIso(TWaehrung.GetDefault(wawi)?.EAMapping);
            if (von == ziel)
                return preis;

            var vonKurs = GetKurs(unicorn, von);
            var zielKurs = GetKurs(unicorn, ziel);
            if (vonKurs <= 0 || zielKurs <= 0)
            {
                Log.Warning($"Converter.Convert(): no rate for {von} or {ziel}", shop);
                return preis;
            }
            return preis / vonKurs * zielKurs;
        }
    }
}
