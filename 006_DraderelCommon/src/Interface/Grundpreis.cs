/*
 * Parses a free-text unit description such as "500ml" or "2 m2" into a base-price record (unit,
 * amount, reference amount) and formats a price per that unit. Create lowers the text and splits
 * it: GetUnit extracts and normalizes the unit part, and GetUnitNumber extracts the first number,
 * which is multiplied into the given volume. Create then rejects packaging, time and generic-unit
 * words and non-positive amounts, and maps the unit text to the Unit enum through the
 * case-insensitive Mapping table, falling back to the most similar key. GetCompleteString divides
 * a price by Volume, scales it by UnitMultiForBezug and formats it with the currency's culture and
 * the abbreviation from GetEinheitAbkürzung. All lookup tables are static and read-only. The only
 * per-instance state besides the three properties is the lazily filled multiplier, which
 * GetCompleteString can overwrite.
 */
namespace Draderel.Common.Interface
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Linq;

	using Draderel.Common.Enums;
	using Draderel.Common.Logging;
	using Draderel.Utils;

	/// <summary>
	/// Each instance is plain data: the three public properties plus the private nullable
	/// multiplier field hold all of its state.
	/// </summary>
	[Serializable]
	public class Grundpreis
	{
		#region Static Fields

		/// <summary>
		/// Create checks this list after GetUnit has normalized the text. List.Contains compares
		/// case-sensitively, which works only because GetUnit returns lower-case names.
		/// </summary>
		private static readonly IReadOnlyList<string> UnitsWithMultiplier1 = new List<string>
		{
			"mm2", "cm2", "dm2", "m2", "mm3", "cm3", "dm3", "m3"
		};

		/// <summary>
		/// Spellings that GetUnit reduces to one name. The match is exact against the lowered,
		/// trimmed text, so "mm 2" matches but "mm  2" with two spaces does not. Text that carries
		/// an amount, such as "5 mm2", never matches and goes on to the character scan.
		/// Char.IsDigit is false for '²' and '³', so neither the scan nor GetUnitNumber treats
		/// those forms as numbers.
		/// </summary>
		private static readonly IReadOnlyList<string> UnitsMm2 = new List<string>
		{
			"mm2", "mm 2", "mm²", "mm ²", "mm^2", "mm ^2", "mm^ 2", "mm ^ 2"
		};

		private static readonly IReadOnlyList<string> UnitsCm2 = new List<string>
		{
			"cm2", "cm 2", "cm²", "cm ²", "cm^2", "cm ^2", "cm^ 2", "cm ^ 2"
		};

		private static readonly IReadOnlyList<string> UnitsDm2 = new List<string>
		{
			"dm2", "dm 2", "dm²", "dm ²", "dm^2", "dm ^2", "dm^ 2", "dm ^ 2"
		};

		private static readonly IReadOnlyList<string> UnitsM2 = new List<string>
		{
			"m2", "m 2", "m²", "m ²", "m^2", "m ^2", "m^ 2", "m ^ 2"
		};

		private static readonly IReadOnlyList<string> UnitsMm3 = new List<string>
		{
			"mm3", "mm 3", "mm³", "mm ³", "mm^3", "mm ^3", "mm^ 3", "mm ^ 3"
		};

		private static readonly IReadOnlyList<string> UnitsCm3 = new List<string>
		{
			"cm3", "cm 3", "cm³", "cm ³", "cm^3", "cm ^3", "cm^ 3", "cm ^ 3"
		};

		private static readonly IReadOnlyList<string> UnitsDm3 = new List<string>
		{
			"dm3", "dm 3", "dm³", "dm ³", "dm^3", "dm ^3", "dm^ 3", "dm ^ 3"
		};

		/// <summary>
		/// No spelling appears in two of these lists, so the order of the list checks in GetUnit
		/// does not change the result.
		/// </summary>
		private static readonly IReadOnlyList<string> UnitsM3 = new List<string>
		{
			"m3", "m 3", "m³", "m ³", "m^3", "m ^3", "m^ 3", "m ^ 3"
		};

		/// <summary>
		/// Packaging, count, time and generic-unit words whose presence makes Create return null
		/// through IsValid(string). The entries are lower case, but the check ignores case anyway.
		/// </summary>
		private static readonly string[] InvalidUnits =
		{
			"paar", "paare", "teil", "teile", "rolle", "rollen", "eimer", "löffel", "loeffel", "l&ouml;ffel", "kelle", "kellen",
			"glas", "gläser", "glaser", "glaeser", "gl&auml;ser", "flasche", "flaschen", "blister", "palette", "paletten", "karton",
			"kartons", "kartonagen", "paket", "pakete", "päckchen", "packchen", "paeckchen", "p&auml;ckchen", "vpe", "vpe.",
			"verpackungseinheit", "verpackungseinheiten", "packingunit", "packagingunit", "packingunits", "packagingunits", "stunde",
			"stunden", "hour", "h", "hr", "minute", "minuten", "sekunde", "sekunden", "tag", "tage", "day", "days", "woche", "wochen", "week",
			"weeks", "monat", "monate", "month", "months", "jahr", "jahre", "year", "years", "arbeitseinheit", "arbeitseinheiten", "at", "ae",
			"workunit", "workingunit", "wo", "wochentag", "wochentage", "wt", "arbeitstag", "arbeitstage", "viertelstunde", "einheit", "einheiten",
			"unit", "units"
		};

		/// <summary>
		/// Maps unit spellings to Unit, ignoring case. MapUnit uses it for exact and similarity
		/// lookups, FindMapping for containment. The collection initializer calls Add, so a
		/// repeated key, even one that differs only in case, throws when the type is first
		/// initialized; check for that before adding spellings. Forms with a trailing period are
		/// separate keys because GetUnit keeps a period that follows the first letter, as in
		/// "stk.".
		/// </summary>
		private static readonly IReadOnlyDictionary<string, Unit> Mapping = new ReadOnlyDictionary<string, Unit>(new Dictionary<string, Unit>(StringComparer.OrdinalIgnoreCase)
			                                                                   {
				                                                                   { "milliliter", Unit.Milliliter },
				                                                                   { "mililiter", Unit.Milliliter },
				                                                                   { "ml", Unit.Milliliter },
				                                                                   { "mli", Unit.Milliliter },
				                                                                   { "zentiliter", Unit.ZentiLiter },
				                                                                   { "zentilitre", Unit.ZentiLiter },
				                                                                   { "centiliter", Unit.ZentiLiter },
				                                                                   { "centilitre", Unit.ZentiLiter },
				                                                                   { "cl", Unit.ZentiLiter },
				                                                                   { "zl", Unit.ZentiLiter },
				                                                                   { "deziliter", Unit.DeziLiter },
				                                                                   { "dezilitre", Unit.DeziLiter },
				                                                                   { "deciliter", Unit.DeziLiter },
				                                                                   { "decilitre", Unit.DeziLiter },
				                                                                   { "dl", Unit.DeziLiter },
				                                                                   { "liter", Unit.Liter },
				                                                                   { "litre", Unit.Liter },
				                                                                   { "l", Unit.Liter },
				                                                                   { "li", Unit.Liter },
				                                                                   { "milligramm", Unit.MilliGramm },
				                                                                   { "miligramm", Unit.MilliGramm },
				                                                                   { "milligram", Unit.MilliGramm },
				                                                                   { "miligram", Unit.MilliGramm },
				                                                                   { "mg", Unit.MilliGramm },
				                                                                   { "mgr", Unit.MilliGramm },
				                                                                   { "mgrm", Unit.MilliGramm },
				                                                                   { "mgra", Unit.MilliGramm },
				                                                                   { "gramm", Unit.Gramm },
				                                                                   { "gram", Unit.Gramm },
				                                                                   { "g", Unit.Gramm },
				                                                                   { "gr", Unit.Gramm },
				                                                                   { "grm", Unit.Gramm },
				                                                                   { "gra", Unit.Gramm },
				                                                                   { "kilogramm", Unit.KiloGramm },
				                                                                   { "kilogram", Unit.KiloGramm },
				                                                                   { "kg", Unit.KiloGramm },
				                                                                   { "kgramm", Unit.KiloGramm },
				                                                                   { "kgram", Unit.KiloGramm },
				                                                                   { "millimeter", Unit.MilliMeter },
				                                                                   { "milimeter", Unit.MilliMeter },
				                                                                   { "millimetre", Unit.MilliMeter },
				                                                                   { "milimetre", Unit.MilliMeter },
				                                                                   { "mm", Unit.MilliMeter },
				                                                                   { "zentimeter", Unit.ZentiMeter },
				                                                                   { "zentimetre", Unit.ZentiMeter },
				                                                                   { "centimeter", Unit.ZentiMeter },
				                                                                   { "centimetre", Unit.ZentiMeter },
				                                                                   { "cm", Unit.ZentiMeter },
				                                                                   { "dezimeter", Unit.Dezimeter },
				                                                                   { "dezimetre", Unit.Dezimeter },
				                                                                   { "decimeter", Unit.Dezimeter },
				                                                                   { "decimetre", Unit.Dezimeter },
				                                                                   { "dm", Unit.Dezimeter },
				                                                                   { "meter", Unit.Meter },
				                                                                   { "metre", Unit.Meter },
				                                                                   { "m", Unit.Meter },
				                                                                   { "quadratmillimeter", Unit.QuadratMilliMeter },
				                                                                   { "quadratmilimeter", Unit.QuadratMilliMeter },
				                                                                   { "milimeterimquadrat", Unit.QuadratMilliMeter },
				                                                                   { "milimeterquadrat", Unit.QuadratMilliMeter },
				                                                                   { "qmm", Unit.QuadratMilliMeter },
				                                                                   { "mm2", Unit.QuadratMilliMeter },
				                                                                   { "mmzwei", Unit.QuadratMilliMeter },
				                                                                   { "mm^2", Unit.QuadratMilliMeter },
				                                                                   { "mm²", Unit.QuadratMilliMeter },
				                                                                   { "quadratzentimeter", Unit.QuadratZentiMeter },
				                                                                   { "quadratcentimeter", Unit.QuadratZentiMeter },
				                                                                   { "zentimeterimquadrat", Unit.QuadratZentiMeter },
				                                                                   { "centimeterquadrat", Unit.QuadratZentiMeter },
				                                                                   { "qcm", Unit.QuadratZentiMeter },
				                                                                   { "cm2", Unit.QuadratZentiMeter },
				                                                                   { "cmzwei", Unit.QuadratZentiMeter },
				                                                                   { "cm^2", Unit.QuadratZentiMeter },
				                                                                   { "cm²", Unit.QuadratZentiMeter },
				                                                                   { "quadratdezimeter", Unit.QuadratDeziMeter },
				                                                                   { "quadratdecimeter", Unit.QuadratDeziMeter },
				                                                                   { "dezimeterimquadrat", Unit.QuadratDeziMeter },
				                                                                   { "decimeterquadrat", Unit.QuadratDeziMeter },
				                                                                   { "qdm", Unit.QuadratDeziMeter },
				                                                                   { "dm2", Unit.QuadratDeziMeter },
				                                                                   { "dmzwei", Unit.QuadratDeziMeter },
				                                                                   { "dm^2", Unit.QuadratDeziMeter },
				                                                                   { "dm²", Unit.QuadratDeziMeter },
				                                                                   { "quadratmeter", Unit.QuadratMeter },
				                                                                   { "meterimquadrat", Unit.QuadratMeter },
				                                                                   { "meterquadrat", Unit.QuadratMeter },
				                                                                   { "geviertmeter", Unit.QuadratMeter },
				                                                                   { "geviermeter", Unit.QuadratMeter },
				                                                                   { "squaremeter", Unit.QuadratMeter },
				                                                                   { "squaremetre", Unit.QuadratMeter },
				                                                                   { "qm", Unit.QuadratMeter },
				                                                                   { "m2", Unit.QuadratMeter },
				                                                                   { "mzwei", Unit.QuadratMeter },
				                                                                   { "m^2", Unit.QuadratMeter },
				                                                                   { "m²", Unit.QuadratMeter },
				                                                                   { "kubikmillimeter", Unit.KubikMilliMeter },
				                                                                   { "kubikmilimeter", Unit.KubikMilliMeter },
				                                                                   { "kubikmillimetre", Unit.KubikMilliMeter },
				                                                                   { "kubikmilimetre", Unit.KubikMilliMeter },
				                                                                   { "cubikmillimeter", Unit.KubikMilliMeter },
				                                                                   { "cubikmilimeter", Unit.KubikMilliMeter },
				                                                                   { "cubikmillimetre", Unit.KubikMilliMeter },
				                                                                   { "cubikmilimetre", Unit.KubikMilliMeter },
				                                                                   { "kubicmillimeter", Unit.KubikMilliMeter },
				                                                                   { "kubicmilimeter", Unit.KubikMilliMeter },
				                                                                   { "kubicmilimetre", Unit.KubikMilliMeter },
				                                                                   { "kubicmillimetre", Unit.KubikMilliMeter },
				                                                                   { "cubicmillimeter", Unit.KubikMilliMeter },
				                                                                   { "cubicmilimeter", Unit.KubikMilliMeter },
				                                                                   { "cbmm", Unit.KubikMilliMeter },
				                                                                   { "kbnm", Unit.KubikMilliMeter },
				                                                                   { "mnhochdrei", Unit.KubikMilliMeter },
				                                                                   { "mndrei", Unit.KubikMilliMeter },
				                                                                   { "mm3", Unit.KubikMilliMeter },
				                                                                   { "mm^3", Unit.KubikMilliMeter },
				                                                                   { "mm³", Unit.KubikMilliMeter },
				                                                                   { "kubikzentimeter", Unit.KubikZentiMeter },
				                                                                   { "kubikcentimeter", Unit.KubikZentiMeter },
				                                                                   { "kubikzentimetre", Unit.KubikZentiMeter },
				                                                                   { "kubikcentimetre", Unit.KubikZentiMeter },
				                                                                   { "cubikzentimeter", Unit.KubikZentiMeter },
				                                                                   { "cubikcentimeter", Unit.KubikZentiMeter },
				                                                                   { "cubikzentimetre", Unit.KubikZentiMeter },
				                                                                   { "cubikcentimetre", Unit.KubikZentiMeter },
				                                                                   { "kubiczentimeter", Unit.KubikZentiMeter },
				                                                                   { "kubiccentimeter", Unit.KubikZentiMeter },
				                                                                   { "kubiccentimetre", Unit.KubikZentiMeter },
				                                                                   { "kubiczentimetre", Unit.KubikZentiMeter },
				                                                                   { "cubiczentimeter", Unit.KubikZentiMeter },
				                                                                   { "cubiccentimeter", Unit.KubikZentiMeter },
				                                                                   { "cbcm", Unit.KubikZentiMeter },
				                                                                   { "kbcm", Unit.KubikZentiMeter },
				                                                                   { "cmhochdrei", Unit.KubikZentiMeter },
				                                                                   { "cmdrei", Unit.KubikZentiMeter },
				                                                                   { "cm3", Unit.KubikZentiMeter },
				                                                                   { "cm^3", Unit.KubikZentiMeter },
				                                                                   { "cm³", Unit.KubikZentiMeter },
				                                                                   { "kubikdezimeter", Unit.KubikDeziMeter },
				                                                                   { "kubikdecimeter", Unit.KubikDeziMeter },
				                                                                   { "kubikdezimetre", Unit.KubikDeziMeter },
				                                                                   { "kubikdecimetre", Unit.KubikDeziMeter },
				                                                                   { "cubikdezimeter", Unit.KubikDeziMeter },
				                                                                   { "cubikdecimeter", Unit.KubikDeziMeter },
				                                                                   { "cubikdezimetre", Unit.KubikDeziMeter },
				                                                                   { "cubikdecimetre", Unit.KubikDeziMeter },
				                                                                   { "kubicdezimeter", Unit.KubikDeziMeter },
				                                                                   { "kubicdecimeter", Unit.KubikDeziMeter },
				                                                                   { "kubicdecimetre", Unit.KubikDeziMeter },
				                                                                   { "kubicdezimetre", Unit.KubikDeziMeter },
				                                                                   { "cubicdezimeter", Unit.KubikDeziMeter },
				                                                                   { "cubicdecimeter", Unit.KubikDeziMeter },
				                                                                   { "cbdm", Unit.KubikDeziMeter },
				                                                                   { "kbdm", Unit.KubikDeziMeter },
				                                                                   { "dmhochdrei", Unit.KubikDeziMeter },
				                                                                   { "dmdrei", Unit.KubikDeziMeter },
				                                                                   { "dm3", Unit.KubikDeziMeter },
				                                                                   { "dm^3", Unit.KubikDeziMeter },
				                                                                   { "dm³", Unit.KubikDeziMeter },
				                                                                   { "kubikmeter", Unit.KubikMeter },
				                                                                   { "kubikmetre", Unit.KubikMeter },
				                                                                   { "cubikmeter", Unit.KubikMeter },
				                                                                   { "cubikmetre", Unit.KubikMeter },
				                                                                   { "kubicmeter", Unit.KubikMeter },
				                                                                   { "kubicmetre", Unit.KubikMeter },
				                                                                   { "cubicmeter", Unit.KubikMeter },
				                                                                   { "cbm", Unit.KubikMeter },
				                                                                   { "kbm", Unit.KubikMeter },
				                                                                   { "mhochdrei", Unit.KubikMeter },
				                                                                   { "mdrei", Unit.KubikMeter },
				                                                                   { "m3", Unit.KubikMeter },
				                                                                   { "m^3", Unit.KubikMeter },
				                                                                   { "m³", Unit.KubikMeter },
				                                                                   { "stuck", Unit.Stück },
				                                                                   { "stück", Unit.Stück },
				                                                                   { "stueck", Unit.Stück },
				                                                                   { "st&uuml},ck", Unit.Stück },
				                                                                   { "stucke", Unit.Stück },
				                                                                   { "stücke", Unit.Stück },
				                                                                   { "stuecke", Unit.Stück },
				                                                                   { "st&uuml},cke", Unit.Stück },
				                                                                   { "stck", Unit.Stück },
				                                                                   { "stck.", Unit.Stück },
				                                                                   { "st.", Unit.Stück },
				                                                                   { "stk.", Unit.Stück },
				                                                                   { "stk", Unit.Stück },
				                                                                   { "st", Unit.Stück },
				                                                                   { "yard", Unit.Yard },
				                                                                   { "yd", Unit.Yard },
				                                                                   { "yd.", Unit.Yard },
				                                                                   { "y", Unit.Yard },
				                                                                   { "y.", Unit.Yard },
				                                                                   { "yrd", Unit.Yard },
				                                                                   { "yrd.", Unit.Yard },
				                                                                   { "oz", Unit.Oz },
				                                                                   { "oz.", Unit.Oz },
				                                                                   { "floz", Unit.Floz },
				                                                                   { "floz.", Unit.Floz },
				                                                                   { "flo", Unit.Floz },
				                                                                   { "flo.", Unit.Floz },
				                                                                   { "flz", Unit.Floz },
				                                                                   { "flz.", Unit.Floz },
				                                                                   { "fl", Unit.Floz },
				                                                                   { "fl.", Unit.Floz },
				                                                                   { "gal", Unit.Gal },
				                                                                   { "gal.", Unit.Gal },
				                                                                   { "gl", Unit.Gal },
				                                                                   { "gl.", Unit.Gal },
				                                                                   { "ga", Unit.Gal },
				                                                                   { "ga.", Unit.Gal },
				                                                                   { "in", Unit.Zoll },
				                                                                   { "in.", Unit.Zoll },
				                                                                   { "inch", Unit.Zoll },
				                                                                   { "inch.", Unit.Zoll },
				                                                                   { "zoll", Unit.Zoll },
				                                                                   { "zl.", Unit.Zoll },
				                                                                   { "\"", Unit.Zoll },
				                                                                   { "''", Unit.Zoll },
				                                                                   { "lb", Unit.Pfund },
				                                                                   { "lb.", Unit.Pfund },
				                                                                   { "pound", Unit.Pfund },
				                                                                   { "pound.", Unit.Pfund },
				                                                                   { "pfund", Unit.Pfund },
				                                                                   { "pfund.", Unit.Pfund },
				                                                                   { "lbs", Unit.Pfund },
				                                                                   { "lbs.", Unit.Pfund },
				                                                                   { "t", Unit.Tonne },
				                                                                   { "t.", Unit.Tonne },
				                                                                   { "to", Unit.Tonne },
				                                                                   { "to.", Unit.Tonne },
				                                                                   { "tonne", Unit.Tonne },
				                                                                   { "ton.", Unit.Tonne },
			                                                                   });

		#endregion

		#region Fields

		/// <summary>
		/// Null means the multiplier has not been decided yet. The first getter read fixes it from
		/// the Volume at that moment, so a later change to Volume no longer moves the multiplier.
		/// </summary>
		private int? _unitMultiForBezug;

		#endregion

		#region Properties

		/// <summary>
		/// the unit-value of the Grundpreis; if e.g. liter then Milliliter
	/// </summary>
	/// <example>Unit = Milliliter</example>
	public Unit Unit { get; set; }

	/// <summary>
	/// the amount-value of the Grundpreis; if e.g. liter then 0,1
	/// </summary>
	/// <example>Volume = 100</example>
	public double Volume { get; set; }

	/// <summary>
	/// the liefermenge-value of the Grundpreis; if e.g. liter then 0,2
	/// </summary>
	/// <example>BezugsVolume = 200</example>
	public double BezugsVolume { get; set; }

		#endregion

		/// <summary>
		/// Multiplier that the base price is quoted per, e.g. 100 for "per 100 ml". When unset, the
		/// first read stores 100 for a volume between 100 and 1000 and 1 otherwise, and later reads
		/// return that stored value. A value set explicitly,
		/// including the one GetCompleteString sets, is kept for this instance and goes into
		/// serialization with it.
		/// </summary>
		public int UnitMultiForBezug
		{
			get
			{
				// The lazy choice happens only once per instance. Any set value, including 0 or a
				// negative number, stays in place because the setter never stores null.
				if (_unitMultiForBezug == null)
				{
					// Both bounds are strict. Volume 250 gives 100, so the price is quoted per 100
					// units; Volume 100, 1000 or 50 each give 1.
					if (1000 > this.Volume && this.Volume > 100)
					{
						_unitMultiForBezug = 100;
					}
					else
					{
						_unitMultiForBezug = 1;
					}
				}

				return _unitMultiForBezug ?? 1;
			}
			set
			{
				_unitMultiForBezug = value;
			}
		}

		/// <summary>
		/// Returns the price per unit as text, where preis is the price for Volume units. Example:
		/// Volume 500 with Unit Milliliter and preis 2.50 gives 2.5 / 500 = 0.005. The multiplier
		/// resolves to 100 from Volume, so the amount becomes 0.5, printed as a currency amount
		/// followed by "/100ml". With beachteHändlerBezugsVolume set, this call changes the
		/// instance.
		/// </summary>
		public string GetCompleteString(decimal preis, Waehrung waehrung, bool beachteHändlerBezugsVolume, bool nutzeIsoAnstattSymbol = false)
		{
			// The division and scaling below are done in double; the result is only rounded by the
			// two-decimal format specifiers.
			var preisAsDouble = (double)preis;
			var einheitLabel = this.GetEinheitAbkürzung();
			// If GetEinheitAbkürzung has no abbreviation, for example for Unit.Unknown, the enum
			// member's name is printed instead.
			if (einheitLabel.IsNullOrEmpty())
			{
				einheitLabel = Unit.ToString();
			}

			// Volume is expected to be positive, as Create ensures. With a Volume of 0, double
			// division yields infinity or NaN rather than an exception, and that value is then
			// formatted.
			preisAsDouble /= this.Volume;

			// BezugsVolume values of 1 or less, including the default 0, leave the multiplier
			// alone. A fractional value is truncated by the cast: 250.9 becomes 250.
			if (beachteHändlerBezugsVolume && this.BezugsVolume > 1)
			{
				// This goes through the property setter, so the value persists. A later call
				// without the flag still prints per 250 on this instance.
				this.UnitMultiForBezug = (int)this.BezugsVolume;
			}

			// This read can be the first one, which fixes the lazy multiplier from Volume. It must
			// come after the BezugsVolume step so that a merchant value, once stored, wins.
			if (this.UnitMultiForBezug > 1)
			{
				preisAsDouble *= this.UnitMultiForBezug;
			}

			// The culture chosen for the currency decides the decimal and group separators and,
			// for "c2", the currency symbol and its position.
			var cultureInfo = waehrung.ToCultureInfo();

			if (nutzeIsoAnstattSymbol)
			{
				// The ISO branch prints the number with "n2" (grouped, two decimals) and appends
				// the ISO code from WaehrungsUtil in place of a symbol.
				var currencyIso = WaehrungsUtil.ToIso(waehrung);

				// Argument positions differ between the two formats. In the first, {1} is the
				// label and {2} the ISO code. In the second, {1} is the multiplier, {2} the label
				// and {3} the code, giving "<amount> <code>/100ml".
				return this.UnitMultiForBezug == 1
						   ? string.Format(cultureInfo, "{0:n2} {2}/{1}", preisAsDouble, einheitLabel, currencyIso)
						   : string.Format(cultureInfo, "{0:n2} {3}/{1}{2}", preisAsDouble, this.UnitMultiForBezug, einheitLabel, currencyIso);
			}

			// With multiplier 1 the suffix is just "/ml". Otherwise the multiplier is written
			// directly before the label with no space, as in "/100ml".
			return this.UnitMultiForBezug == 1
					   ? string.Format(cultureInfo, "{0:c2}/{1}", preisAsDouble, einheitLabel)
					   : string.Format(cultureInfo, "{0:c2}/{1}{2}", preisAsDouble, this.UnitMultiForBezug, einheitLabel);
		}

		/// <summary>
		/// Returns null when the text is empty after trimming, when the unit part matches an
		/// invalid word, or when the resulting volume is not positive. A number found in the text
		/// multiplies the volume argument. ("500ml", 1, 0) and ("ml", 500, 0) both give Milliliter
		/// with volume 500, and ("2 l", 3, 0) gives Liter with volume 6.
		/// </summary>
		public static Grundpreis Create(string unit, double volume, double bezugVolume)
		{
			// Lowering here means the scan in GetUnit, the number scan and the unit[0] letter test
			// below all see lower-case text.
			unit = unit.ToLower().Trim();

			if (!unit.HasContent())
			{
				return null;
			}

			// The scan can return text with a leading space, as in " ml" from "100 ml". Trimming
			// is what lets the result match Mapping keys and UnitsWithMultiplier1.
			var unitString = GetUnit(unit).Trim();

			// The number is read from the full text, not from unitString, so for "m2" it is 2 even
			// though GetUnit already turned the text into a plain unit name.
			var unitNumber = GetUnitNumber(unit);

			if (unitNumber != null)
			{
				// In "m2" or "cm3" the digit is the exponent, not an amount. Without this check
				// "m2" would double the volume. A text starting with a digit, as "2 m2", keeps its
				// amount. UnitsWithMultiplier1 has to list exactly the normalized names GetUnit
				// returns for these units.
				if (UnitsWithMultiplier1.Contains(unitString) && Char.IsLetter(unit[0]))
				{
					unitNumber = 1;
				}

				// Rounding to four decimals removes binary noise from the product. For example,
				// 0.3 * 3 is 0.8999999999999999 in double and is stored as 0.9. Midpoints round
				// away from zero, so 0.00005 becomes 0.0001.
				volume = Math.Round(volume * unitNumber.Value, 4, MidpointRounding.AwayFromZero);
			}

			// MapUnit runs only after both checks pass, so a rejected word never reaches the
			// similarity search.
			if (IsValid(unitString) && IsValid(volume))
			{
				// BezugsVolume is stored as passed and is not scaled by the number found in the
				// text.
				var grundpreis = new Grundpreis
				                 {
					                 Unit = MapUnit(unitString),
					                 Volume = volume,
					                 BezugsVolume = bezugVolume
				};

				return grundpreis;
			}

			return null;
		}

		#region Methods

		/// <summary>
		/// Returns the unit part of the text. Squared and cubed spellings, including spaced and
		/// caret forms, are normalized first. This has to run before the digit scan, because the
		/// scan stops at a spaced exponent digit: "m 2" would come out as "m", meaning metre,
		/// with the number 2.
		/// </summary>
		private static string GetUnit(string unit)
		{
			// The list checks use this lowered, trimmed copy. The character scan below works on
			// unit as passed, and its indexes refer to that string.
			var test = unit.ToLower().Trim();

			if (UnitsMm2.Contains(test))
			{
				return "mm2";
			}

			if (UnitsCm2.Contains(test))
			{
				return "cm2";
			}

			if (UnitsDm2.Contains(test))
			{
				return "dm2";
			}

			if (UnitsM2.Contains(test))
			{
				return "m2";
			}

			if (UnitsMm3.Contains(test))
			{
				return "mm3";
			}

			if (UnitsCm3.Contains(test))
			{
				return "cm3";
			}

			if (UnitsDm3.Contains(test))
			{
				return "dm3";
			}

			if (UnitsM3.Contains(test))
			{
				return "m3";
			}

			// The scan starts at the first character that is neither a digit, a comma nor a
			// period, and ends just before the next digit that is no exponent 2 or 3 right after
			// "m" or "^". Examples: "500ml" gives "ml". "100 ml" gives " ml", which the caller
			// trims. "2 m2" gives " m2". "2x3m" gives "x". A text with no letters gives an empty
			// string.
			var chars = unit.ToCharArray();
			// A value of -1 means no unit character has been seen yet. A value of chars.Length
			// means the unit runs to the end when no ending digit is found.
			var indexOfFirstCharacter = -1;
			var indexOfLastCharacter = chars.Length;
			for (var i = 0; i < chars.Length; i++)
			{
				var chr = chars[i];

				if (!Char.IsDigit(chr))
				{
					// Leading digits, commas and periods are skipped, so "1,5l" and "1.5l" both
					// give "l". A period after the first unit character stays part of the result,
					// which keeps "stk." intact.
					if (indexOfFirstCharacter < 0 && chr != ',' && chr != '.')
					{
						indexOfFirstCharacter = i;
					}
				}
				else if (indexOfFirstCharacter >= 0)
				{
					// Setting the start index required an earlier character, so i is at least 1
					// here and chars[i - 1] is in range. Only a single 2 or 3 after "m" or "^"
					// counts as an exponent. "2m^3" keeps "m^3", which is a Mapping key, while
					// "m22" stops after "m" because another digit follows. A digit after "l", as
					// in "l2", always ends the unit.
					if ((chr == '2' || chr == '3') && (chars[i - 1] == 'm' || chars[i - 1] == '^') && (i + 1 == chars.Length || !Char.IsDigit(chars[i + 1])))
					{
						continue;
					}

					// Any other digit ends the unit part, so "5ml6" gives "ml".
					indexOfLastCharacter = i;

					break;
				}
			}

			// This fails only when no unit character was found, as for "500" or "1,5". The method
			// then returns an empty string.
			if (0 <= indexOfFirstCharacter && indexOfFirstCharacter < indexOfLastCharacter && indexOfLastCharacter <= chars.Length)
			{
				return unit.Substring(indexOfFirstCharacter, indexOfLastCharacter - indexOfFirstCharacter);
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns the first run of digits and commas, or null when there is none or it cannot be
		/// parsed. Periods are turned into commas first, so "1.5 l" is parsed from "1,5". The comma
		/// is read as the decimal separator in every culture.
		/// </summary>
		private static double? GetUnitNumber(string unit)
		{
			// Periods are turned into commas so that both separators fall into the same run of
			// digits and commas below.
			unit = unit.Replace('.', ',');

			var chars = unit.ToCharArray();
			var indexOfFirstCharacter = -1;
			var indexOfLastCharacter = chars.Length;
			for (var i = 0; i < chars.Length; i++)
			{
				// A run starts at the first digit or comma, wherever it appears, and only that
				// first run is used. For "2x3m" the number is 2.
				if (Char.IsDigit(chars[i]) || chars[i] == ',')
				{
					if (indexOfFirstCharacter < 0)
					{
						indexOfFirstCharacter = i;
					}
				}
				else if (indexOfFirstCharacter >= 0)
				{
					// The run ends at the first character that is neither a digit nor a comma. If
					// none follows, it runs to the end of the text.
					indexOfLastCharacter = i;

					break;
				}
			}

			var result = 0.0;
			// The commas are turned back into periods for the invariant-culture parse. A run with
			// more than one separator, as in "1,2,3", becomes "1.2.3" and fails to parse, so the
			// method returns null. Text with no digit or comma also returns null.
			if (0 <= indexOfFirstCharacter && indexOfFirstCharacter < indexOfLastCharacter && indexOfLastCharacter <= chars.Length &&
			    double.TryParse(unit.Substring(indexOfFirstCharacter, indexOfLastCharacter - indexOfFirstCharacter).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
			{
				return result;
			}

			return null;
		}

		private static bool IsValid(double volume)
		{
			// Zero, negative values and NaN all fail, because NaN compares false with 0.
			return volume > 0;
		}

		/// <summary>
		/// Rejects units that match any packaging, time or generic-unit entry, ignoring case. The
		/// match is done by the ContainsNone extension, after "quadrat" is left out so its "at"
		/// does not reject "quadratmeter".
		/// </summary>
		private static bool IsValid(string unit)
		{
			return unit.Replace("quadrat", string.Empty).ContainsNone(InvalidUnits, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Returns the Unit for a normalized unit name. It tries an exact match first, ignoring
		/// case through the dictionary's comparer, and otherwise picks the key with the highest
		/// similarity score. Because of this fallback, any text that passes IsValid gets some Unit:
		/// Create can yield only values present in Mapping, or Stück.
		/// </summary>
		private static Unit MapUnit(string unitName)
		{
			if (Mapping.ContainsKey(unitName))
			{
				return Mapping[unitName];
			}

			// The score comes from MyStringComparer.IsEqual. This loop treats a higher score as
			// closer and relies on no particular range.
			var comparer = new MyStringComparer();

			string similarKey = null;
			var similarity = 0f;

			foreach (string key in Mapping.Keys)
			{
				// The first key enumerated seeds the best score, so a key is chosen even when
				// every score is zero.
				if (similarKey == null)
				{
					similarKey = key;
					similarity = comparer.IsEqual(key, unitName);
				}
				else
				{
					var myValue = comparer.IsEqual(key, unitName);
					// The comparison is strictly greater, so on a tie the key enumerated earlier
					// is kept.
					if (myValue > similarity)
					{
						similarKey = key;
						similarity = myValue;
					}
				}
			}

			// If no key was chosen, Unit.Stück is returned.
			return !similarKey.IsNullOrEmpty() ? Mapping[similarKey] : Unit.Stück;
		}

		/// <summary>
		/// Returns null for Unit.Unknown. Any exception is logged and also returns null, so callers
		/// must handle null.
		/// </summary>
		public static string GetEinheitAbkürzung(Unit unit)
		{
			try
			{
				switch (unit)
				{
					case Unit.Unknown:
						return null;
					default:
						// Builds a throwaway instance so that the instance switch stays the single
						// table of abbreviations. Unit.Unknown is handled before the instance is
						// built.
						return new Grundpreis { Unit = unit }.GetEinheitAbkürzung();
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
				return null;
			}
		}

		public string GetEinheitAbkürzung()
		{
			// Maps the current Unit to the short label printed by GetCompleteString. Most labels
			// are also Mapping keys: "mm2" or "l" map back to the same unit. "lbs" is an
			// exception, since Mapping maps it to Pfund rather than Lbs.
			switch (this.Unit)
			{
				case Unit.Milliliter:
					return "ml";
				case Unit.ZentiLiter:
					return "cl";
				case Unit.DeziLiter:
					return "dl";
				case Unit.Liter:
					return "l";
				case Unit.MilliGramm:
					return "mg";
				case Unit.Gramm:
					return "g";
				case Unit.KiloGramm:
					return "kg";
				case Unit.MilliMeter:
					return "mm";
				case Unit.ZentiMeter:
					return "cm";
				case Unit.Dezimeter:
					return "dm";
				case Unit.Meter:
					return "m";
				// Mapping contains no KiloMeter or Lbs values, so only instances whose Unit is set
				// directly reach this case and the Lbs case.
				case Unit.KiloMeter:
					return "km";
				case Unit.QuadratMilliMeter:
					return "mm2";
				case Unit.QuadratZentiMeter:
					return "cm2";
				case Unit.QuadratDeziMeter:
					return "dm2";
				case Unit.QuadratMeter:
					return "m2";
				case Unit.KubikMilliMeter:
					return "mm3";
				case Unit.KubikZentiMeter:
					return "cm3";
				case Unit.KubikDeziMeter:
					return "dm3";
				case Unit.KubikMeter:
					return "m3";
				case Unit.Stück:
					// The label is capitalized with a trailing period. Mapping looks it up
					// ignoring case, so "Stk." matches the "stk." key.
					return "Stk.";
				case Unit.Yard:
					return "yrd";
				case Unit.Oz:
					return "oz";
				case Unit.Lbs:
					return "lbs";
				case Unit.Floz:
					return "floz";
				case Unit.Gal:
					return "gal";
				case Unit.Zoll:
					return "in";
				case Unit.Pfund:
					return "lb";
				case Unit.Tonne:
					return "t";
			}

			// Reached for Unknown and any other Unit member not listed above. The static overload
			// and GetCompleteString both handle this null.
			return null;
		}

		/// <summary>
		/// Returns the first pair whose key occurs anywhere in search, ignoring case. Short keys
		/// such as "l", "m" or "g" occur inside many words, so which pair comes back depends on
		/// enumeration order. When no key occurs, the default pair is returned, whose Key is null.
		/// </summary>
		public static KeyValuePair<string, Unit> FindMapping(string search)
		{
			return Mapping.FirstOrDefault(kvp => search.Contains(kvp.Key, StringComparison.OrdinalIgnoreCase));
		}

		#endregion

		/// <summary>
		/// As above, without the merchant's reference volume.
		/// </summary>
		public string GetCompleteString(decimal preis, Waehrung waehrung = Waehrung.EURO)
		{
			// nutzeIsoAnstattSymbol keeps its default of false, so the currency-symbol format is
			// produced. With no currency given, Waehrung.EURO is used.
			return GetCompleteString(preis, waehrung, false);
		}
	}
}
