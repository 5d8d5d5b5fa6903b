/*
 * Carries shipment data for a Wawi object and maps the free-text carrier name to a
 * VersandDienstleister value. TryMapVersandDienstleister reduces the name to its leading letters
 * and first looks for an alias that equals it exactly in the mappings table. If none does, it
 * tests whether an alias's own letter prefix occurs in the name. It returns Other when nothing
 * matches or an exception occurs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Draderel.Utils;

namespace Draderel.Interface
{
	public class VersandInfo : WawiObject
	{
		public bool DhlRahmenvertrag { get; set; }
		public string Versanddienstleister { get; set; }
		public string TrackingNummer { get; set; }
		public string TrackingUrl { get; set; }
		public bool Success { get; set; }
		public DateTime? Versanddatum { get; set; }
		public decimal Gewicht { get; set; }
		public bool Express { get; set; }
		public bool VerwiegePflicht { get; set; }
		public bool TrackingIDPflicht { get; set; }
		public string Hinweis { get; set; }
		public DateTime? Erstelldatum { get; set; }

		/// <summary>
		/// The result depends on Versanddienstleister alone; none of the other shipment properties
		/// are read.
		/// </summary>
		public VersandDienstleister TryMapVersandDienstleister()
		{
			// Other is both the fallback result and the marker each loop tests to see whether a
			// match has been found.
			VersandDienstleister versandDienstleister = VersandDienstleister.Other;
			try
			{
				// Text without content returns Other before any pattern is applied.
				if (!Versanddienstleister.HasContent())
					return versandDienstleister;

				// Only the leading run of letters counts, after removing spaces. "DHL
				// Express" becomes "DHLEXPRESS", and "Ö-Post" yields "Ö".
				var name = Regex.Match(Versanddienstleister.Replace(" ", string.Empty), @"^\p{L}+").ToString().ToUpper();
				// The first word of the input, the only thing a two-letter alias is compared with.
				var firstWord = Regex.Match(Versanddienstleister.Trim(), @"^\p{L}+").ToString().ToUpper();
				// Exact pass: the name must equal an alias in a list. Running it first lets a name
				// such as ABCEXPRESS reach an entry listing ABCEXPRESS even when an earlier entry
				// lists ABC, which the name contains and which would win in the substring pass.
				foreach (var mapping in mappings) 
					if (mapping.Value.Contains(name))
					{
						versandDienstleister = mapping.Key;
						break;
					}

				//wenn manuell nicht gemappt werden konnte, dann mit contains überprüfen
				if (versandDienstleister != VersandDienstleister.Other) return versandDienstleister;

				// Substring pass over the same entries: the first alias whose prefix matches
				// decides, so the order of entries and aliases settles overlaps.
				foreach (var mapping in mappings)
				{
					// The break below only ends the alias loop, so this check at the start of the
					// next entry stops the search. A match in the final entry falls through to the
					// return at the end.
					if (versandDienstleister != VersandDienstleister.Other)
						return versandDienstleister;
					foreach (var partMatch in mapping.Value)
					{
						// An alias is cut to its leading letters like the name, so "KUEHNE+NAGEL" is
						// compared as "KUEHNE".
						var nameMatch = Regex.Match(partMatch.Replace(" ", string.Empty), @"^\p{L}+").ToString().ToUpper();
						// Aliases that begin with no letter have no letter prefix and are used whole.
						if (!nameMatch.HasContent())
							nameMatch = partMatch.ToUpper().Replace(" ", string.Empty);
						//min. 2 Zeichen auswerten
						if (nameMatch.Length < 2) continue;
						// With an empty name, for example from "123 Spedition", nothing can match
						// and the result stays Other. A two-letter alias matches only the whole first
						// word, so "SP Paket" is Sp, but "Spedition Müller" is not.
						if (nameMatch.Length == 2 ? firstWord == nameMatch : name.Contains(nameMatch))
						{
							// An alias of three or more letters only has to occur somewhere in the
							// name, so the name XYZGMBH matches the alias XYZ.
							versandDienstleister = mapping.Key;
							break;
						}
					}
				}
			}
			catch
			{
			}
			// Reached after the substring pass or after a swallowed exception, which leaves
			// whatever value was assigned so far, normally Other.
			return versandDienstleister;
		}

		/// <summary>
		/// Instance table from each carrier value to its aliases, written in upper case without
		/// spaces to match the normalised input. An alias containing a non-letter, such as a plus
		/// sign or hyphen, can never equal the letters-only name in the exact pass. In the
		/// substring pass only its leading letters count, and an alias that reduces to a single
		/// letter is skipped. Since \p{L} treats umlauts as letters, aliases written with Ö or Ü
		/// are compared as they stand.
		/// </summary>
		private Dictionary<VersandDienstleister, List<string>> mappings = new Dictionary<VersandDienstleister, List<string>>
		{
			{VersandDienstleister.Dhl, new List<string> { "DHL", "DHLINTERNATIONAL", "DHLNATIONAL", "DHLGMBH", "DHLAG" }},
			{VersandDienstleister.Ups, new List<string> { "UPS", "UNITEDPARCELSERVICE", "UNITEDPARCELSERVICEOFAMERICA" }},
			{VersandDienstleister.Dpd, new List<string> { "DPD", "DEUTSCHERPAKETDIENST", "DYNAMICPARCELDISTRIBUTION" }},
			{VersandDienstleister.Gls, new List<string> { "GLS", "GENERALLOGISTICSSYSTEMS", "GENERALLOGISTICSYSTEM" }},
			{VersandDienstleister.Hermes, new List<string> { "HERMES", "HERMESEUROPE", "HERMESEUROPA", "HERMESVERSAND", "HERMESLOGISTIKGRUPPE" }},
			{VersandDienstleister.Dp, new List<string> { "POST", "POSTDE", "POSTDEUTSCHLAND", "DEUTSCHEPOST", "DP", "DPOST" }},
			{VersandDienstleister.Dhlexpress, new List<string> { "DHLEXPRESS" }},
			{VersandDienstleister.Fedex, new List<string> { "FEDEX", "FEDERALEXPRESS", "FEDEXCORPORATION", "FED", "FDX" }},
			{VersandDienstleister.Hlg, new List<string> { "HLG" }},
			{VersandDienstleister.Tnt, new List<string> { "TNT" }},
			{VersandDienstleister.Tof, new List<string> { "TOF", "TRANS-O-FLEX", "TRANSOFLEX", "TRANSO", "TRANS", "TOFLEX", "FLEX", "TRANSOF", "T-O-F" }},
			{VersandDienstleister.Iloxx, new List<string> { "ILOXX", "ILOX", "DPDILOXX", "DPDILOX" }},
			{VersandDienstleister.Liefery, new List<string> { "LIEFERY", "LIEFERFACTORY", "LIEFERFACTORYGMBH" }},
			{VersandDienstleister.Öp, new List<string> { "POSTAT", "POSTÖSTERREICH", "POSTÖSTEREICH", "POSTOESTERREICH", "POSTOESTEREICH", "ÖSTERREICHERPOST", "ÖSTERREICHISCHEPOST", "OESTERREICHERPOST", "OESTERREICHISCHEPOST", "ÖSTERREICHPOST", "OESTERREICHPOST", "ÖSTEREICHERPOST", "ÖSTEREICHISCHEPOST", "OESTEREICHERPOST", "OESTEREICHISCHEPOST", "ÖSTEREICHPOST", "OESTEREICHPOST", "ÖP", "ÖPOST", "OEPOST" }},
			{VersandDienstleister.Sp, new List<string> { "POSTCH", "POSTSCHWEIZ", "POSTSWISS", "SCHWEIZERPOST", "SCHWEIZERISCHEPOST", "SCHWEIZPOST", "SWISSPOST", "SP", "SPOST" }},
			{VersandDienstleister.Go, new List<string> { "GO", "GOEXPRESS", "GOLOGISTICS", "GOEXPRESSLOGISTICS" }},
			{VersandDienstleister.NoxxsLogistics, new List<string> { "NOXX", "NOXXSLOGISTICS", "AST", "ASTLOGISTICS", "ASTLOGISTICSGMBH", }},
			{VersandDienstleister.Midway, new List<string> { "MIDWAY", "MIDWAYEXPRESS", "MIDWAYGMBH", "MIDWAYEXPRESSGMBH" }},
			{VersandDienstleister.Tomba, new List<string> { "TOMBA", "TOMBAEXPRESS" }},
			{VersandDienstleister.DerCourier, new List<string> { "DERCOURIER", "DERCOURIERLOG", "DERCOURIERGMBH", "DERCOURIERLOGGMBH" }},
			{VersandDienstleister.ComputerUniverse, new List<string> { "COMPUTERUNIVERSE", "COMPUTERUNIVERSEGMBH" }},
			{VersandDienstleister.Dtl, new List<string> { "DTL", "DEUTSCHETEXTILLOGISTIK", "DTLGMBH", "DEUTSCHETEXTILLOGISTIKGMBH", "DTLDEUTSCHETEXTILLOGISTIK", "DTLDEUTSCHETEXTILLOGISTIKGMBH" }},
			{VersandDienstleister.Dachser, new List<string> { "DACHSER", "DACHSERINTELLIGENTLOGISTICS", "DACHSERSE" }},
			{VersandDienstleister.Emons, new List<string> { "EMONS", "EMONSSPEDITION", "EMONSGMBH", "EMONSSPEDITIONGMBH" }},
			{VersandDienstleister.Gel, new List<string> { "GEL", "GELEXPRESS", "GELEXPRESSLOGISTIK" }},
			{VersandDienstleister.Hellmann, new List<string> { "HELLMANN", "HELLMANNWORLDWIDELOGISTICS", "HELLMANNWORLDWIDELOGISTICSGMBH", "HELLMANNWORLDWIDELOGISTICSGMBHCOKG", "HELLMANNWORLDWIDELOGISTICSGMBHUNDCOKG" }},
			{VersandDienstleister.KuehneNagel, new List<string> { "KUEHNENAGEL", "KUEHNE+NAGEL", "KUEHNE&NAGEL", "KUEHNEPLUSNAGEL", "KUEHNEUNDNAGEL", "KUEHNEANDNAGEL", "KUEHNENAGELINTERNATIONAL", "KUEHNE+NAGELINTERNATIONAL", "KUEHNE&NAGELINTERNATIONAL", "KUEHNEPLUSNAGELINTERNATIONAL", "KUEHNEUNDNAGELINTERNATIONAL", "KUEHNEANDNAGELINTERNATIONAL", "KUEHNENAGELAG", "KUEHNE+NAGELAG", "KUEHNE&NAGELAG", "KUEHNEPLUSNAGELAG", "KUEHNEUNDNAGELAG", "KUEHNEANDNAGELAG", "KUEHNENAGELINTERNATIONALAG", "KUEHNE+NAGELINTERNATIONALAG", "KUEHNE&NAGELINTERNATIONALAG", "KUEHNEPLUSNAGELINTERNATIONALAG", "KUEHNEUNDNAGELINTERNATIONALAG", "KUEHNEANDNAGELINTERNATIONALAG" }},
			{VersandDienstleister.Rhenus, new List<string> { "RHENUS", "RHENUSLOGISTICS", "RHENUSSE", "RHENUSLOGISTICSSE", "RHENUSSECOKG", "RHENUSLOGISTICSSECOKG", "RHENUSSEUNDCOKG", "RHENUSLOGISTICSSEUNDCOKG" }},
			{VersandDienstleister.Schenker, new List<string> { "SCHENKER", "DBSCHENKER", "SCHENKERDEUTSCHLAND", "DBSCHENKERDEUTSCHLAND", "SCHENKERINTERNATIONAL", "DBSCHENKERINTERNATIONAL", "SCHENKERAG", "DBSCHENKERAG", "SCHENKERDEUTSCHLANDAG", "DBSCHENKERDEUTSCHLANDAG", "SCHENKERINTERNATIONALAG", "DBSCHENKERINTERNATIONALAG" }},
			{VersandDienstleister.SpeditionGuettler, new List<string> { "GUETTLER", "SPEDITIONGUETTLER", "GUETTLERLOGISTIK", "SPEDITIONGUETTLERLOGISTIK", "GUETTLERGMBH", "SPEDITIONGUETTLERGMBH", "GUETTLERLOGISTIKGMBH", "SPEDITIONGUETTLERLOGISTIKGMBH", "GÜTTLER", "SPEDITIONGÜTTLER", "GÜTTLERLOGISTIK", "SPEDITIONGÜTTLERLOGISTIK", "GÜTTLERGMBH", "SPEDITIONGÜTTLERGMBH", "GÜTTLERLOGISTIKGMBH", "SPEDITIONGÜTTLERLOGISTIKGMBH" }}
		};
	}
}
