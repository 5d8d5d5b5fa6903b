/*
 * Converts between the Waehrung enumeration and display symbols, ISO 4217 codes and .NET cultures
 * through three fixed lookup tables. Every lookup falls back to the euro when a value is unknown.
 * ToCultureInfo builds on ToIso, so the ISO table also decides which culture is found.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.Serialization.Json;

namespace Draderel.Common.Interface
{
    public static class WaehrungsUtil
    {
        /// <summary>
        /// Symbol table read by ToCurrencySymbol. Several currencies share a symbol (for example
        /// "kr" and "$"), so a symbol cannot be mapped back to a single Waehrung.
        /// </summary>
        private static readonly ReadOnlyDictionary<Waehrung, string> WaehrungToCurrencySymbol = new ReadOnlyDictionary<Waehrung, string>(new Dictionary<Waehrung, string>()
        {
            { Waehrung.EURO, "€" },
            { Waehrung.WIREURO, "€" },
            { Waehrung.SWISSFRANC, "Fr" },
            { Waehrung.WIRFRANC, "Fr" },
            { Waehrung.DANISHKRONE, "kr" },
            { Waehrung.POUND, "£" },
            { Waehrung.FORINT, "Ft" },
            { Waehrung.YEN, "¥" },
            { Waehrung.YUAN, "¥" },
            { Waehrung.WON, "₩" },
            { Waehrung.MEXPESO, "$" },
            { Waehrung.NORWEGIANKRONE, "kr" },
            { Waehrung.ROMANIANLEU, "lei" },
            { Waehrung.RUSSIANROUBLE, "₽" },
            { Waehrung.SWEDISHKRONA, "kr" },
            { Waehrung.LIRA, "₺" },
            { Waehrung.USDOLLAR, "$" },
            { Waehrung.LEV, "лв" },
            { Waehrung.CZECHKORUNA, "Kč" },
            { Waehrung.LITAS, "€" },
            { Waehrung.ZLOTY, "zł" },
            { Waehrung.CROATIANKUNA, "kn" },
            { Waehrung.AUSTRALIANDOLLAR, "$" },
            { Waehrung.BRASILIANREAL, "R$" },
            { Waehrung.CANADIANDOLLAR, "$" },
            { Waehrung.HONGKONGDOLLAR, "$" },
            { Waehrung.INDONESIANRUPIAH, "Rp" },
            { Waehrung.SHEKEL, "₪" },
            { Waehrung.INDIANRUPEE, "₹" },
            { Waehrung.MALAYSIANRINGGIT, "RM" },
            { Waehrung.NEWZEALANDDOLLAR, "$" },
            { Waehrung.PHILLIPINEPESO, "₱" },
            { Waehrung.SINGAPOREDOLLAR, "$" },
            { Waehrung.BAHT, "฿" },
            { Waehrung.RAND, "R" },
            { Waehrung.VAEDirham, "Dh" },
            { Waehrung.AFGHANI, "؋" },
            { Waehrung.OSTKARIBISCHERDOLLAR, "EC$" },
            { Waehrung.LEK, "Lek" },
            { Waehrung.EGYPTPOUND, "LE" },
            { Waehrung.SERBIANDINAR, "Din." },
            { Waehrung.HRYWNA, "₴" }
        });

        /// <summary>
        /// One ISO code per Waehrung member. ToIso reads this table directly, and ToCultureInfo
        /// reads it through ToIso.
        /// </summary>
        private static readonly ReadOnlyDictionary<Waehrung, string> WaehrungToIso = new ReadOnlyDictionary<Waehrung, string>(new Dictionary<Waehrung, string>()
        {
            { Waehrung.EURO, "EUR" },
            { Waehrung.WIREURO, "CHE" },
            { Waehrung.SWISSFRANC, "CHF" },
            { Waehrung.WIRFRANC, "CHW" },
            { Waehrung.DANISHKRONE, "DKK" },
            { Waehrung.POUND, "GBP" },
            { Waehrung.FORINT, "HUF" },
            { Waehrung.YEN, "JPY" },
            { Waehrung.YUAN, "CNY" },
            { Waehrung.WON, "KRW" },
            { Waehrung.MEXPESO, "MXN" },
            { Waehrung.NORWEGIANKRONE, "NOK" },
            { Waehrung.ROMANIANLEU, "RON" },
            { Waehrung.RUSSIANROUBLE, "RUB" },
            { Waehrung.SWEDISHKRONA, "SEK" },
            { Waehrung.LIRA, "TRY" },
            { Waehrung.USDOLLAR, "USD" },
            { Waehrung.LEV, "BGN" },
            { Waehrung.CZECHKORUNA, "CZK" },
            { Waehrung.LITAS, "LTL" },
            { Waehrung.ZLOTY, "PLN" },
            { Waehrung.CROATIANKUNA, "HRK" },
            { Waehrung.AUSTRALIANDOLLAR, "AUD" },
            { Waehrung.BRASILIANREAL, "BRL" },
            { Waehrung.CANADIANDOLLAR, "CAD" },
            { Waehrung.HONGKONGDOLLAR, "HKD" },
            { Waehrung.INDONESIANRUPIAH, "IDR" },
            { Waehrung.SHEKEL, "ILS" },
            { Waehrung.INDIANRUPEE, "INR" },
            { Waehrung.MALAYSIANRINGGIT, "MYR" },
            { Waehrung.NEWZEALANDDOLLAR, "NZD" },
            { Waehrung.PHILLIPINEPESO, "PHP" },
            { Waehrung.SINGAPOREDOLLAR, "SGD" },
            { Waehrung.BAHT, "THB" },
            { Waehrung.RAND, "ZAR" },
            { Waehrung.VAEDirham, "AED" },
            { Waehrung.AFGHANI, "AFN" },
            { Waehrung.OSTKARIBISCHERDOLLAR, "XCD" },
            { Waehrung.LEK, "ALL" },
            { Waehrung.EGYPTPOUND, "EGP" },
            { Waehrung.SERBIANDINAR, "RSD" },
            { Waehrung.HRYWNA, "UAH" }
        });

        /// <summary>
        /// Reverse table for MapFromIso. Its keys are upper-case and use the default case-sensitive
        /// comparer, which is why the input is upper-cased before lookup. Both "KPW" and "KRW" map
        /// to WON, so the round trip WON → ToIso yields "KRW".
        /// </summary>
        private static readonly ReadOnlyDictionary<string, Waehrung> IsoToWaehrung = new ReadOnlyDictionary<string, Waehrung>(
            new Dictionary<string, Waehrung>()
            {
                {"EUR", Waehrung.EURO},
                {"CHE", Waehrung.WIREURO},
                {"CHF", Waehrung.SWISSFRANC},
                {"CHW", Waehrung.WIRFRANC},
                {"DKK", Waehrung.DANISHKRONE},
                {"GBP", Waehrung.POUND},
                {"HUF", Waehrung.FORINT},
                {"JPY", Waehrung.YEN},
                {"CNY", Waehrung.YUAN},
                {"KPW", Waehrung.WON},
                {"KRW", Waehrung.WON},
                {"MXN", Waehrung.MEXPESO},
                {"NOK", Waehrung.NORWEGIANKRONE},
                {"RON", Waehrung.ROMANIANLEU},
                {"RUB", Waehrung.RUSSIANROUBLE},
                {"SEK", Waehrung.SWEDISHKRONA},
                {"TRY", Waehrung.LIRA},
                {"USD", Waehrung.USDOLLAR},
                {"BGN", Waehrung.LEV},
                {"CZK", Waehrung.CZECHKORUNA},
                {"LTL", Waehrung.LITAS},
                {"PLN", Waehrung.ZLOTY},
                {"HRK", Waehrung.CROATIANKUNA},
                {"AUD", Waehrung.AUSTRALIANDOLLAR},
                {"BRL", Waehrung.BRASILIANREAL},
                {"CAD", Waehrung.CANADIANDOLLAR},
                {"HKD", Waehrung.HONGKONGDOLLAR},
                {"IDR", Waehrung.INDONESIANRUPIAH},
                {"ILS", Waehrung.SHEKEL},
                {"INR", Waehrung.INDIANRUPEE},
                {"MYR", Waehrung.MALAYSIANRINGGIT},
                {"NZD", Waehrung.NEWZEALANDDOLLAR},
                {"PHP", Waehrung.PHILLIPINEPESO},
                {"SGD", Waehrung.SINGAPOREDOLLAR},
                {"THB", Waehrung.BAHT},
                {"ZAR", Waehrung.RAND},
                {"AED", Waehrung.VAEDirham},
                {"AFN", Waehrung.AFGHANI},
                {"XCD", Waehrung.OSTKARIBISCHERDOLLAR},
                {"ALL", Waehrung.LEK},
                {"EGP", Waehrung.EGYPTPOUND},
                {"RSD", Waehrung.SERBIANDINAR},
                {"UAH", Waehrung.HRYWNA}
            });


        /// <summary>
        /// Finds the first specific culture whose region uses the currency's ISO code, or the
        /// current culture if none does. Example: USDOLLAR → "USD", and the first enumerated
        /// specific culture whose RegionInfo reports USD is returned. Each call enumerates all
        /// specific cultures and creates a RegionInfo for each one until a match is found.
        /// </summary>
        public static CultureInfo ToCultureInfo(this Waehrung w)
        {
            // Many cultures use EUR, so a scan would return whichever came first in enumeration
            // order. Pinning de-DE keeps the euro result fixed.
            if (w == Waehrung.EURO)
                return CultureInfo.GetCultureInfo("de-DE");

            foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                // The RegionInfo is created from the culture name, since many cultures share a
                // placeholder LCID that has no region behind it.
                RegionInfo ri = new RegionInfo(ci.Name);
                // For a member missing from the ISO table, ToIso returns "EUR", so the scan
                // returns the first euro culture it meets rather than de-DE.
                if (ri.ISOCurrencySymbol == ToIso(w))
                    return ci;
            }
            // Reached only when no specific culture's region reports this ISO code.
            return CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Unlike ToIso, this is not an extension method. Members without an entry get "€".
        /// </summary>
        public static string ToCurrencySymbol(Waehrung waehrung)
        {
            if (!WaehrungToCurrencySymbol.TryGetValue(waehrung, out string iso))
                iso = "€";
            return iso;
        }

        /// <summary>
        /// Members missing from the table yield "EUR", so the result is always a non-empty code.
        /// </summary>
        public static string ToIso(this Waehrung waehrung)
        {
            if (!WaehrungToIso.TryGetValue(waehrung, out string iso))
                iso = "EUR";
            return iso;
        }

        /// <summary>
        /// Null, empty or whitespace input returns EURO. Otherwise the code is trimmed, upper-cased
        /// and looked up, for example " usd " → "USD" → USDOLLAR. Unknown codes also return EURO,
        /// so callers cannot tell a real "EUR" from unrecognised input.
        /// </summary>
        public static Waehrung MapFromIso(string iso)
        {
            if (string.IsNullOrWhiteSpace(iso))
                return Waehrung.EURO;
            if (!IsoToWaehrung.TryGetValue(iso.Trim().ToUpper(), out Waehrung wae))
                wae = Waehrung.EURO;
            return wae;
        }
    }
}
