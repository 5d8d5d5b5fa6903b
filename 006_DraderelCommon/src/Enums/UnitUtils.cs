/*
 * Converts amounts between units of the same kind (volume, mass, length, area, cubic volume) and
 * splits a unit off a text value. Every unit is described in BaseUnits as a multiple of the
 * smallest unit of its kind. Convert finds both units there, rejects pairs whose base units
 * differ, and scales by the ratio of their factors. A failure is logged and Convert returns 0.
 * TryGetUnitFromString gets the matching unit text and unit from Grundpreis.FindMapping and
 * removes that text from the input, leaving the value part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Enums
{
    public static class UnitUtils
    {
        /// <summary>
        /// Each entry says how many BaseUnit one Unit holds, for example Gramm = 1000 MilliGramm.
        /// Convert looks entries up with Single, so each unit must appear exactly once. A missing
        /// or duplicated unit makes the lookup throw.
        /// </summary>
        public static IReadOnlyList<UnitHelper> BaseUnits { get; } = new List<UnitHelper>
        {
            new UnitHelper { Unit = Unit.Milliliter, BaseUnit = Unit.Milliliter, Faktor = 1.0f, FinalUnit = Unit.Liter },
            new UnitHelper { Unit = Unit.ZentiLiter, BaseUnit = Unit.Milliliter, Faktor = 10f, FinalUnit = Unit.Liter },
            new UnitHelper { Unit = Unit.DeziLiter, BaseUnit = Unit.Milliliter, Faktor = 100f, FinalUnit = Unit.Liter },
            new UnitHelper { Unit = Unit.Liter, BaseUnit = Unit.Milliliter, Faktor = 1000f, FinalUnit = Unit.Liter },
            new UnitHelper { Unit = Unit.MilliGramm, BaseUnit = Unit.MilliGramm, Faktor = 1f, FinalUnit = Unit.KiloGramm },
            new UnitHelper { Unit = Unit.Gramm, BaseUnit = Unit.MilliGramm, Faktor = 1000f, FinalUnit = Unit.KiloGramm },
            new UnitHelper { Unit = Unit.KiloGramm, BaseUnit = Unit.MilliGramm, Faktor = 1000000f, FinalUnit = Unit.KiloGramm },
            new UnitHelper { Unit = Unit.MilliMeter, BaseUnit = Unit.MilliMeter, Faktor = 1f, FinalUnit = Unit.Meter },
            new UnitHelper { Unit = Unit.ZentiMeter, BaseUnit = Unit.MilliMeter, Faktor = 10f, FinalUnit = Unit.Meter },
            new UnitHelper { Unit = Unit.Dezimeter, BaseUnit = Unit.MilliMeter, Faktor = 100f, FinalUnit = Unit.Meter },
            new UnitHelper { Unit = Unit.Meter, BaseUnit = Unit.MilliMeter, Faktor = 1000f, FinalUnit = Unit.Meter },
            new UnitHelper { Unit = Unit.KiloMeter, BaseUnit = Unit.MilliMeter, Faktor = 1000000f, FinalUnit = Unit.Meter },
            new UnitHelper { Unit = Unit.QuadratMilliMeter, BaseUnit = Unit.QuadratMilliMeter, Faktor = 1f, FinalUnit = Unit.QuadratMeter },
            new UnitHelper { Unit = Unit.QuadratZentiMeter, BaseUnit = Unit.QuadratMilliMeter, Faktor = 100f, FinalUnit = Unit.QuadratMeter },
            new UnitHelper { Unit = Unit.QuadratDeziMeter, BaseUnit = Unit.QuadratMilliMeter, Faktor = 10000f, FinalUnit = Unit.QuadratMeter },
            new UnitHelper { Unit = Unit.QuadratMeter, BaseUnit = Unit.QuadratMilliMeter, Faktor = 1000000f, FinalUnit = Unit.QuadratMeter },
            new UnitHelper { Unit = Unit.KubikMilliMeter, BaseUnit = Unit.KubikMilliMeter, Faktor = 1f, FinalUnit = Unit.KubikMeter },
            new UnitHelper { Unit = Unit.KubikZentiMeter, BaseUnit = Unit.KubikMilliMeter, Faktor = 1000f, FinalUnit = Unit.KubikMeter },
            new UnitHelper { Unit = Unit.KubikDeziMeter, BaseUnit = Unit.KubikMilliMeter, Faktor = 1000000f, FinalUnit = Unit.KubikMeter },
            new UnitHelper { Unit = Unit.KubikMeter, BaseUnit = Unit.KubikMilliMeter, Faktor = 1000000000f, FinalUnit = Unit.KubikMeter }
        };

        public static double Convert(Unit from, Unit to, double value)
        {
            // Equal units return at once, before any table lookup. So even a unit with no entry,
            // such as Unknown to Unknown, gives back the input unchanged.
            if (from == to)
            {
                return value;
            }

            // Values within ±1e-15 are returned as they are, without a lookup. Such a value
            // therefore comes back without a warning even for units that could not be converted.
            if (value is > -0.000000000000001 and < 0.000000000000001)
            {
                return value;
            }

            var erg = 0.0;

            try
            {
                // Single throws for a unit with no entry, such as Unit.Unknown. The catch below
                // turns this into a logged warning and a result of 0.
                var baseFrom = BaseUnits.Single(baseUnit => baseUnit.Unit == from);
                var baseTo = BaseUnits.Single(baseUnit => baseUnit.Unit == to);
                // Liter has base Milliliter and KubikDeziMeter has base KubikMilliMeter. A Liter
                // to KubikDeziMeter request therefore throws here, even though the two are the
                // same amount.
                if (baseFrom.BaseUnit != baseTo.BaseUnit)
                {
                    throw new NotSupportedException($"Die Einheiten {from} und {to} haben nicht die gleichen Basiseinheiten.");
                }

                // Example: 2.5 Liter to ZentiLiter is 2.5 * 1000 / 10 = 250. Faktor is a float, so
                // large factors such as 1000000000f for KubikMeter carry float precision into the
                // double result.
                erg = value * baseFrom.Faktor / baseTo.Faktor;
            }
            catch (Exception exc)
            {
                // The exception is not passed on. The caller receives 0.0 and cannot tell it from
                // a real result of zero.
                Log.Warning(exc);
            }

            return erg;
        }

        /// <summary>
        /// Returns true with the unit and the remaining text when a mapping is found. On null or
        /// empty input, on no match, or on an error, it returns false with Unit.Unknown and null.
        /// </summary>
        public static bool TryGetUnitFromString(string valueWithUnit, out Unit unit, out string valueWihoutUnit)
        {
            unit = Unit.Unknown;
            valueWihoutUnit = null;
            if (valueWithUnit.IsNullOrEmpty())
            {
                return false;
            }

            try
            {
                // A mapping counts as found only if the matched text has content and the unit is
                // not the enum's default value.
                var kvp = Grundpreis.FindMapping(valueWithUnit);
                if (kvp.Key.HasContent() && kvp.Value != default(Unit))
                {
                    unit = kvp.Value;
                    // Key is used as a regular-expression pattern, not as literal text, and every
                    // case-insensitive match is removed. For example, if Key were "kg", then "1,5
                    // KG" would become "1,5". An invalid pattern throws and ends in the catch
                    // below.
                    valueWihoutUnit = Regex.Replace(valueWithUnit, kvp.Key, string.Empty, RegexOptions.IgnoreCase).Trim();
                    return true;
                }
            }
            catch (Exception exc)
            {
                Log.Warning(exc);
                // The unit is set before Regex.Replace runs, so a failing Replace would otherwise
                // leave the unit assigned while the method returns false.
                unit = Unit.Unknown;
                valueWihoutUnit = null;
            }

            return false;
        }
    }
}
