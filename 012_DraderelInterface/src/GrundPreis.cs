/*
 * Turns a free-text unit description and a quantity into a base-price record made of a Unit and a
 * Volume, and renders a price as text for that base quantity. Create lowercases the text, takes
 * the unit letters with GetUnit and the first number with GetUnitNumber, and multiplies that
 * number into the volume. It then rejects packaging, time and similar units through IsValid and
 * resolves what is left to a Unit through MapUnit. MapUnit reads the static dictionary that the
 * static constructor fills once through InitMapping, taking an exact hit first and otherwise the
 * best MyStringComparer score. GetCompleteString divides a price by Volume, scales it by
 * UnitMultiForBezug and appends the currency text and the abbreviation from GetEinheitAbkürzung.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Draderel.Utils;

namespace Draderel.Interface
{
    /// <summary>
    /// Only the instance state, Unit and Volume, is serialised. Static fields are not, so the
    /// mapping always comes from the static constructor in the running process.
    /// </summary>
    [Serializable]
    public class Grundpreis
    {
        /// <summary>
        /// Shared lookup from lowercased unit text to Unit. It is written only by InitMapping
        /// during static construction and only read afterwards, by MapUnit under a lock.
        /// </summary>
        private static Dictionary<string, Unit> mapping;

        /// <summary>
        /// The static constructor runs once, before the first use of the class, so the mapping is
        /// complete before any Create call reaches MapUnit.
        /// </summary>
        static Grundpreis()
        {
            mapping = new Dictionary<string, Unit>();
            InitMapping();
        }

        #region Properties

        /// <summary>
        /// Gibt die Einheit des Grundpreises an.
        /// z.B. bei 6,94 EUR / 100 ml
        /// 
        /// Hier "0" für Milliliter
        /// </summary>
        public Unit Unit { get; private set; }

        /// <summary>
        /// Gibt das Volumen an auf welches sich der Grundpreis bezieht.
        /// 
        /// z.B. bei 6,94 EUR / 100 ml
        /// 
        /// Hier "100" als Volumen
        /// </summary>
        public double Volume { get; private set; }

        /// <summary>
        /// The price is quoted per 100 units only when Volume lies strictly between 100 and 1000,
        /// and per single unit otherwise. For example, 250 gives 100, while 100, 1000 and 50 each
        /// give 1.
        /// </summary>
        public int UnitMultiForBezug
        {
            get
            {
                if (1000 > Volume && Volume > 100)
                    return 100;
                return 1;
            }
        }

        #endregion


        /// <summary>
        /// Volume must be non-zero. Double division does not throw, so a Volume of 0 yields an
        /// infinite or NaN price in the text instead of an exception. Example: a price of 5 with
        /// Volume 250 ml gives 5 / 250 = 0.02, times 100 = 2, so the result reads as 2, then the
        /// currency text, then " / 100ml".
        /// </summary>
        public string GetCompleteString(decimal preis, Waehrung waehrung)
        {
            // Preis berechnen
            double _preis = (double)preis;

            // 1.) Abkürzung der Einheit bestimmen
            string _einheit = GetEinheitAbkürzung();
            // When no abbreviation is known for the Unit, the name of the enum member is used as
            // the unit text.
            if (!TextUtils.HasContent(_einheit))
                _einheit = Unit.ToString();

            // This reduces the price to the price of one single unit of Volume, for example 6.94 /
            // 100 = 0.0694 per ml.
            _preis /= Volume;

            // This scales the single-unit price back up to the reference quantity. The same
            // multiplier is printed before the unit below, so the number and the label stay
            // consistent.
            if (UnitMultiForBezug > 1)
                _preis *= UnitMultiForBezug;

            // 2.) Preisstring zusammenbauen
            return $"{_preis}{WaehrungsUtil.ToIso(waehrung)} / {(UnitMultiForBezug > 1 ? UnitMultiForBezug.ToString() : string.Empty)}{_einheit}";
        }

        #region Statics

        /// <summary>
        /// Liefert ein neues Grundpreis Entity
        /// von einer Einheitsbeschreibung wie z.B. 100 ml
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="volume"></param>
        /// <returns></returns>
        public static Grundpreis Create(string unit, double volume)
        {
            // The text is lowercased and trimmed before any parsing, because the mapping keys, the
            // exponent forms and the IsValid words are all compared in lowercase. A null unit
            // throws here, since ToLower is called on it.
            unit = unit.ToLower().Trim();

            if (TextUtils.HasContent(unit))
            {
                // 2.) Hier muss die Einheit und ihre Maßeinheit entfernt werden.
                // Bleibt nur die Zahl übrig

                // z.B. ml --> ml weg
                string onlyUnit = GetUnit(unit).Trim();

                // z.B. ml --> 1
                double? unitValueNumber = GetUnitNumber(unit);

                // Corrects volume if its has a dimension like cm^3 --> also "1"
                if (unitValueNumber.HasValue && char.IsLetter(unit[0]))
                {
                    // A whole-text unit such as "cm^2" makes GetUnitNumber read the exponent 2 as
                    // a quantity. That number is reset to 1 so the volume is not doubled or
                    // tripled. The check only applies when the text starts with a letter and
                    // GetUnit returned one of these normalised forms, as for a bare squared
                    // or cubed unit.
                    if (onlyUnit.Equals("mm2") || onlyUnit.Equals("cm2") || onlyUnit.Equals("dm2") || onlyUnit.Equals("m2") || onlyUnit.Equals("mm3") || onlyUnit.Equals("cm3") || onlyUnit.Equals("dm3") || onlyUnit.Equals("m3"))
                        unitValueNumber = 1;
                }

                // The parsed number scales the given volume and is rounded to four decimals, with
                // midpoint values rounded away from zero. Example: "0,5l" with volume 2 gives 2 ×
                // 0.5 = 1. "250 ml" with volume 1 gives 250. When no number is found, the volume
                // is left as passed.
                if (unitValueNumber.HasValue)
                    volume = Math.Round((volume * (double)unitValueNumber.Value),4,MidpointRounding.AwayFromZero);

                // The trimmed unit text is checked against the excluded words before it is mapped.
                // A purely numeric text such as "100" reaches this point with an empty unit text,
                // passes IsValid and is then mapped by best score in MapUnit.
                if (IsValid(onlyUnit))
                    return new Grundpreis()
                    {
                        Unit = MapUnit(onlyUnit),
                        Volume = volume
                    };
            }
            // Null is returned both for text without content and for unit text that IsValid
            // rejects.
            return null;
        }

        /// <summary>
        /// The exact comparisons run first. Without them, the scan below would stop at a spaced
        /// exponent digit and return only "m" or "cm", losing the power.
        /// </summary>
        private static string GetUnit(string unit)
        {
            // Each group accepts the digit, caret, superscript and spaced spellings of one power.
            // It returns the compact form, which is also a mapping key and is the form Create
            // checks for its exponent reset.
            if (unit.Trim().ToLower().Equals("mm2") || unit.Trim().ToLower().Equals("mm^2") || unit.Trim().ToLower().Equals("mm²") || unit.Trim().ToLower().Equals("mm 2") || unit.Trim().ToLower().Equals("mm ²") || unit.Trim().ToLower().Equals("mm ^2") || unit.Trim().ToLower().Equals("mm^ 2") || unit.Trim().ToLower().Equals("mm ^ 2"))
                return "mm2";

            if (unit.Trim().ToLower().Equals("cm2") || unit.Trim().ToLower().Equals("cm^2") || unit.Trim().ToLower().Equals("cm²") || unit.Trim().ToLower().Equals("cm 2") || unit.Trim().ToLower().Equals("cm ²") || unit.Trim().ToLower().Equals("cm ^2") || unit.Trim().ToLower().Equals("cm^ 2") || unit.Trim().ToLower().Equals("cm ^ 2"))
                return "cm2";

            if (unit.Trim().ToLower().Equals("dm2") || unit.Trim().ToLower().Equals("dm^2") || unit.Trim().ToLower().Equals("dm²") || unit.Trim().ToLower().Equals("dm 2") || unit.Trim().ToLower().Equals("dm ²") || unit.Trim().ToLower().Equals("dm ^2") || unit.Trim().ToLower().Equals("dm^ 2") || unit.Trim().ToLower().Equals("dm ^ 2"))
                return "dm2";

            if (unit.Trim().ToLower().Equals("m2") || unit.Trim().ToLower().Equals("m^2") || unit.Trim().ToLower().Equals("m²") || unit.Trim().ToLower().Equals("m 2") || unit.Trim().ToLower().Equals("m ²") || unit.Trim().ToLower().Equals("m ^2") || unit.Trim().ToLower().Equals("m^ 2") || unit.Trim().ToLower().Equals("m ^ 2"))
                return "m2";

            if (unit.Trim().ToLower().Equals("mm3") || unit.Trim().ToLower().Equals("mm^3") || unit.Trim().ToLower().Equals("mm³") || unit.Trim().ToLower().Equals("mm 3") || unit.Trim().ToLower().Equals("mm ³") || unit.Trim().ToLower().Equals("mm ^3") || unit.Trim().ToLower().Equals("mm^ 3") || unit.Trim().ToLower().Equals("mm ^ 3"))
                return "mm3";

            if (unit.Trim().ToLower().Equals("cm3") || unit.Trim().ToLower().Equals("cm^3") || unit.Trim().ToLower().Equals("cm³") || unit.Trim().ToLower().Equals("cm 3") || unit.Trim().ToLower().Equals("cm ³") || unit.Trim().ToLower().Equals("cm ^3") || unit.Trim().ToLower().Equals("cm^ 3") || unit.Trim().ToLower().Equals("cm ^ 3"))
                return "cm3";

            if (unit.Trim().ToLower().Equals("dm3") || unit.Trim().ToLower().Equals("dm^3") || unit.Trim().ToLower().Equals("dm³") || unit.Trim().ToLower().Equals("dm 3") || unit.Trim().ToLower().Equals("dm ³") || unit.Trim().ToLower().Equals("dm ^3") || unit.Trim().ToLower().Equals("dm^ 3") || unit.Trim().ToLower().Equals("dm ^ 3"))
                return "dm3";

            if (unit.Trim().ToLower().Equals("m3") || unit.Trim().ToLower().Equals("m^3") || unit.Trim().ToLower().Equals("m³") || unit.Trim().ToLower().Equals("m 3") || unit.Trim().ToLower().Equals("m ³") || unit.Trim().ToLower().Equals("m ^3") || unit.Trim().ToLower().Equals("m^ 3") || unit.Trim().ToLower().Equals("m ^ 3"))
                return "m3";

            // Holt sich die Einheit aus einem String
            // Beispiel: der String "100ml" wird zu "ml"
            char[] chars = unit.ToCharArray();
            // This is the index of the first character that is not a digit, comma or period.
            // Spaces count, so "100 ml" starts at the space and yields " ml", which Create trims.
            int first_Char_Index = -1;
            // This defaults to the text length, so a unit that runs to the end of the text is
            // taken whole.
            int first_Num_Index_after_Char = chars.Length;
            // Trace for "100cm3": indexes 0 to 2 are digits seen before any unit character and are
            // skipped. Index 3 'c' sets the start. Index 5 '3' follows 'm' and ends the text, so
            // it counts as an exponent and the result is "cm3". For "m25" the '2' is followed by a
            // digit, so the scan stops there and gives "m".
            for (int i = 0; i < chars.Length; i++)
            {
                // Digits seen before the first unit character fall through both branches and are
                // ignored, which drops a leading quantity from the unit text.
                if (chars[i] < '0' || '9' < chars[i])
                {
                    // Found a Char, ignoring . or ,
                    if (first_Char_Index < 0 && chars[i] != ',' && chars[i] != '.')
                        first_Char_Index = i;
                }
                else if (first_Char_Index >= 0)
                {
                    // An exponent 2 or 3 right after "m" or "^", as in "100cm3", belongs to the unit.
                    if ((chars[i] == '2' || chars[i] == '3') && (chars[i - 1] == 'm' || chars[i - 1] == '^') && (i + 1 == chars.Length || chars[i + 1] < '0' || '9' < chars[i + 1]))
                        continue;
                    // the first Number after the unit, e.g. "ml 100"
                    first_Num_Index_after_Char = i;
                    // The scan stops at the first digit after the unit, so "ml 100" gives "ml ",
                    // while "2 m2" keeps its exponent and gives " m2".
                    break;
                }
            }

            // This yields an empty string when no unit character was found, as for "100" or "1,5".
            // The other two comparisons keep the Substring bounds within the text.
            if (0 > first_Char_Index || first_Char_Index >= first_Num_Index_after_Char || first_Num_Index_after_Char > chars.Length)
                return String.Empty;
            // The result keeps any inner or leading spaces between the start and the stop index.
            // Callers trim it.
            string result = unit.Substring(first_Char_Index, first_Num_Index_after_Char - first_Char_Index);
            return result;
        }

        private static double? GetUnitNumber(string unit)
        {
            // '.' is turned into ',' so "1.5" and "1,5" are read the same way. The number is
            // parsed with ',' as the decimal separator in every culture.
            unit = unit.Replace('.', ',');
            // Holt sich die Zahl aus einem String
            // Beispiel: der String "1l" wird zu ['1', 'l']
            char[] chars = unit.ToCharArray();
            // This stays at -1 until the first digit or comma. Because every period has already
            // been replaced, a comma is the only separator to look for.
            int first_Num_Index = -1;
            // This defaults to the text length, so a number that ends the text is taken whole.
            int first_Char_Index_after_Num = chars.Length;
            // Only the first run of digits and commas is read. Letters before it are skipped, so
            // "ml 100" gives 100 and "2 m2" gives 2, and the run stops at the space.
            for (int i = 0; i < chars.Length; i++)
            {
                // A leading comma also starts a number run, so ",5l" reads ",5", which parses as
                // 0.5.
                if ('0' <= chars[i] && chars[i] <= '9' || chars[i] == ',')
                {
                    // Found a Number
                    if (first_Num_Index < 0)
                        first_Num_Index = i;
                }
                else
                {
                    // The first non-number character after the run ends the scan. Non-number
                    // characters before the run do not.
                    if (first_Num_Index >= 0)
                    {
                        // the first Char after Number:
                        first_Char_Index_after_Num = i;
                        // Any later numbers, such as an exponent in "cm3" after a leading
                        // quantity, are not considered.
                        break;
                    }

                }
            }

            // This guards the Substring call. It holds only when a run was found.
            if (0 <= first_Num_Index && first_Num_Index < first_Char_Index_after_Num
                 && first_Char_Index_after_Num <= chars.Length)
            {
                // For "1,5l" this takes "1,5".
                string NumberString = unit.Substring(first_Num_Index, first_Char_Index_after_Num - first_Num_Index);
                // Parse failures are swallowed here, so malformed numbers behave like a missing
                // number.
                try
                {
                    // Commas are turned back into periods for the invariant culture. "1,5" becomes
                    // "1.5" and gives 1.5, while "1.000,5" becomes "1.000.5", throws
                    // FormatException and leads to null.
                    return Double.Parse(NumberString.Replace(',', '.'), CultureInfo.InvariantCulture);
                }
                catch (ArgumentException)
                {
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
            }

            // Null means no digit was found or parsing failed. Create then uses the volume
            // unchanged.
            return null;
        }

        /// <summary>
        /// The unit text is rejected when it contains any of the listed words as a substring,
        /// anywhere in the text. Order does not change the result, because every match returns
        /// false and a longer word that contains a shorter listed word is already caught by the
        /// shorter one. Text that matches none of the words, including an empty string, is
        /// accepted.
        /// </summary>
        private static bool IsValid(string unit)
        {
            if (unit.Contains("paar"))
                return false;
            if (unit.Contains("paare"))
                return false;

            if (unit.Contains("teile"))
                return false;
            if (unit.Contains("teil"))
                return false;

            if (unit.Contains("rolle"))
                return false;
            if (unit.Contains("rollen"))
                return false;

            if (unit.Contains("eimer"))
                return false;

            if (unit.Contains("löffel"))
                return false;

            if (unit.Contains("kelle"))
                return false;
            if (unit.Contains("kellen"))
                return false;

            if (unit.Contains("glas"))
                return false;
            if (unit.Contains("gläser"))
                return false;
            if (unit.Contains("glaser"))
                return false;
            if (unit.Contains("glaeser"))
                return false;
            if (unit.Contains("gl&auml;ser"))
                return false;

            if (unit.Contains("flasche"))
                return false;
            if (unit.Contains("flaschen"))
                return false;

            if (unit.Contains("blister"))
                return false;

            if (unit.Contains("palette"))
                return false;
            if (unit.Contains("paletten"))
                return false;

            if (unit.Contains("karton"))
                return false;
            if (unit.Contains("kartons"))
                return false;
            if (unit.Contains("kartonagen"))
                return false;

            if (unit.Contains("paket"))
                return false;
            if (unit.Contains("pakete"))
                return false;

            if (unit.Contains("päckchen"))
                return false;
            if (unit.Contains("packchen"))
                return false;
            if (unit.Contains("paeckchen"))
                return false;
            if (unit.Contains("p&auml;ckchen"))
                return false;

            if (unit.Contains("vpe"))
                return false;
            if (unit.Contains("vpe."))
                return false;
            if (unit.Contains("verpackungseinheit"))
                return false;
            if (unit.Contains("verpackungs einheit"))
                return false;
            if (unit.Contains("verpackungseinheiten"))
                return false;
            if (unit.Contains("verpackungs einheiten"))
                return false;
            if (unit.Contains("packing unit"))
                return false;
            if (unit.Contains("packaging unit"))
                return false;
            if (unit.Contains("packing units"))
                return false;
            if (unit.Contains("packaging units"))
                return false;

            if (unit.Contains("stunde"))
                return false;
            if (unit.Contains("stunden"))
                return false;
            if (unit.Contains("minute"))
                return false;
            if (unit.Contains("minuten"))
                return false;
            if (unit.Contains("sekunde"))
                return false;
            if (unit.Contains("sekunden"))
                return false;
            if (unit.Contains("tag"))
                return false;
            if (unit.Contains("tage"))
                return false;
            if (unit.Contains("day"))
                return false;
            if (unit.Contains("days"))
                return false;
            if (unit.Contains("woche"))
                return false;
            if (unit.Contains("wochen"))
                return false;
            if (unit.Contains("week"))
                return false;
            if (unit.Contains("weeks"))
                return false;
            if (unit.Contains("monat"))
                return false;
            if (unit.Contains("monate"))
                return false;
            if (unit.Contains("month"))
                return false;
            if (unit.Contains("months"))
                return false;            
            if (unit.Contains("jahr"))
                return false;
            if (unit.Contains("jahre"))
                return false;
            if (unit.Contains("year"))
                return false;
            if (unit.Contains("years"))
                return false;

            // Being a substring test, this rejects every unit text that contains the letter h at
            // all, for example "hour" or "hr".
            if (unit.Contains("h"))
                return false;
            if (unit.Contains("hour"))
                return false;
            if (unit.Contains("hr"))
                return false;
            // Any text containing "at" is rejected unless it also contains "quadrat". This lets
            // "quadratmeter", "meterimquadrat" and similar area spellings through.
            if (unit.Contains("at") && !unit.Contains("quadrat"))
                return false;           
            // This rejects every text containing "ae", which includes transliterated spellings
            // such as "glaeser" and "paeckchen".
            if (unit.Contains("ae"))
                return false;
            if (unit.Contains("arbeitseinheit"))
                return false;
            if (unit.Contains("arbeits einheit"))
                return false;
            if (unit.Contains("arbeits einheiten"))
                return false;
            if (unit.Contains("arbeitseinheiten"))
                return false;
            if (unit.Contains("work unit"))
                return false;
            if (unit.Contains("working unit"))
                return false;
            // This catches every text with "wo" in it, so all the "woche" and "wochentag" forms
            // below are already rejected here.
            if (unit.Contains("wo"))
                return false;
            if (unit.Contains("wochentag"))
                return false;
            if (unit.Contains("wochen tag"))
                return false;
            if (unit.Contains("wochentage"))
                return false;
            if (unit.Contains("wochen tage"))
                return false;
            // This rejects any text containing "wt".
            if (unit.Contains("wt"))
                return false;
            if (unit.Contains("arbeitstag"))
                return false;
            if (unit.Contains("arbeits tag"))
                return false;
            if (unit.Contains("arbeitstage"))
                return false;
            if (unit.Contains("arbeits tage"))
                return false;
            if (unit.Contains("viertelstunde"))
                return false;
            if (unit.Contains("zehnminuten"))
                return false;
            if (unit.Contains("viertel stunde"))
                return false;
            if (unit.Contains("zehn minuten"))
                return false;
            // Every text containing "einheit" is rejected here, including all the compound
            // "arbeitseinheit" and "verpackungseinheit" forms.
            if (unit.Contains("einheit"))
                return false;
            if (unit.Contains("einheiten"))
                return false;
            // Every text containing "unit" is rejected, which also covers "work unit", "packing
            // unit" and their plurals.
            if (unit.Contains("unit"))
                return false;
            if (unit.Contains("units"))
                return false;


            // Only text that matched none of the words reaches MapUnit.
            return true;
        }

        /// <summary>
        /// Any text always resolves to some Unit and never fails. Because InitMapping fills the
        /// mapping in the static constructor, the dictionary is never empty here.
        /// </summary>
        private static Unit MapUnit(string unitName)
        {
            // Locking the shared static dictionary serialises lookups from concurrent Create
            // calls.
            lock (mapping)
            {
                // An exact key hit is returned without scoring, so the common spellings avoid the
                // comparer.
                if (mapping.ContainsKey(unitName))
                {
                    return mapping[unitName];
                }

                // IsEqual returns a float score for a key against the input. The key with the
                // highest score wins.
                MyStringComparer sc = new MyStringComparer();

                // The best key and its score so far are tracked. The first key enumerated seeds
                // them, whatever its score.
                string currentKeyMax = null;
                float currentKeyMaxValue = 0;
                // Every key is scored, so the cost grows with the size of the mapping.
                foreach (string key in mapping.Keys)
                {
                    if (currentKeyMax == null)
                    {
                        currentKeyMax = key;
                        currentKeyMaxValue = sc.IsEqual(key, unitName);
                        continue;
                    }

                    float value = sc.IsEqual(key, unitName);
                    // The comparison is strictly greater, so on a tie the key enumerated earlier
                    // is kept.
                    if (value > currentKeyMaxValue)
                    {
                        currentKeyMax = key;
                        currentKeyMaxValue = value;
                    }
                }

                // currentKeyMax is set by the first iteration, so this index is a key in the
                // dictionary.
                return mapping[currentKeyMax];
            }
        }

        /// <summary>
        /// Die Einheit liefert eine Abkürzung der Ein_Unit Einheit
        /// Dies kann auch erweitert und verändert werden.
        /// Unterstützt bisher die Units:
        /// Milliliter, ZentiLiter, DeziLiter, Liter
        /// MilliGramm, Gramm, KiloGramm
        /// MilliMeter, ZentiMeter, Dezimeter, Meter
        /// QuadratmilliMeter, QuadratzentiMeter, QuadratdeziMeter, QuadratMeter
        /// KubikmilliMeter, KubikzentiMeter, KubikdeziMeter, KubikMeter
        /// </summary>
        public string GetEinheitAbkürzung()
        {
            // Each Unit maps to one fixed short text. Area and volume units return the compact "2"
            // and "3" forms that GetUnit also produces. Units without an entry return null, and
            // GetCompleteString then falls back to the enum name.
            if (Unit == Unit.Milliliter)
                return "ml";
            if (Unit == Unit.ZentiLiter)
                return "cl";
            if (Unit == Unit.DeziLiter)
                return "dl";
            if (Unit == Unit.Liter)
                return "l";
            if (Unit == Unit.MilliGramm)
                return "mg";
            if (Unit == Unit.Gramm)
                return "g";
            if (Unit == Unit.KiloGramm)
                return "kg";
            if (Unit == Unit.MilliMeter)
                return "mm";
            if (Unit == Unit.ZentiMeter)
                return "cm";
            if (Unit == Unit.Dezimeter)
                return "dm";
            if (Unit == Unit.Meter)
                return "m";
            if (Unit == Unit.KiloMeter)
                return "km";
            if (Unit == Unit.QuadratMilliMeter)
                return "mm2";
            if (Unit == Unit.QuadratZentiMeter)
                return "cm2";
            if (Unit == Unit.QuadratDeziMeter)
                return "dm2";
            if (Unit == Unit.QuadratMeter)
                return "m2";
            if (Unit == Unit.KubikMilliMeter)
                return "mm3";
            if (Unit == Unit.KubikZentiMeter)
                return "cm3";
            if (Unit == Unit.KubikDeziMeter)
                return "dm3";
            if (Unit == Unit.KubikMeter)
                return "m3";
            if (Unit == Unit.Stück)
                return "Stk.";
            if (Unit == Unit.Yard)
                return "yrd";
            if (Unit == Unit.Oz)
                return "oz";
            if (Unit == Unit.Lbs)
                return "lbs";
            if (Unit == Unit.Floz)
                return "floz";
            if (Unit == Unit.Gal)
                return "gal";
            if (Unit == Unit.Zoll)
                return "in";
            if (Unit == Unit.Pfund)
                return "lb";
            if (Unit == Unit.Tonne)
                return "t";
            return null;
        }

        /// <summary>
        /// Mapping :-)
        /// </summary>
        private static void InitMapping()
        {

            // Create lowercases its input, so the lowercase keys can match exactly. Any text
            // without an exact key still gets the best-scoring key through MapUnit, so adding
            // spellings here widens the exact hits.
            mapping["milliliter"] = Unit.Milliliter;
            mapping["mililiter"] = Unit.Milliliter;
            mapping["ml"] = Unit.Milliliter;
            mapping["mli"] = Unit.Milliliter;
            
            mapping["zentiliter"] = Unit.ZentiLiter;
            mapping["zentilitre"] = Unit.ZentiLiter;
            mapping["centiliter"] = Unit.ZentiLiter;
            mapping["centilitre"] = Unit.ZentiLiter;
            mapping["cl"] = Unit.ZentiLiter;
            // "zl" is a centilitre key, while "zl." with a trailing period further down is a
            // separate key that maps to Zoll.
            mapping["zl"] = Unit.ZentiLiter;
            
            mapping["deziliter"] = Unit.DeziLiter;
            mapping["dezilitre"] = Unit.DeziLiter;
            mapping["deciliter"] = Unit.DeziLiter;
            mapping["decilitre"] = Unit.DeziLiter;
            mapping["dl"] = Unit.DeziLiter;
            
            mapping["liter"] = Unit.Liter;
            mapping["litre"] = Unit.Liter;
            mapping["l"] = Unit.Liter;
            mapping["li"] = Unit.Liter;

            mapping["milligramm"] = Unit.MilliGramm;
            mapping["miligramm"] = Unit.MilliGramm;
            mapping["milligram"] = Unit.MilliGramm;
            mapping["miligram"] = Unit.MilliGramm;
            mapping["mg"] = Unit.MilliGramm;
            mapping["mgr"] = Unit.MilliGramm;
            
            mapping["mgrm"] = Unit.MilliGramm;
            mapping["mgra"] = Unit.MilliGramm;

            mapping["gramm"] = Unit.Gramm;
            mapping["gram"] = Unit.Gramm;
            mapping["g"] = Unit.Gramm;
            mapping["gr"] = Unit.Gramm;
            
            mapping["grm"] = Unit.Gramm;
            mapping["gra"] = Unit.Gramm;

            mapping["kilogramm"] = Unit.KiloGramm;
            mapping["kilogram"] = Unit.KiloGramm;
            mapping["kg"] = Unit.KiloGramm;
            mapping["kgramm"] = Unit.KiloGramm;
            mapping["kgram"] = Unit.KiloGramm;

            mapping["millimeter"] = Unit.MilliMeter;
            mapping["milimeter"] = Unit.MilliMeter;
            mapping["millimetre"] = Unit.MilliMeter;
            mapping["milimetre"] = Unit.MilliMeter;
            mapping["mm"] = Unit.MilliMeter;

            mapping["zentimeter"] = Unit.ZentiMeter;
            mapping["zentimetre"] = Unit.ZentiMeter;
            mapping["centimeter"] = Unit.ZentiMeter;
            mapping["centimetre"] = Unit.ZentiMeter;
            mapping["cm"] = Unit.ZentiMeter;

            mapping["dezimeter"] = Unit.Dezimeter;
            mapping["dezimetre"] = Unit.Dezimeter;
            mapping["decimeter"] = Unit.Dezimeter;
            mapping["decimetre"] = Unit.Dezimeter;
            mapping["dm"] = Unit.Dezimeter;

            mapping["meter"] = Unit.Meter;
            mapping["metre"] = Unit.Meter;
            mapping["m"] = Unit.Meter;

            // The compact "mm2" form here is the one GetUnit returns for all eight spellings of a
            // squared millimetre, so those spellings resolve exactly.
            mapping["quadratmillimeter"] = Unit.QuadratMilliMeter;
            mapping["quadratmilimeter"] = Unit.QuadratMilliMeter;
            mapping["milimeterimquadrat"] = Unit.QuadratMilliMeter;
            mapping["milimeterquadrat"] = Unit.QuadratMilliMeter;
            mapping["qmm"] = Unit.QuadratMilliMeter;
            mapping["mm2"] = Unit.QuadratMilliMeter;
            mapping["mmzwei"] = Unit.QuadratMilliMeter;
            mapping["mm^2"] = Unit.QuadratMilliMeter;
            mapping["mm²"] = Unit.QuadratMilliMeter;

            mapping["quadratzentimeter"] = Unit.QuadratZentiMeter;
            mapping["quadratcentimeter"] = Unit.QuadratZentiMeter;
            mapping["zentimeterimquadrat"] = Unit.QuadratZentiMeter;
            mapping["centimeterquadrat"] = Unit.QuadratZentiMeter;
            mapping["qcm"] = Unit.QuadratZentiMeter;
            mapping["cm2"] = Unit.QuadratZentiMeter;
            mapping["cmzwei"] = Unit.QuadratZentiMeter;
            mapping["cm^2"] = Unit.QuadratZentiMeter;
            mapping["cm²"] = Unit.QuadratZentiMeter;

            mapping["quadratdezimeter"] = Unit.QuadratDeziMeter;
            mapping["quadratdecimeter"] = Unit.QuadratDeziMeter;
            mapping["dezimeterimquadrat"] = Unit.QuadratDeziMeter;
            mapping["decimeterquadrat"] = Unit.QuadratDeziMeter;
            mapping["qdm"] = Unit.QuadratDeziMeter;
            mapping["dm2"] = Unit.QuadratDeziMeter;
            mapping["dmzwei"] = Unit.QuadratDeziMeter;
            mapping["dm^2"] = Unit.QuadratDeziMeter;
            mapping["dm²"] = Unit.QuadratDeziMeter;

            mapping["quadratmeter"] = Unit.QuadratMeter;
            mapping["meterimquadrat"] = Unit.QuadratMeter;
            mapping["meterquadrat"] = Unit.QuadratMeter;
            mapping["geviertmeter"] = Unit.QuadratMeter;
            mapping["geviermeter"] = Unit.QuadratMeter;
            mapping["squaremeter"] = Unit.QuadratMeter;
            mapping["squaremetre"] = Unit.QuadratMeter;
            mapping["qm"] = Unit.QuadratMeter;
            mapping["m2"] = Unit.QuadratMeter;
            mapping["mzwei"] = Unit.QuadratMeter;
            mapping["m^2"] = Unit.QuadratMeter;
            mapping["m²"] = Unit.QuadratMeter;

            mapping["kubikmillimeter"] = Unit.KubikMilliMeter;
            mapping["kubikmilimeter"] = Unit.KubikMilliMeter;
            mapping["kubikmillimetre"] = Unit.KubikMilliMeter;
            mapping["kubikmilimetre"] = Unit.KubikMilliMeter;

            mapping["cubikmillimeter"] = Unit.KubikMilliMeter;
            mapping["cubikmilimeter"] = Unit.KubikMilliMeter;
            mapping["cubikmillimetre"] = Unit.KubikMilliMeter;
            mapping["cubikmilimetre"] = Unit.KubikMilliMeter;

            mapping["kubicmillimeter"] = Unit.KubikMilliMeter;
            mapping["kubicmilimeter"] = Unit.KubikMilliMeter;
            mapping["kubicmilimetre"] = Unit.KubikMilliMeter;
            mapping["kubicmillimetre"] = Unit.KubikMilliMeter;

            mapping["cubicmillimeter"] = Unit.KubikMilliMeter;
            mapping["cubicmilimeter"] = Unit.KubikMilliMeter;
            // Setting an existing key through the indexer replaces its value instead of throwing.
            // Repeated keys such as "cubikmillimetre" and "cubikmilimetre" therefore just reassign
            // the same unit.
            mapping["cubikmillimetre"] = Unit.KubikMilliMeter;
            mapping["cubikmilimetre"] = Unit.KubikMilliMeter;

            mapping["cbmm"] = Unit.KubikMilliMeter;
            mapping["kbnm"] = Unit.KubikMilliMeter;
            mapping["mnhochdrei"] = Unit.KubikMilliMeter;
            mapping["mndrei"] = Unit.KubikMilliMeter;
            mapping["mm3"] = Unit.KubikMilliMeter;
            mapping["mm^3"] = Unit.KubikMilliMeter;
            mapping["mm³"] = Unit.KubikMilliMeter;

            mapping["kubikzentimeter"] = Unit.KubikZentiMeter;
            mapping["kubikcentimeter"] = Unit.KubikZentiMeter;
            mapping["kubikzentimetre"] = Unit.KubikZentiMeter;
            mapping["kubikcentimetre"] = Unit.KubikZentiMeter;

            mapping["cubikzentimeter"] = Unit.KubikZentiMeter;
            mapping["cubikcentimeter"] = Unit.KubikZentiMeter;
            mapping["cubikzentimetre"] = Unit.KubikZentiMeter;
            mapping["cubikcentimetre"] = Unit.KubikZentiMeter;

            mapping["kubiczentimeter"] = Unit.KubikZentiMeter;
            mapping["kubiccentimeter"] = Unit.KubikZentiMeter;
            mapping["kubiccentimetre"] = Unit.KubikZentiMeter;
            mapping["kubiczentimetre"] = Unit.KubikZentiMeter;

            mapping["cubiczentimeter"] = Unit.KubikZentiMeter;
            mapping["cubiccentimeter"] = Unit.KubikZentiMeter;
            mapping["cubikzentimetre"] = Unit.KubikZentiMeter;
            mapping["cubikcentimetre"] = Unit.KubikZentiMeter;

            mapping["cbcm"] = Unit.KubikZentiMeter;
            mapping["kbcm"] = Unit.KubikZentiMeter;
            mapping["cmhochdrei"] = Unit.KubikZentiMeter;
            mapping["cmdrei"] = Unit.KubikZentiMeter;
            mapping["cm3"] = Unit.KubikZentiMeter;
            mapping["cm^3"] = Unit.KubikZentiMeter;
            mapping["cm³"] = Unit.KubikZentiMeter;

            mapping["kubikdezimeter"] = Unit.KubikDeziMeter;
            mapping["kubikdecimeter"] = Unit.KubikDeziMeter;
            mapping["kubikdezimetre"] = Unit.KubikDeziMeter;
            mapping["kubikdecimetre"] = Unit.KubikDeziMeter;

            mapping["cubikdezimeter"] = Unit.KubikDeziMeter;
            mapping["cubikdecimeter"] = Unit.KubikDeziMeter;
            mapping["cubikdezimetre"] = Unit.KubikDeziMeter;
            mapping["cubikdecimetre"] = Unit.KubikDeziMeter;

            mapping["kubicdezimeter"] = Unit.KubikDeziMeter;
            mapping["kubicdecimeter"] = Unit.KubikDeziMeter;
            mapping["kubicdecimetre"] = Unit.KubikDeziMeter;
            mapping["kubicdezimetre"] = Unit.KubikDeziMeter;

            mapping["cubicdezimeter"] = Unit.KubikDeziMeter;
            mapping["cubicdecimeter"] = Unit.KubikDeziMeter;
            // These two keys repeat earlier ones with the same unit. The indexer only reassigns
            // them.
            mapping["cubikdezimetre"] = Unit.KubikDeziMeter;
            mapping["cubikdecimetre"] = Unit.KubikDeziMeter;

            mapping["cbdm"] = Unit.KubikDeziMeter;
            mapping["kbdm"] = Unit.KubikDeziMeter;
            mapping["dmhochdrei"] = Unit.KubikDeziMeter;
            mapping["dmdrei"] = Unit.KubikDeziMeter;
            mapping["dm3"] = Unit.KubikDeziMeter;
            mapping["dm^3"] = Unit.KubikDeziMeter;
            mapping["dm³"] = Unit.KubikDeziMeter;

            mapping["kubikmeter"] = Unit.KubikMeter;
            mapping["kubikmetre"] = Unit.KubikMeter;
            mapping["cubikmeter"] = Unit.KubikMeter;
            mapping["cubikmetre"] = Unit.KubikMeter;
            mapping["kubicmeter"] = Unit.KubikMeter;
            mapping["kubicmetre"] = Unit.KubikMeter;
            mapping["cubicmeter"] = Unit.KubikMeter;
            mapping["cubikmetre"] = Unit.KubikMeter;

            // The "3" forms below match what GetUnit returns for cubed metres, so "m 3" or "m³"
            // resolve here exactly.
            mapping["cbm"] = Unit.KubikMeter;
            mapping["kbm"] = Unit.KubikMeter;
            mapping["mhochdrei"] = Unit.KubikMeter;
            mapping["mdrei"] = Unit.KubikMeter;
            mapping["m3"] = Unit.KubikMeter;
            mapping["m^3"] = Unit.KubikMeter;
            mapping["m³"] = Unit.KubikMeter;

            // The entity-encoded spelling "st&uuml;ck" is kept as literal text, so such input from
            // markup still gets an exact hit.
            mapping["stuck"] = Unit.Stück;
            mapping["stück"] = Unit.Stück;
            mapping["stueck"] = Unit.Stück;
            mapping["st&uuml;ck"] = Unit.Stück;
            mapping["stucke"] = Unit.Stück;
            mapping["stücke"] = Unit.Stück;
            mapping["stuecke"] = Unit.Stück;
            mapping["st&uuml;cke"] = Unit.Stück;
            // Keys with capitals cannot match exactly, because Create lowercases its text. Input
            // that is close to them can only reach them through the score in MapUnit.
            mapping["Stck"] = Unit.Stück;
            mapping["stck"] = Unit.Stück;
            mapping["Stck."] = Unit.Stück;
            mapping["stck."] = Unit.Stück;
            mapping["st."] = Unit.Stück;
            mapping["stk."] = Unit.Stück;
            mapping["stk"] = Unit.Stück;
            mapping["st"] = Unit.Stück;

            // The trailing-period variants are separate keys, because GetUnit keeps a period that
            // follows a unit character, as in "yd.".
            mapping["yard"] = Unit.Yard;
            mapping["yd"] = Unit.Yard;
            mapping["yd."] = Unit.Yard;
            mapping["y"] = Unit.Yard;
            mapping["y."] = Unit.Yard;
            mapping["yrd"] = Unit.Yard;
            mapping["yrd."] = Unit.Yard;
            mapping["oz"] = Unit.Oz;
            mapping["oz."] = Unit.Oz;
            mapping["floz"] = Unit.Floz;
            mapping["floz."] = Unit.Floz;
            mapping["flo"] = Unit.Floz;
            mapping["flo."] = Unit.Floz;
            mapping["flz"] = Unit.Floz;
            mapping["flz."] = Unit.Floz;
            mapping["fl"] = Unit.Floz;
            mapping["fl."] = Unit.Floz;
            mapping["gal"] = Unit.Gal;
            mapping["gal."] = Unit.Gal;
            // "gl" and "gl." are gallon keys. Longer words containing "glas" are rejected earlier
            // by IsValid.
            mapping["gl"] = Unit.Gal;
            mapping["gl."] = Unit.Gal;
            mapping["ga"] = Unit.Gal;
            mapping["ga."] = Unit.Gal;
            mapping["in"] = Unit.Zoll;
            mapping["in."] = Unit.Zoll;
            mapping["inch"] = Unit.Zoll;
            mapping["inch."] = Unit.Zoll;
            mapping["zoll"] = Unit.Zoll;
            mapping["zl."] = Unit.Zoll;
            // A double quote and two single quotes are accepted as inch marks. GetUnit keeps them,
            // because they are not digits, commas or periods.
            mapping["\""] = Unit.Zoll;
            mapping["''"] = Unit.Zoll;
            // "lb", "pound", "pfund" and "lbs" all resolve to Pfund, whose abbreviation is "lb".
            // Unit.Lbs is not produced by any key here.
            mapping["lb"] = Unit.Pfund;
            mapping["lb."] = Unit.Pfund;
            mapping["pound"] = Unit.Pfund;
            mapping["pound."] = Unit.Pfund;
            mapping["pfund"] = Unit.Pfund;
            mapping["pfund."] = Unit.Pfund;
            mapping["lbs"] = Unit.Pfund;
            mapping["lbs."] = Unit.Pfund;
            // The single letter "t" and the short forms "to", "to." and "ton." map to Tonne.
            mapping["t"] = Unit.Tonne;
            mapping["t."] = Unit.Tonne;
            mapping["to"] = Unit.Tonne;
            mapping["to."] = Unit.Tonne;
            mapping["tonne"] = Unit.Tonne;
            mapping["ton."] = Unit.Tonne;
        }
        #endregion
    }
}
