#region Using Directives

using System;
using Draderel.Utils;

#endregion

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Preisanpassungsklasse
    /// </summary>
    public static class Preisanpassung
    {
        #region Öffentliche Methoden und Funktionen

        /// <summary>
        /// Führt Preisanpassung aus
        /// </summary>
        /// <param name="brutto_alt">Fremdpreis</param>
        /// <param name="aufpreis_fix">Fixpreis aufschlag</param>
        /// <param name="aufpreis_prozent">Prozentualer Preisaufschlag</param>
        /// <param name="aufpreis_reihenfolge">Reihenfolge der Aufpreisberechnung ("fix,prozent" oder prozentual zuerst)</param>
        /// <param name="glatt">Geglättet/nicht geglättet</param>
        /// <param name="glatt_endung">Letzte Ziffern des Preises</param>
        /// <param name="glatt_methode">Rundungsmethode ("aufrunden", "abrunden" oder kaufmännisch)</param>
        /// <returns>Neuer Preis</returns>
        public static Decimal berechnen(Double brutto_alt, Double aufpreis_fix, Double aufpreis_prozent, String aufpreis_reihenfolge, Boolean glatt, Int32 glatt_endung, String glatt_methode)
        {
            Decimal value = Convert.ToDecimal(brutto_alt);
            Decimal aufpreisFix = Convert.ToDecimal(aufpreis_fix);
            Decimal aufpreisPercent = Convert.ToDecimal(aufpreis_prozent);
            // Only the exact, case-sensitive text "fix,prozent" puts the fixed surcharge first.
            // Any other text, e.g. "prozent,fix" or "", means percent first, and null throws here.
            AufpreisReihenfolge reihenfolge = aufpreis_reihenfolge.Equals("fix,prozent") ? AufpreisReihenfolge.FixPercent : AufpreisReihenfolge.PercentFix;
            Boolean useGlaetten = glatt;
            Glattziel ziel;
            // Only the endings 99, 95, 50, 49 and 45 are recognised. Any other value, including 0,
            // means X00: rounding without a lowered ending.
            switch (glatt_endung)
            {
                case 99:
                    ziel = Glattziel.X99;
                    break;
                case 95:
                    ziel = Glattziel.X95;
                    break;
                case 50:
                    ziel = Glattziel.X50;
                    break;
                case 49:
                    ziel = Glattziel.X49;
                    break;
                case 45:
                    ziel = Glattziel.X45;
                    break;
                default:
                    ziel = Glattziel.X00;
                    break;
            }
            Rundungsmethode methode;
            // Unknown method texts and null fall to kaufmännisch rounding.
            switch (glatt_methode)
            {
                case "aufrunden":
                    methode = Rundungsmethode.Aufrunden;
                    break;
                case "abrunden":
                    methode = Rundungsmethode.Abrunden;
                    break;
                default:
                    methode = Rundungsmethode.Kaufmännisch;
                    break;
            }
            return PreisBerechnen(value, aufpreisFix, aufpreisPercent, reihenfolge, useGlaetten, ziel, methode);
        }

        /// <summary>
        /// Berechnet Produktpreis mit gegebenem Aufpreis/Rabatt
        /// </summary>
        /// <param name="value">Produktpreis</param>
        /// <param name="aufpreisFix">Fixer Aufpreis</param>
        /// <param name="aufpreisPercent">Prozentualer Aufpreis</param>
        /// <param name="reihenfolge">Reihenfolge zur aufpreisberechnung</param>
        /// <param name="useGlaetten">Preise glätten</param>
        /// <param name="ziel">Glättungsart</param>
        /// <param name="methode">Glättungstyp</param>
        /// <returns>Erhöhter Preis</returns>
        public static Decimal PreisBerechnen(Decimal value, Decimal aufpreisFix, Decimal aufpreisPercent, AufpreisReihenfolge reihenfolge, Boolean useGlaetten, Glattziel ziel, Rundungsmethode methode)
        {
            Decimal original = value;

            // The order changes the result. With 10.00, fixed 2 and 10 percent, FixPercent gives
            // 12 and then 13.20, while PercentFix gives 11 and then 13.00.
            Decimal calculated = value;
            if (reihenfolge == AufpreisReihenfolge.FixPercent)
            {
                calculated = addFix(calculated, aufpreisFix);
                calculated = addPercent(calculated, aufpreisPercent);
            }
            else
            {
                calculated = addPercent(calculated, aufpreisPercent);
                calculated = addFix(calculated, aufpreisFix);
            }

            if (useGlaetten)
            {
                // X00, X99 and X95 round to whole units. X50, X49 and X45 round to halves, so X50
                // ends in .00 or .50.
                Boolean ganzzahl = ziel == Glattziel.X00 || ziel == Glattziel.X99 || ziel == Glattziel.X95;
                switch (methode)
                {
                    case Rundungsmethode.Aufrunden:
                        calculated = aufrunden(calculated, ganzzahl);
                        break;
                    case Rundungsmethode.Abrunden:
                        calculated = abrunden(calculated, ganzzahl);
                        break;
                    default:
                        calculated = kaufmaennischRunden(calculated, ganzzahl);
                        break;
                }
                // The ending is subtracted after rounding. Example with 13.20: X99 rounded up
                // gives 14, then 13.99. X49 rounded up gives 13.5, then 13.49. X49 with
                // kaufmännisch rounding gives 13.00, then 12.99.
                calculated = glaetten(calculated, ziel);
            }

            // A result of zero or less returns the unadjusted input. For example, -100 percent
            // gives 0, so the original price comes back.
            return validate(original, calculated);
        }

        #endregion

        #region Private Methoden und Funktionen

        /// <summary>
        /// Checks, if value was set
        /// </summary>
        /// <param name="original">Original value</param>
        /// <param name="calculated">Calculated value</param>
        /// <returns>Validated number</returns>
        private static Decimal validate(Decimal original, Decimal calculated)
        {
            return calculated > 0 ? calculated : original;
        }

        /// <summary>
        /// Adds an fixed sum to the value
        /// </summary>
        /// <param name="value">Product value</param>
        /// <param name="summand">Fixed sum</param>
        /// <returns>Summand + Value</returns>
        private static Decimal addFix(Decimal value, Decimal summand)
        {
            return value + summand;
        }

        /// <summary>
        /// Adds an fixed percent to the value
        /// </summary>
        /// <param name="value">Product value</param>
        /// <param name="percent">Fixed percent</param>
        /// <returns>Percent @ Value</returns>
        private static Decimal addPercent(Decimal value, Decimal percent)
        {
            if (percent >= 0)
            {
                // Both branches compute value * (100 + percent) / 100. For example, 50 with -20
                // gives 40. A percent below -100 gives a negative price, which validate replaces
                // with the original.
                Decimal erhoehung = (value / 100) * percent;
                return (value + erhoehung);
            }
            else
            {
                return (value * ((100 + percent) / 100));
            }
        }

        /// <summary>
        /// Lowers the rounded value so that it ends with ...99/...49 or ...95/...45
        /// </summary>
        /// <param name="value">Product value</param>
        /// <param name="ziel">Glaettungsziel</param>
        /// <returns>Value</returns>
        private static Decimal glaetten(Decimal value, Glattziel ziel)
        {
            switch (ziel)
            {
                case Glattziel.X99:
                case Glattziel.X49:
                    // 1m / 100 is exactly 0.01 in decimal, so no binary rounding error enters.
                    return value - 1m / 100;
                case Glattziel.X95:
                case Glattziel.X45:
                    return value - 5m / 100;
                default:
                    return value;
            }
        }

        /// <summary>
        /// Rounds up of the given value
        /// </summary>
        /// <param name="value">value to round</param>
        /// <param name="ganzzahl">if true, the value will be rounded to integer; else it will be rounded to half</param>
        /// <returns>rounded value</returns>
        private static Decimal aufrunden(Decimal value, Boolean ganzzahl = true)
        {
            // With halves the value is doubled, ceiled and halved, e.g. 13.20 gives 26.4, then 27,
            // then 13.5.
            return Math.Ceiling(value * (ganzzahl ? 1 : 2)) / (ganzzahl ? 1 : 2);
        }

        /// <summary>
        /// Rounds down the given value
        /// </summary>
        /// <param name="value">value to round</param>
        /// <param name="ganzzahl">if true, the value will be rounded to integer; else it will be rounded to half</param>
        /// <returns>rounded value</returns>
        private static Decimal abrunden(Decimal value, Boolean ganzzahl = true)
        {
            // Example with halves: 13.70 gives 27.4, then 27, then 13.5.
            return Math.Floor(value * (ganzzahl ? 1 : 2)) / (ganzzahl ? 1 : 2);
        }

        /// <summary>
        /// Rounds the given value, kaufmännisch (so that 1.49 -> 1 and 1.5 -> 2)
        /// </summary>
        /// <param name="value">value to round</param>
        /// <param name="ganzzahl">if true, the value will be rounded to integer; else it will be rounded to half</param>
        /// <returns>rounded value</returns>
        private static Decimal kaufmaennischRunden(Decimal value, Boolean ganzzahl = true)
        {
            // AwayFromZero turns 12.5 into 13. The default banker's rounding would give 12.
            return Math.Round(value * (ganzzahl ? 1 : 2), MidpointRounding.AwayFromZero) / (ganzzahl ? 1 : 2);
        }

        #endregion

        /// <summary>
        /// Determines what to do first, when calculating the price with factor and summand
        /// </summary>
        public enum AufpreisReihenfolge
        {
            /// <summary>
            /// First adds summand, then multiplies the value with the factor
            /// </summary>
            FixPercent = 0,
            /// <summary>
            /// First multiplies the value with the factor, then adds summand
            /// </summary>
            PercentFix
        }

        /// <summary>
        /// Determine what polsterung of the price we want
        /// <example>
        /// if current value is 2.10 and we want it raised to 2.49, we need to choose X49
        /// if current value is 1.52 and we want it raised to 1.99, we need to choose X99
        /// </example>
        /// </summary>
        public enum Glattziel
        {
            /// <summary>
            /// No glättung
            /// </summary>
            X00 = 0,
            /// <summary>
            /// Price ends with 99 cents after glättung
            /// </summary>
            X99,
            /// <summary>
            /// Price ends with 95 cents after glättung
            /// </summary>
            X95,
            /// <summary>
            /// Price ends with 50 cents after glättung
            /// </summary>
            X50,
            /// <summary>
            /// Price ends with 49 cents after glättung
            /// </summary>
            X49,
            /// <summary>
            /// Price ends with 45 cents after glättung
            /// </summary>
            X45
        }

        /// <summary>
        /// Determine the rounding of a given price
        /// </summary>
        public enum Rundungsmethode
        {
            /// <summary>
            /// Round the value up
            /// </summary>
            Aufrunden = 0,
            /// <summary>
            /// Round the value down
            /// </summary>
            Abrunden,
            /// <summary>
            /// Round kaufmännisch
            /// </summary>
            Kaufmännisch
        }
    }
}
