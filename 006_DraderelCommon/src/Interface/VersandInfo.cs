/*
 * Holds the shipping data of one record and turns its free-text carrier name into a
 * VersandDienstleister value, which then drives the display name and the tracking URL.
 * GetVersanddienstleisterFromString does the matching in three passes over the static Mappings
 * table: an exact match on a normalized key, then a looser match on each alias, then a comparison
 * with each carrier's description. TryMapVersandDienstleister runs this on the
 * Versanddienstleister text and caches the result in an instance field. TrackingUrlWithFallback
 * and HumanReadableName both fill that cache on first use. TrackingUrlMappings supplies a URL
 * template for the mapped carrier when no explicit TrackingUrl is stored. Besides the two tables,
 * the class exposes a static list of freight-forwarder carriers and a constant for the unset
 * carrier, both pointing at fixed enum values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Draderel.Common.Interface
{
    /// <summary>
    /// Combines plain auto-properties, which hold the record's stored values, with a lazily
    /// computed carrier mapping. Every member that needs the mapped carrier reads the private cache
    /// field and calls TryMapVersandDienstleister only while that field is still empty. Once set,
    /// the cache is never cleared by any member here. The static tables are built once per type and
    /// are only read afterwards, so all instances share them.
    /// </summary>
    public class VersandInfo : WawiObject
    {
        #region Objektvariablen

        /// <summary>
        /// Diese Variable ist unser interner Speicher für den aus <see cref="VersandInfo.Versanddienstleister"/>
        /// ermittelten Versanddienstleister.
        /// </summary>
        private VersandDienstleister? _internalVersandDienstleister;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Plain flag with no logic attached. No member of this class reads it, so it has no effect
        /// on the carrier mapping or on the tracking URL.
        /// </summary>
        public bool DhlRahmenvertrag { get; set; }

        /// <summary>
        /// This raw carrier text is the input to the carrier mapping. TryMapVersandDienstleister
        /// reads it only until the cache field has a value. If the text is assigned after
        /// HumanReadableName or TrackingUrlWithFallback has already run, the new text does not
        /// change the mapped carrier of this instance.
        /// </summary>
        public string Versanddienstleister { get; set; }

        /// <summary>
        /// Kept beside Versanddienstleister but never read by this class. The mapping, the display
        /// name and the tracking URL all work from Versanddienstleister alone.
        /// </summary>
        public string VersanddienstleisterOriginalWawi { get; set; }

        /// <summary>
        /// The shipment's tracking number is not inserted anywhere in this class.
        /// TrackingUrlWithFallback returns templates that still contain #IdentCode#, so whatever
        /// builds the final link has to put this value in.
        /// </summary>
        public string TrackingNummer { get; set; }
        /// <summary>
        /// The attribute covers the whole property, so every read and every write outside an
        /// obsolete context raises the compiler warning. Even when it is set,
        /// TrackingUrlWithFallback passes this value on unchanged, ahead of any template.
        /// </summary>
        [Obsolete("Dont use TrackingUrl - Getter. Use TrackingUrlWithFallback instead !")]
        public string TrackingUrl { get; set; }

        /// <summary>
        /// Plain flag. Nothing in this class sets it or reads it, so it plays no part in the
        /// mapping.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Nullable, so an unknown shipping date stays null instead of taking DateTime's default.
        /// Some templates in TrackingUrlMappings contain #Tag#, #Monat# and #Jahr#, and this class
        /// fills none of them.
        /// </summary>
        public DateTime? Versanddatum { get; set; }

        /// <summary>
        /// Stored as decimal, so fractional weights keep their exact decimal digits. No member of
        /// this class checks or converts it.
        /// </summary>
        public decimal Gewicht { get; set; }

        /// <summary>
        /// Plain flag. The carrier mapping ignores it: an Express carrier only results from the
        /// text itself, as in "DHL Express" normalizing to DHLEXPRESS.
        /// </summary>
        public bool Express { get; set; }

        /// <summary>
        /// Plain flag. This class does not enforce it: nothing here checks Gewicht against it.
        /// </summary>
        public bool VerwiegePflicht { get; set; }

        /// <summary>
        /// Plain flag. This class does not enforce it: no member here checks TrackingNummer against
        /// it.
        /// </summary>
        public bool TrackingIDPflicht { get; set; }

        /// <summary>
        /// Free-text note. No member of this class reads or validates it.
        /// </summary>
        public string Hinweis { get; set; }

        /// <summary>
        /// Nullable creation timestamp, kept apart from Versanddatum. Neither value is read by the
        /// mapping or URL logic.
        /// </summary>
        public DateTime? Erstelldatum { get; set; }

        /// <summary>
        /// The return carrier is stored directly as an enum in RetourVersanddienstleiter, not
        /// derived from text. So this tracking number never passes through
        /// GetVersanddienstleisterFromString.
        /// </summary>
        public string RetourenTrackingNummer { get; set; }
        /// <summary>
        /// Enthält den Versanddienstleister im Enum-Format, der für die Retoure verwendet wird.
        /// </summary>
        public VersandDienstleister? RetourVersanddienstleiter { get; set; }
        /// <summary>
        /// Enthält `true`, wenn das im Feld „RetourenTrackingNummer“ enthaltene Tracking von Unicorn stammt.
        /// </summary>
        public bool RetourenIdCameFromUnicorn { get; set; }
        /// <summary>
        /// Gibt je nach Wert im TrackingUrl-Feld, wenn dieses mit einer URL gefüllt ist, 
        /// diesen zurück, ansonsten wird er anhand des Versanddienstleiters ermittelt
        /// </summary>
        public string TrackingUrlWithFallback
        {
            // Resolves in a fixed order: the stored URL first, then the carrier's template, then
            // an empty string. The result is never null as long as the table entries are not null.
            get
            {
                // Reads the obsolete property on purpose. An explicit URL, when HasContent accepts
                // it, takes precedence over any mapped carrier.
                if (TrackingUrl.HasContent())
                {
                    // Returned as stored, whatever the carrier. No placeholder replacement happens
                    // on this path or on the template path.
                    return TrackingUrl;
                }

                // This call is made only for its side effect: it fills
                // _internalVersandDienstleister and its return value is discarded. Each path
                // through TryMapVersandDienstleister that returns stores a value first, so the
                // cache is set before the lookup below.
                if (!_internalVersandDienstleister.HasValue) { TryMapVersandDienstleister(); }
                // The lookup uses the cached enum value, not the raw text, so "Dhl Express", "DHL
                // express" and "DHLEXPRESS" all reach the same template. Other, which empty or
                // unmatched carrier text maps to, has no entry in TrackingUrlMappings, so such
                // records fall through to the empty string.
                if (_internalVersandDienstleister.HasValue && TrackingUrlMappings.TryGetValue(_internalVersandDienstleister.Value, out var url))
                {
                    // This may be an empty string, because several carriers are listed with "" as
                    // their template. It may also be a template with #IdentCode#, #PLZ# or date
                    // placeholders still in it. The caller gets exactly what the table holds.
                    return url;
                }

                // Reached when no carrier could be cached or the cached carrier has no entry in
                // the table. Callers see the same empty string here as for carriers whose template
                // is "".
                return string.Empty;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Gibt anhand des gemappten Versanddienstleisters dessen Beschreibung bzw. Namen zurück, ansonsten den Wert im DB-Feld „Versanddienstleister“
        /// </summary>
        public string HumanReadableName()
        {
            // Fills the cache the same way as TrackingUrlWithFallback. Whichever of the two runs
            // first on an instance decides the carrier that both report afterwards.
            if (!_internalVersandDienstleister.HasValue) { TryMapVersandDienstleister(); }
            // Falls back to the raw stored text when the cache is still empty. Unmatched text does
            // not reach this line after a successful mapping, because it is mapped to Other.
            if (!_internalVersandDienstleister.HasValue) { return Versanddienstleister; }
            // Uses the description of the cached value, with the enum member name as the fallback.
            // ToString on the nullable returns the underlying member's name. For example, text
            // "Dhl Express" maps to Dhlexpress and shows that member's description, or
            // "Dhlexpress" if WithFallback rejects the description. Unknown text such as
            // "Spedition XY" maps to Other, so Other's name is shown, not the raw text.
            return _internalVersandDienstleister.GetDescription().WithFallback(_internalVersandDienstleister.ToString());
        }
        /// <summary>
        /// Gibt je nach Wert in der DB <see cref="VersandInfo.RetourVersanddienstleiter" /> zurück oder eine leere Zeichenkette
        /// </summary>
        public string ReturnHumanReadableName()
        {
            // The return carrier is not mapped from text or cached. It is read straight from the
            // nullable property, and unset yields an empty string rather than a fallback to the
            // outbound carrier.
            if (!RetourVersanddienstleiter.HasValue) { return string.Empty; }
            // Same display rule as HumanReadableName: the description of the enum value, or its
            // member name when WithFallback rejects that description.
            return RetourVersanddienstleiter.GetDescription().WithFallback(RetourVersanddienstleiter.ToString());
        }

        /// <summary>
        /// Gibt je nach Wert im DB-Feld <see cref="VersandInfo.Versanddienstleister"/> anhand
        /// des enthaltenen Textes in den Mappings den Versanddienstleister zurück
        /// </summary>
        public VersandDienstleister TryMapVersandDienstleister()
        {
            // The cache makes the mapping run at most once per instance, for the first
            // Versanddienstleister value seen. Later calls return the stored result even if the
            // text has changed since.
            if (_internalVersandDienstleister.HasValue) { return _internalVersandDienstleister.Value; }
            // Missing text is settled here without calling the static matcher. It gets the same
            // result, Other, that GetVersanddienstleisterFromString would return for empty input.
            if (Versanddienstleister.IsNullOrEmpty())
            {
                // Stores Other in the cache, so repeated calls on a record with no carrier text
                // skip all checks.
                _internalVersandDienstleister = VersandDienstleister.Other;
                // Reading .Value is sound here because the field was assigned a value on the line
                // before.
                return _internalVersandDienstleister.Value;
            }

            // Caches the result of the three-pass search, including Other for text that matches
            // nothing. So an unmatched carrier is also searched for only once.
            _internalVersandDienstleister = GetVersanddienstleisterFromString(Versanddienstleister);
            // The returned value and the cached value are always the same on this path, so callers
            // can use either.
            return _internalVersandDienstleister.Value;
        }

        /// <summary>
        /// Stateless and static: it neither reads nor writes any instance cache, so the same text
        /// always gives the same result for unchanged tables. The three passes run from strict to
        /// loose, and the first hit in any pass ends the search. Input that matches nothing returns
        /// Other, the same value as empty input, so the result alone cannot tell these two cases
        /// apart.
        /// </summary>
        public static VersandDienstleister GetVersanddienstleisterFromString(string needle)
        {
            // Returns before any regex runs. A whitespace-only string is not caught here; it
            // continues to the passes, where it normalizes to an empty key and matches nothing in
            // the first two passes.
            if (needle.IsNullOrEmpty()) { return VersandDienstleister.Other; }

            // One pattern object is used for the input key, the first word and every alias. That
            // way all three are cut and compared under exactly the same character rules.
            var correctLabelRegex = new Regex("(?i)^[a-z0-9äöüß]+");

            // The carrier text is reduced to one normalized key before any lookup: spaces are
            // removed, and then only the leading run of letters a to z, umlauts, ß and digits is
            // kept, because the pattern is anchored at the start and allows only those,
            // case-insensitively. The result is
            // then upper-cased. Examples: "Dhl Express" becomes "DHLEXPRESS", "UPS Standard"
            // becomes "UPSSTANDARD", and "Trans-o-Flex" becomes "TRANS" because the hyphen ends
            // the match. If the text starts with another character, such as a hyphen, the
            // key is an empty string. All later passes compare against this key, not against the
            // raw input, except the description pass at the end.
            var versanddienstleister = correctLabelRegex.Match(needle.Replace(" ", string.Empty)).ToString().ToUpper();
            // The first word of the input, the only thing a two-letter alias is compared with.
            var firstWord = correctLabelRegex.Match(needle.Trim()).ToString().ToUpper();
            //Gehe erst mal von der 100% Treffer Liste aus:
            foreach (var line in Mappings.Where(x => x.Value.Contains(versanddienstleister)))
            {
                // Returns the first entry in the dictionary's enumeration order whose alias list
                // holds the key exactly, using Enumerable.Contains with ordinal string equality.
                // Example: "Trans-o-Flex" gives key TRANS, which is listed for Tof, so Tof is
                // returned here. Aliases with a hyphen, dot, plus or ampersand can never be equal
                // to a key, because the key contains only letters and digits.
                return line.Key;
            }

            //Wenn wir hier landen, dann haben wir nicht den 100%igen Treffer in der Liste aus dem Mappings gefunden, deswegen nehmen
            //wesentlich schwammiger um den Versanddienstleister zu finden
            foreach (var line in Mappings)
            {
                // Visits every alias of every entry and stops at the first accepted one. If
                // several carriers could match, the entry visited first decides. Example, if the
                // entries are visited in the order listed: "Post AT Paket" gives POSTATPAKET,
                // which contains Öp's POSTAT before Dp's POST is reached.
                foreach (var listItem in line.Value)
                {
                    // An exception while testing one alias is swallowed, and the loop moves on to
                    // the next alias, so one failing alias does not end the search.
                    try
                    {
                        // Each alias is normalized the same way as the input, so both sides have
                        // the same form. An alias with punctuation is cut at the first punctuation mark:
                        // "TRANS-O-FLEX" becomes "TRANS", "PARCEL.ONE" becomes "PARCEL", and
                        // "KUEHNE+NAGEL" becomes "KUEHNE". For substring tests the alias therefore
                        // acts by its leading letters only.
                        var correctValue = correctLabelRegex.Match(listItem.Replace(" ", string.Empty)).ToString().ToUpper();
                        // Applies to the alias after the regex cut. Example: "E-PARCEL GROUP"
                        // loses its space, and the match stops at the hyphen, leaving "E". That is
                        // not empty, so the fallback is not taken, and its length of 1 makes the
                        // check below skip it.
                        if (correctValue.IsNullOrEmpty())
                        {
                            // If the alias does not start with a character the pattern allows,
                            // the regex yields an empty string. In that case the whole alias is
                            // used, upper-cased with spaces removed. Without this fallback such
                            // aliases would be empty. An empty alias is skipped by the length
                            // check below, so these aliases would never be tried.
                            correctValue = listItem.Replace(" ", string.Empty).ToUpper();
                        }
                        // Aliases shorter than two characters after normalization are skipped,
                        // because a one-letter substring would match almost any input. Two-letter
                        // aliases such as "GO", "SP", "DP", "CP" and "DX" still take part. They
                        // match only the whole first word of the input, so "SP Paket" is Sp, but
                        // "Spedition Müller" is not.
                        if (correctValue.Length < 2)
                        {
                            //Zu kurze Kürzel würden zu falschen Treffern führen
                            continue;
                        }
                        // Both sides are upper-cased, so an ordinal Contains is enough. Example:
                        // "Hermes Paket" normalizes to HERMESPAKET, which has no exact alias.
                        // Going through the entries, no earlier alias is contained until Hermes's
                        // HERMES is, so Hermes is returned. For a two-letter alias, "ÖP Standard"
                        // has first word ÖP and matches Öp, while "Öpak" would not.
                        if (correctValue.Length == 2 ? firstWord == correctValue : versanddienstleister.Contains(correctValue)) { return line.Key; }
                    }
                    catch
                    {
                    }
                }
            }

            //Wir haben immer noch keinen Dienstleister gefunden, versuchen wir es mit den Beschreibungen
            foreach (var line in Mappings)
            {
                // Exceptions from GetDescription for one entry are swallowed, so the search
                // continues with the remaining carriers.
                try
                {
                    // Compares the raw, untrimmed input with ordinal equality, so it must equal
                    // the description exactly, including case and spaces. Only carriers that have
                    // a key in Mappings are tried here. This is the only pass that can succeed
                    // when the normalized key is empty, for example for input starting with a
                    // hyphen.
                    if (line.Key.GetDescription() == needle)
                    {
                        // A hit here wins even though the text matched no alias in the two earlier
                        // passes.
                        return line.Key;
                    }
                }
                catch
                {
                }
            }

            // Reached when all three passes fail. Example: whitespace-only input "  " gives an
            // empty key and an empty first word. No two-letter alias equals "", no longer alias is
            // contained in "", and no description equals "  ", so Other is returned.
            return VersandDienstleister.Other;

        }

        #endregion

        #region Konstanten

        /// <summary>
        /// Maps each carrier to a URL template. #IdentCode#, #PLZ#, #Tag#, #Monat# and #Jahr# are
        /// placeholders that this class leaves unreplaced, and "" means no template is available.
        /// The initializer adds each pair with Add, so a repeated key would throw when the type is
        /// first initialized. A carrier missing from this table, and one listed with "", both lead
        /// TrackingUrlWithFallback to return an empty string.
        /// </summary>
        private static readonly IReadOnlyDictionary<VersandDienstleister, string> TrackingUrlMappings
            = new Dictionary<VersandDienstleister, string>
                  {
                      {
                          VersandDienstleister.Dhl,
                          "https://nolp.dhl.de/nextt-online-public/set_identcodes.do?idc=#IdentCode#&lang=de"
                      },
                      {
                          VersandDienstleister.Ups,
                          "http://wwwapps.ups.com/WebTracking/track?loc=de_DE&track.x=Track&trackNums=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Dpd,
                          "http://extranet.dpd.de/cgi-bin/delistrack?typ=1&lang=de&pknr=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Gls,
                          "https://gls-group.eu/DE/de/paketverfolgung?match=#IdentCode#&txtAction=71000"
                      },
                      {
                          VersandDienstleister.Hermes,
                          "http://tracking.hlg.de/Tracking.jsp?TrackID=#IdentCode#"
                      }, // YES. HERMES used the HLG URL.
                    {
                          VersandDienstleister.Dp,
                          "https://www.deutschepost.de/sendung/simpleQueryResult.html?" +
                          "form.sendungsnummer=#IdentCode#&" +
                          "form.einlieferungsdatum_tag=#Tag#&" +
                          "form.einlieferungsdatum_monat=#Monat#&" +
                          "form.einlieferungsdatum_jahr=#Jahr#"
                      },
                      {
                          VersandDienstleister.Dhlexpress,
                          "http://www.dhl.com/en/express/tracking.html" // No tracking id url available
                      },
                      {
                          VersandDienstleister.Fedex,
                          "https://www.fedex.com/fedextrack/?tracknumbers=#IdentCode#&locale=de_DE&cntry_code=de"
                      },
                      {
                          VersandDienstleister.Hlg,
                          ""
                      },
                      {
                          VersandDienstleister.Tnt,
                          "http://www.tnt.de/servlet/Tracking?" +
                          "respCountry=de&" +
                          "respLang=de&" +
                          "navigation=1&" +
                          "page=1&" +
                          "sourceID=1&" +
                          "sourceCountry=ww&" +
                          "plazaKey=&" +
                          "refs=&" +
                          "requesttype=GEN&" +
                          "genericSiteIdent=&" +
                          "searchType=CON&" +
                          "cons=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Tof,
                          "https://www.trans-o-flex.com/sendungsverfolgung/login"
                      },
                      {
                          VersandDienstleister.Iloxx,
                          "http://www.iloxx.de/net/einzelversand/tracking.aspx?ix=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Liefery,
                          "https://track.liefery.com/#IdentCode#"
                      },
                      {
                          VersandDienstleister.Öp,
                          "http://www.post.at/tnt_result.php?pnum0=#IdentCode#&x=9&y=7"
                      },
                      {
                          VersandDienstleister.Sp,
                          "http://www.post.ch/swisspost-tracking?" +
                          "formattedParcelCodes=#IdentCode#;&" +
                          "p_language=de"
                      },
                      {
                          VersandDienstleister.Go,
                          "https://order.general-overnight.com/ax4/control/customer_service?" +
                          "hash=JMJyKOfE1v&" +
                          "lang=de&" +
                          "shId=#IdentCode#"
                      },
                      {
                          VersandDienstleister.NoxxsLogistics,
                          "https://srv4.thalmaier.de/gel/send/DE-de/Sendungssuche.aspx?snr=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Midway,
                          "https://www.midway-express.de/tracking.html"
                      },
                      {
                          VersandDienstleister.Tomba,
                          "http://www.tomba-express.com/"
                    },
                    {
                          VersandDienstleister.DerCourier,
                          ""
                      },
                      {
                          VersandDienstleister.ComputerUniverse,
                          "https://www.computeruniverse.net/de/order/tracking"
                      },
                      {
                          VersandDienstleister.Dtl,
                          "http://www.dtl.de/sendungsverfolgung/?" +
                          "__referrer%5B%40extension%5D=&" +
                          "__referrer%5B%40controller%5D=Standard&" +
                          "__referrer%5B%40action%5D=index&" +
                          "__referrer%5Barguments%5D=YTowOnt9045b703ab579098dfa0397f1bbd59c7c9605780d&" +
                          "__referrer%5B%40request%5D=a%3A3%3A%7Bs%3A10%3A%22%40extension%22%3BN%3Bs%3A11%3A%22%40controller%22%3Bs%3A8%3A%22Standard%22%3Bs%3A7%3A%22%40action%22%3Bs%3A5%3A%22index%22%3B%7D786f3283cd90a7424f8a7cd1275eca6419b61d17&" +
                          "__trustedProperties=a%3A1%3A%7Bs%3A2%3A%22no%22%3Bi%3A1%3B%7Db74657434665a493849fc8682563940ee4c09e1c&" +
                          "no=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Dachser,
                          "https://elogistics.dachser.com/shp2s/?search=#IdentCode#&javalocale=de_DE"
                      },
                      {
                          VersandDienstleister.Emons,
                          "https://www.esisk.de/tracking.php?lang=de&ID=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Gel,
                          "https://srv4.thalmaier.de/gel/send/DE-de/Sendungssuche.aspx?sp=1&snr=#IdentCode#&submit.x=11&submit.y=11"
                      },
                      {
                          VersandDienstleister.Hellmann,
                          "https://portal.emea.hellmann.net/tracking-public/search/#/road/#IdentCode#"
                      },
                      {
                          VersandDienstleister.KuehneNagel,
                          "https://onlineservices.kuehne-nagel.com/public-tracking/shipments/?query=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Rhenus,
                          "https://portal.fl.rhenus.com/portal/trackAndTrace/shipment?shipmentid=#IdentCode#&hashCode=e388c1c5df4933fa01f6da9f92595589"
                      },
                      {
                          VersandDienstleister.Schenker,
                          "https://eschenker.dbschenker.com/nges-portal/public/de-DE_DE/#!/tracking/schenker-search?refNumber=#IdentCode#"
                      },
                      {
                          VersandDienstleister.SpeditionGuettler,
                          "https://lbo.guettlerlogistik.de/LBASEOnline/appLogin2.jsp"
                      },
                      {
                          VersandDienstleister.Hauler,
                          ""
                      },
                      {
                          VersandDienstleister.Bursped,
                          "https://tracking.bursped.de/tracking/anon/anondetail.seam?colliScanNumber=#IdentCode#&j_idt159=Suche"
                      },
                      {
                          VersandDienstleister.Cargoline,
                          "https://trackandtrace.cepra.de/Oms/Auth/Login?ReturnUrl=%2f"
                      },
                      {
                          VersandDienstleister.Ids,
                          "https://www.ids-logistik.de/e-services/sendungsverfolgung/sendungssuche?id=#IdentCode#&zip=#PLZ#"
                      },
                      {
                          VersandDienstleister.PostItaliane,
                          "https://www.poste.it/cerca/index.html#/risultati-spedizioni/#IdentCode#"
                      },
                      {
                          VersandDienstleister.TransFm,
                          "https://www.transmf.eu/track-and-trace/"
                      },
                      {
                          VersandDienstleister.Zufall,
                          "https://zufall.trackandtrace.conizi.io/Oms/Auth/Login?ReturnUrl=%2f"
                      },
                      {
                          VersandDienstleister.FourPx,
                          "http://track.4px.com/query/#IdentCode#?"
                      },
                      {
                          VersandDienstleister.BPost,
                          "https://track.bpost.cloud/btr/web/#/home?lang=de&itemCode=#IdentCode#&postalCode=#PLZ#"
                      },
                      {
                          VersandDienstleister.ChinaEms,
                          "http://www.ems.com.cn/english.html"
                      },
                      {
                          VersandDienstleister.ChinaPost,
                          "https://www.chinapostaltracking.com/package-tracking/?trackingno=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Chronopost,
                          "https://www.chronopost.fr/fr/chrono_suivi_search?listeNumerosLT=#IdentCode#&lang=en"
                      },
                      {
                          VersandDienstleister.CneExpress,
                          "https://www.cne.com/english/?no=#IdentCode#"
                      },
                      {
                          VersandDienstleister.ColisPrive,
                          "https://www.colisprive.fr"
                      },
                      {
                          VersandDienstleister.Colissimo,
                          "http://www.colissimo.fr/portail_colissimo/suivre.do?language=fr_FR"
                      },
                      {
                          VersandDienstleister.Geodis,
                          "https://iris.geodis.com/Account/GeneralSearch.aspx?searchvalue=#IdentCode#"
                      },
                      {
                          VersandDienstleister.LaPoste,
                          "https://www.laposte.fr/particulier/outils/suivre-vos-envois"
                      },
                      {
                          VersandDienstleister.MalaysiaPost,
                          "https://www.pos.com.my/quick-access/track-trace/"
                      },
                      {
                          VersandDienstleister.MondialRelay,
                          "http://www.mondialrelay.fr/suivi-de-colis"
                      },
                      {
                          VersandDienstleister.PostNl,
                          "http://postnl.post/tracktrace"
                      },
                      {
                          VersandDienstleister.RelaisColis,
                          "https://www.relaiscolis.com/suivi-de-colis"
                      },
                      {
                          VersandDienstleister.RoyalMail,
                          "https://www.royalmail.com/track-your-item#/"
                      },
                      {
                          VersandDienstleister.SfExpress,
                          "https://www.sf-express.com/de/en/dynamic_function/waybill/"
                    }, 
                    {
                          VersandDienstleister.SfcService,
                          "http://www.sfcservice.com/track/track/advanced-track"
                      },
                      {
                          VersandDienstleister.SingaporePost,
                          "https://www.singpost.com/track-items"
                      },
                      {
                          VersandDienstleister.Usps,
                          "https://tools.usps.com/go/TrackConfirmAction?tRef=fullpage&tLc=2&text28777=&tLabels=#IdentCode#%2C"
                      },
                      {
                          VersandDienstleister.Yanwen,
                          "https://track.aftership.com/yanwen/#IdentCode#?referrer=https%3A%2F%2Fwww.aftership.com%2Fde%2Fcouriers%2Fyanwen"
                      },
                      {
                          VersandDienstleister.Amati,
                          "http://tracking.amatijr.com/"
                      },
                      {
                          VersandDienstleister.Brtid,
                          "https://vas.brt.it/vas/sped_det_show.hsm?referer=sped_numspe_par.htm" +
                          "&ChiSono=#IdentCode#" +
                          "&ClienteMittente=" +
                          "&DataInizio=" +
                          "&DataFine=" +
                          "&RicercaChiSono=Ricerca"
                      },
                      {
                          VersandDienstleister.Brtrifmit,
                          "https://vas.brt.it/vas/sped_det_show.hsm?referer=sped_numspe_par.htm" +
                          "&ChiSono=#IdentCode#" +
                          "&ClienteMittente=" +
                          "&DataInizio=" +
                          "&DataFine=" +
                          "&RicercaChiSono=Ricerca"
                      },
                      {
                          VersandDienstleister.Brtsped,
                          "https://vas.brt.it/vas/sped_det_show.hsm?referer=sped_numspe_par.htm" +
                          "&&Nspediz=#IdentCode#" +
                          "&RicercaNumeroSpedizione=Ricerca"
                      },
                      {
                          VersandDienstleister.Correos,
                          "http://www.correos.es/ss/Satellite/site/aplicacion-4000003383089-herramientas_y_apps/detalle_app-sidioma=es_ES?numero=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Energo,
                          "http://www.energologistic.it/tracking/result/?token=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Fercam,
                          "http://track.fercam.com/DirektShip/#IdentCode#?new_lang=2"
                      },
                      {
                          VersandDienstleister.Nexive,
                          "https://www.sistemacompleto.it/Tracking-Spedizioni-Nexive.aspx?b=#IdentCode#&lang=IT"
                      },
                      {
                          VersandDienstleister.Sda,
                          "http://www.sda.it/SITO_SDA-WEB/dispatcher?button=+" +
                          "&id_ldv=#IdentCode#" +
                          "&invoker=home" +
                          "&LEN=" +
                          "&execute2=ActionTracking.doGetTrackingHome"
                      },
                      {
                          VersandDienstleister.SgtFlyer,
                          "https://mybizportal.sogetras.it/Public/RicercaLdv.aspx?ldv=#IdentCode#"
                      },
                      {
                          VersandDienstleister.Tecnotrans,
                          "http://www.elaborazionedati.cloud/tracking.cfm"
                      },
                      {
                          VersandDienstleister.DhlFreight,
                          "https://activetracing.dhl.com/DatPublic/datSelection.do"
                      },
                      {
                          VersandDienstleister.ParcelOne,
                          "https://parcel.one/tracking?trackno=#IdentCode#&zip=#PLZ#"
                      },
                      {
                          VersandDienstleister.EParcel,
                          ""
                      },
                      {
                          VersandDienstleister.Gdsk,
                          "https://www.gdsk.de/index.php?ID=2"
                      },
                      {
                          VersandDienstleister.PaketAgEasyLox,
                          "https://paket.ag/Paket-Notfallservice:_:8000.html" // Es gibt leider keine URL zum Tracking direkt
                    },
                      {
                          VersandDienstleister.Bjs,
                          "https://www.bjshomedelivery.com/track?OrderReference=#IdentCode#"
                      },
                    {
                          VersandDienstleister.DhlHomeDelivery,
                          "https://track.aftership.com/trackings?tracking-numbers=#IdentCode#&courier=dhl-deliverit"
                      },
                      {
                          VersandDienstleister.EuWayfairDeliveryNetwork,
                          ""
                      },
                      {
                          VersandDienstleister.DxFreight,
                          "https://www.dxdelivery.com/consumer/my-tracking/"
                      },
                      {
                          VersandDienstleister.HermesEinrichtungsService,
                          "http://tracking.hlg.de/Tracking.jsp?TrackID=#IdentCode#"
                      }, // YES HERMES. You use the HLG URL ;)
                    {
                          VersandDienstleister.JanKrediet,
                          "https://my.jankrediet.nl/login"
                      },
                      {
                          VersandDienstleister.JanKredietLineHaul,
                          "https://my.jankrediet.nl/login"
                      },
                      {
                          VersandDienstleister.LkwWalter,
                          ""
                      },
                      {
                          VersandDienstleister.Lutterworth,
                          ""
                      },
                      {
                          VersandDienstleister.Network,
                          "https://www.ids-portal.com/portal/"
                      },
                      {
                          VersandDienstleister.Panther,
                          "https://pgtrack.com/#IdentCode#"
                      },
                      {
                          VersandDienstleister.Parcelforce,
                          "https://www.parcelforce.com/track-trace"
                      },
                      {
                          VersandDienstleister.Xdp,
                          "https://www.xdp.co.uk/track.php?c=#IdentCode#&code=#PLZ#"
                      } ,
                      {
                          VersandDienstleister.Packeta,
                          "https://tracking.packeta.com/de/?id=#IdentCode#"
                      },
                      {
                          VersandDienstleister.CargoInternational,
                          "https://www.cargointernational.de/sendungsverfolgung/tracking/#IdentCode#"
                      },
                      {
                          VersandDienstleister.OtherForwarder,
                          ""
                      }
                  };

        /// <summary>
        /// Enthält Versanddienstleister, die Speditions-Versanddienstleister sind.
        /// </summary>
        public static readonly List<VersandDienstleister> SpeditionsVersandDienstleister =
            new List<VersandDienstleister>
                {
                    VersandDienstleister.DhlFreight,
                    VersandDienstleister.Hellmann,
                    VersandDienstleister.Schenker,
                    VersandDienstleister.Ids,
                    VersandDienstleister.Emons,
                    VersandDienstleister.Dachser,
                    VersandDienstleister.KuehneNagel,
                    VersandDienstleister.DpdFreight,
                    VersandDienstleister.OtherForwarder
                };

        /// <summary>
        /// Enthält Mappings vom Enum-Wert des Versanddienstleisters zu Zeichenkettenlisten, in denen Schreibweisen für vom Sender bzw. von der Wawi übermittelten
        /// Dienstleisternamen enthalten sind
        /// </summary>
        private static readonly IReadOnlyDictionary<VersandDienstleister, IReadOnlyList<string>> Mappings
            = new Dictionary<VersandDienstleister, IReadOnlyList<string>>
                  {
                      {
                          VersandDienstleister.DhlFreight,
                          new[]
                              {
                                  "DHLFREIGHT",
                                  "DHLFREIGT",
                                  "DHLFRACHT",
                                  "DHLFREIGHTNETWORK",
                              }
                      },
                      {
                          VersandDienstleister.Dhlexpress,
                          new[]
                              {
                                  "DHLEXPRESS",
                              }
                      },
                      {
                          VersandDienstleister.Dhl,
                          new[]
                              {
                                  "DHL",
                                  "DHLINTERNATIONAL",
                                  "DHLNATIONAL",
                                  "DHLGMBH",
                                  "DHLAG"
                              }
                      },
                      {
                          VersandDienstleister.Ups,
                          new[]
                              {
                                  "UPS",
                                  "UNITEDPARCELSERVICE",
                                  "UNITEDPARCELSERVICEOFAMERICA"
                              }
                      },
                      {
                          VersandDienstleister.DpdFreight,
                          new[]
                              {
                                  "DPDFREIGHT",
                                  "DPDFREIGT",
                                  "DPDFRACHT",
                                  "DPDFREIGHTNETWORK",
                                  "DPDSPEDITION"
                              }
                      },
                      {
                          VersandDienstleister.Dpd,
                          new[]
                              {
                                  "DPD",
                                  "DEUTSCHERPAKETDIENST",
                                  "DYNAMICPARCELDISTRIBUTION"
                              }
                      },
                      {
                          VersandDienstleister.Gls,
                          new[]
                              {
                                  "GLS",
                                  "GENERALLOGISTICSSYSTEMS",
                                  "GENERALLOGISTICSYSTEM"
                              }
                      },
                      {
                          VersandDienstleister.Hermes,
                          new[]
                              {
                                  "HERMES",
                                  "HERMESEUROPE",
                                  "HERMESEUROPA",
                                  "HERMESVERSAND",
                                  "HERMESLOGISTIKGRUPPE"
                              }
                      },
                      {
                          VersandDienstleister.Fedex,
                          new[]
                              {
                                  "FEDEX",
                                  "FEDERALEXPRESS",
                                  "FEDEXCORPORATION",
                                  "FED",
                                  "FDX"
                              }
                      },
                      {
                          VersandDienstleister.Hlg,
                          new[]
                              {
                                  "HLG"
                              }
                      },
                      {
                          VersandDienstleister.Tnt,
                          new[]
                              {
                                  "TNT"
                              }
                      },
                      {
                          VersandDienstleister.Tof,
                          new[]
                              {
                                  "TOF",
                                  "TRANS-O-FLEX",
                                  "TRANSOFLEX",
                                  "TRANSO",
                                  "TRANS",
                                  "TOFLEX",
                                  "FLEX",
                                  "TRANSOF",
                                  "T-O-F"
                              }
                      },
                      {
                          VersandDienstleister.Iloxx,
                          new[]
                              {
                                  "ILOXX",
                                  "ILOX",
                                  "DPDILOXX",
                                  "DPDILOX"
                              }
                      },
                      {
                          VersandDienstleister.Liefery,
                          new[]
                              {
                                  "LIEFERY",
                                  "LIEFERFACTORY",
                                  "LIEFERFACTORYGMBH"
                              }
                      },
                      {
                          VersandDienstleister.Öp,
                          new[]
                              {
                                  "POSTAT",
                                  "POSTÖSTERREICH",
                                  "POSTÖSTEREICH",
                                  "POSTOESTERREICH",
                                  "POSTOESTEREICH",
                                  "ÖSTERREICHERPOST",
                                  "ÖSTERREICHISCHEPOST",
                                  "OESTERREICHERPOST",
                                  "OESTERREICHISCHEPOST",
                                  "ÖSTERREICHPOST",
                                  "OESTERREICHPOST",
                                  "ÖSTEREICHERPOST",
                                  "ÖSTEREICHISCHEPOST",
                                  "OESTEREICHERPOST",
                                  "OESTEREICHISCHEPOST",
                                  "ÖSTEREICHPOST",
                                  "OESTEREICHPOST",
                                  "ÖP",
                                  "ÖPOST",
                                  "OEPOST",
                              }
                      },
                      {
                          VersandDienstleister.Sp,
                          new[]
                              {
                                  "POSTCH",
                                  "POSTSCHWEIZ",
                                  "POSTSWISS",
                                  "SCHWEIZERPOST",
                                  "SCHWEIZERISCHEPOST",
                                  "SCHWEIZPOST",
                                  "SWISSPOST",
                                  "SP",
                                  "SPOST"
                              }
                      },
                      {
                          VersandDienstleister.Go,
                          new[]
                              {
                                  "GO",
                                  "GOEXPRESS",
                                  "GOLOGISTICS",
                                  "GOEXPRESSLOGISTICS"
                              }
                      },
                      {
                          VersandDienstleister.NoxxsLogistics,
                          new[]
                              {
                                  "NOXX",
                                  "NOXXSLOGISTICS",
                                  "MESSENGERTRANSPORTLOGISTIK",
                                  "MESSENGERTRANSPORT+LOGISTIK",
                                  "MESSENGERTRANSPORT&LOGISTIK",
                                  "MESSENGERTRANSPORT",
                                  "MESSENGERLOGISTIK",
                                  "AST",
                                  "ASTLOGISTICS",
                                  "ASTLOGISTICSGMBH"
                              }
                      },
                      {
                          VersandDienstleister.Midway,
                          new[]
                              {
                                  "MIDWAY",
                                  "MIDWAYEXPRESS",
                                  "MIDWAYGMBH",
                                  "MIDWAYEXPRESSGMBH"
                              }
                      },
                      {
                          VersandDienstleister.Tomba,
                          new[]
                              {
                                  "TOMBA",
                                  "TOMBAEXPRESS"
                              }
                      },
                      {
                          VersandDienstleister.DerCourier,
                          new[]
                              {
                                  "DERCOURIER",
                                  "DERCOURIERLOG",
                                  "DERCOURIERGMBH",
                                  "DERCOURIERLOGGMBH"
                              }
                      },
                      {
                          VersandDienstleister.ComputerUniverse,
                          new[]
                              {
                                  "COMPUTERUNIVERSE",
                                  "COMPUTERUNIVERSEGMBH"
                              }
                      },
                      {
                          VersandDienstleister.Dtl,
                          new[]
                              {
                                  "DTL",
                                  "DEUTSCHETEXTILLOGISTIK",
                                  "DTLGMBH",
                                  "DEUTSCHETEXTILLOGISTIKGMBH",
                                  "DTLDEUTSCHETEXTILLOGISTIK",
                                  "DTLDEUTSCHETEXTILLOGISTIKGMBH"
                              }
                      },
                      {
                          VersandDienstleister.Dachser,
                          new[]
                              {
                                  "DACHSER",
                                  "DACHSERINTELLIGENTLOGISTICS",
                                  "DACHSERSE"
                              }
                      },
                      {
                          VersandDienstleister.Emons,
                          new[]
                              {
                                  "EMONS",
                                  "EMONSSPEDITION",
                                  "EMONSGMBH",
                                  "EMONSSPEDITIONGMBH"
                              }
                      },
                      {
                          VersandDienstleister.Gel,
                          new[]
                              {
                                  "GEL",
                                  "GELEXPRESS",
                                  "GELEXPRESSLOGISTIK"
                              }
                      },
                      {
                          VersandDienstleister.Hellmann,
                          new[]
                              {
                                  "HELLMANN",
                                  "HELLMANNWORLDWIDELOGISTICS",
                                  "HELLMANNWORLDWIDELOGISTICSGMBH",
                                  "HELLMANNWORLDWIDELOGISTICSGMBHCOKG",
                                  "HELLMANNWORLDWIDELOGISTICSGMBHUNDCOKG"
                              }
                      },
                      {
                          VersandDienstleister.KuehneNagel,
                          new[]
                              {
                                  "KUEHNENAGEL", "KUEHNE+NAGEL", "KUEHNE&NAGEL", "KUEHNEPLUSNAGEL", "KUEHNEUNDNAGEL", "KUEHNEANDNAGEL",
                                  "KUEHNENAGELINTERNATIONAL", "KUEHNE+NAGELINTERNATIONAL", "KUEHNE&NAGELINTERNATIONAL", "KUEHNEPLUSNAGELINTERNATIONAL",
                                  "KUEHNEUNDNAGELINTERNATIONAL", "KUEHNEANDNAGELINTERNATIONAL", "KUEHNENAGELAG", "KUEHNE+NAGELAG", "KUEHNE&NAGELAG",
                                  "KUEHNEPLUSNAGELAG", "KUEHNEUNDNAGELAG", "KUEHNEANDNAGELAG", "KUEHNENAGELINTERNATIONALAG", "KUEHNE+NAGELINTERNATIONALAG",
                                  "KUEHNE&NAGELINTERNATIONALAG", "KUEHNEPLUSNAGELINTERNATIONALAG", "KUEHNEUNDNAGELINTERNATIONALAG", "KUEHNEANDNAGELINTERNATIONALAG"
                              }
                      },
                      {
                          VersandDienstleister.Rhenus,
                          new[]
                              {
                                  "RHENUS",
                                  "RHENUSLOGISTICS",
                                  "RHENUSSE",
                                  "RHENUSLOGISTICSSE",
                                  "RHENUSSECOKG",
                                  "RHENUSLOGISTICSSECOKG",
                                  "RHENUSSEUNDCOKG",
                                  "RHENUSLOGISTICSSEUNDCOKG"
                              }
                      },
                      {
                          VersandDienstleister.Schenker,
                          new[]
                              {
                                  "SCHENKER",
                                  "DBSCHENKER",
                                  "SCHENKERDEUTSCHLAND",
                                  "DBSCHENKERDEUTSCHLAND",
                                  "SCHENKERINTERNATIONAL",
                                  "DBSCHENKERINTERNATIONAL",
                                  "SCHENKERAG",
                                  "DBSCHENKERAG",
                                  "SCHENKERDEUTSCHLANDAG",
                                  "DBSCHENKERDEUTSCHLANDAG",
                                  "SCHENKERINTERNATIONALAG",
                                  "DBSCHENKERINTERNATIONALAG"
                              }
                      },
                      {
                          VersandDienstleister.SpeditionGuettler,
                          new[]
                              {
                                  "GUETTLER",
                                  "SPEDITIONGUETTLER",
                                  "GUETTLERLOGISTIK",
                                  "SPEDITIONGUETTLERLOGISTIK",
                                  "GUETTLERGMBH",
                                  "SPEDITIONGUETTLERGMBH",
                                  "GUETTLERLOGISTIKGMBH",
                                  "SPEDITIONGUETTLERLOGISTIKGMBH",
                                  "GÜTTLER",
                                  "SPEDITIONGÜTTLER",
                                  "GÜTTLERLOGISTIK",
                                  "SPEDITIONGÜTTLERLOGISTIK",
                                  "GÜTTLERGMBH",
                                  "SPEDITIONGÜTTLERGMBH",
                                  "GÜTTLERLOGISTIKGMBH",
                                  "SPEDITIONGÜTTLERLOGISTIKGMBH"
                              }
                      },
                      {
                          VersandDienstleister.Hauler,
                          new[]
                              {
                                  "HAULER",
                                  "FREIGHTHAULERLOGISTICSLLC",
                                  "FREIGHTHAULERLOGISTICS",
                                  "FREIGHTHAULER"
                              }
                      },
                      {
                          VersandDienstleister.Bursped,
                          new[]
                              {
                                  "BURSPED"
                              }
                      },
                      {
                          VersandDienstleister.Cargoline,
                          new[]
                              {
                                  "CARGOLINE"
                              }
                      },
                      {
                          VersandDienstleister.Ids,
                          new[]
                              {
                                  "IDS"
                              }
                      },
                      {
                          VersandDienstleister.PostItaliane,
                          new[]
                              {
                                  "POSTITALIANE",
                                  "ITALIENISCHEPOST",
                                  "POSTITALIA",
                                  "ITALIAPOST",
                                  "ITALIANEPOST"
                              }
                      },
                      {
                          VersandDienstleister.TransFm,
                          new[]
                              {
                                  "TRANSFM",
                                  "TRANSMF",
                                  "TRANSMFINTERNATIONALESPEDITION"
                              }
                      },
                      {
                          VersandDienstleister.Zufall,
                          new[]
                              {
                                  "ZUFALL"
                              }
                      },
                      {
                          VersandDienstleister.FourPx,
                          new[]
                              {
                                  "4PX",
                                  "FOURPX"
                              }
                      },
                      {
                          VersandDienstleister.BPost,
                          new[]
                              {
                                  "BPOST",
                                  "BELGISCHEPOST",
                                  "BELGIANPOST",
                                  "POSTBELGIAN",
                                  "POSTBELGIUM"
                              }
                      },
                      {
                          VersandDienstleister.ChinaEms,
                          new[]
                              {
                                  "CHINAEMS",
                                  "EPACKET",
                                  "CHINACOURIERSERVICECORPORATION",
                                  "CHINACOURIERSERVICE"
                              }
                      },
                      {
                          VersandDienstleister.ChinaPost,
                          new[]
                              {
                                  "CHINAPOST",
                                  "POSTCHINA",
                                  "CP",
                                  "CHINESICHEPOST",
                                  "CHINESISCHEPOST"
                              }
                      },
                      {
                          VersandDienstleister.Chronopost,
                          new[]
                              {
                                  "CHRONOPOST",
                                  "CHORONOPOSTE",
                                  "CHRONO"
                              }
                      },
                      {
                          VersandDienstleister.CneExpress,
                          new[]
                              {
                                  "CNEEXPRESS",
                                  "CNEXPRESS",
                                  "CNEEXPRES",
                                  "CNEXPRES"
                              }
                      },
                      {
                          VersandDienstleister.ColisPrive,
                          new[]
                              {
                                  "COLISPRIVE",
                                  "COLIS",
                                  "PRIVE"
                              }
                      },
                      {
                          VersandDienstleister.Colissimo,
                          new[]
                              {
                                  "COLISSIMO",
                                  "COLISIMO",
                                  "COLISIM"
                              }
                      },
                      {
                          VersandDienstleister.Geodis,
                          new[]
                              {
                                  "GEODIS"
                              }
                      },
                      {
                          VersandDienstleister.LaPoste,
                          new[]
                              {
                                  "LAPOSTE",
                                  "LAPOSTECOURRIER",
                                  "LAPOSTECOURIER",
                                  "FRANZÖSISCHEPOST",
                                  "FRANZOESISCHEPOST",
                                  "FRANZOESICHEPOST",
                                  "POSTFRANCE",
                                  "FRENCHPOST",
                                  "FRANCEPOST"
                              }
                      },
                      {
                          VersandDienstleister.MalaysiaPost,
                          new[]
                              {
                                  "MALAYSIAPOST",
                                  "MALAISIAPOST",
                                  "MALAISISCHEPOST",
                                  "POSTMAIALSIAN"
                              }
                      },
                      {
                          VersandDienstleister.MondialRelay,
                          new[]
                              {
                                  "MONDIAL",
                                  "MONDIALRELAY",
                                  "MONDIALREALIS",
                                  "MONDIALRELAISE"
                              }
                      },
                      {
                          VersandDienstleister.PostNl,
                          new[]
                              {
                                  "POSTNL",
                                  "POSTNLSPRING",
                                  "SPRINGPOSTNL",
                                  "POSTNLSPRINGEINSCHREIBENTRACKED",
                                  "POSTNLSPRING2020EINSCHREIBENTRACKED",
                                  "POSTNLSPRINGEINSCHREIBENUNTERSCHRIFT",
                                  "POSTNLSPRING2020EINSCHREIBENUNTERSCHRIFT",
                                  "POSTNLSPRINGWARENPOST",
                                  "POSTNLSPRING2020WARENPOST",
                                  "SPRINGPOSTNLEINSCHREIBENTRACKED",
                                  "SPRINGPOSTNL2020EINSCHREIBENTRACKED",
                                  "SPRINGPOSTNLEINSCHREIBENUNTERSCHRIFT",
                                  "SPRINGPOSTNL2020EINSCHREIBENUNTERSCHRIFT",
                                  "SPRINGPOSTNLWARENPOST",
                                  "SPRINGPOSTNL2020WARENPOST",
                                  "POSTNLEINSCHREIBENTRACKED",
                                  "POSTNL2020EINSCHREIBENTRACKED",
                                  "POSTNLEINSCHREIBENUNTERSCHRIFT",
                                  "POSTNL2020EINSCHREIBENUNTERSCHRIFT",
                                  "POSTNLWARENPOST",
                                  "POSTNL2020WARENPOST",
                                  "SPRINGEINSCHREIBENTRACKED",
                                  "SPRING2020EINSCHREIBENTRACKED",
                                  "SPRINGEINSCHREIBENUNTERSCHRIFT",
                                  "SPRING2020EINSCHREIBENUNTERSCHRIFT",
                                  "SPRINGWARENPOST",
                                  "SPRING2020WARENPOST",
                                  "NIEDERLÄNDISCHEPOST",
                                  "HOLLÄNDISCHEPOST",
                                  "HOLLAENDISCHEPOST",
                                  "POSTNIEDERLANDE",
                                  "DUTCHPOST",
                                  "POSTDUTCH"
                              }
                      },
                      {
                          VersandDienstleister.RelaisColis,
                          new[]
                              {
                                  "RELAISCOLIS",
                                  "RELAISCOLLIS",
                                  "RELAISECOLIS",
                                  "RELAISECOLLIS",
                                  "RELAIS"
                              }
                      },
                      {
                          VersandDienstleister.RoyalMail,
                          new[]
                              {
                                  "ROYALMAIL",
                                  "ROIALMAIL",
                                  "MAILROYAL",
                                  "MAILROIAL",
                                  "ENGLISCHEPOST",
                                  "BRITTISCHEPOST",
                                  "GROSSBITANNISCHEPOST",
                                  "POSTENGLAND",
                                  "POSTGROSSBRITANNIEN",
                                  "ENGLISHPOST",
                                  "BRITTISHPOST",
                                  "POSTENGLISH",
                                  "POSTBRITTISH"
                              }
                      },
                      {
                          VersandDienstleister.SfExpress,
                          new[]
                              {
                                  "SFEXPRESS"
                              }
                      },
                      {
                          VersandDienstleister.SfcService,
                          new[]
                              {
                                  "SFCSERVICE",
                                  "SFC"
                              }
                      },
                      {
                          VersandDienstleister.SingaporePost,
                          new[]
                              {
                                  "SINGAPOREPOST",
                                  "SINGAPURPOST",
                                  "POSTSINGAPORE",
                                  "POSTSINGAPUR"
                              }
                      },
                      {
                          VersandDienstleister.Usps,
                          new[]
                              {
                                  "USPS",
                                  "UNITEDSTATESPOSTALSERVICE",
                                  "USPOSTALSERVICE",
                                  "USPOST",
                                  "UNITEDSTATESPOST",
                                  "AMERICANPOST",
                                  "AMERIKANISCHEPOST",
                                  "USAPOST",
                                  "U.S.A.POST",
                                  "POSTUSA",
                                  "POSTU.S.A."
                              }
                      },
                      {
                          VersandDienstleister.Yanwen,
                          new[]
                              {
                                  "YANWEN"
                              }
                      },
                      {
                          VersandDienstleister.Amati,
                          new[]
                              {
                                  "AMATI"
                              }
                      },
                      {
                          VersandDienstleister.Brtid,
                          new[]
                              {
                                  "BRTID",
                                  "BRTIDCOLLOCLIENTE",
                                  "BRTIDCOLLO",
                                  "BRTID",
                                  "BRTCOLLO"
                              }
                      },
                      {
                          VersandDienstleister.Brtrifmit,
                          new[]
                              {
                                  "BRTRIFMIT",
                                  "BRTRIFERIMENTOMITTENTE",
                                  "BRTRIFERIMENTO",
                                  "BRTMITTENTE"
                              }
                      },
                      {
                          VersandDienstleister.Brtsped,
                          new[]
                              {
                                  "BRTSPED",
                                  "BRTNUMERODISPEDIZIONE",
                                  "BRTSPEDIZIONE",
                                  "BRTNUMEROSPEDIZIONE"
                              }
                      },
                      {
                          VersandDienstleister.Correos,
                          new[]
                              {
                                  "CORREOS",
                                  "COREOS",
                                  "SOCIEDADESTATALDECORREOSYTELEGRAFOS",
                                  "SPANISCHEPOST",
                                  "POSTSPANIEN",
                                  "POSTSPAIN",
                                  "SPANISHPOST"
                              }
                      },
                      {
                          VersandDienstleister.Energo,
                          new[]
                              {
                                  "ENERGO"
                              }
                      },
                      {
                          VersandDienstleister.Fercam,
                          new[]
                              {
                                  "FERCAM"
                              }
                      },
                      {
                          VersandDienstleister.Nexive,
                          new[]
                              {
                                  "NEXIVE",
                                  "TNTPOSTITALY"
                              }
                      },
                      {
                          VersandDienstleister.Sda,
                          new[]
                              {
                                  "SDA"
                              }
                      },
                      {
                          VersandDienstleister.SgtFlyer,
                          new[]
                              {
                                  "SOGETRAS",
                                  "SGTFLYER",
                                  "SGT"
                              }
                      },
                      {
                          VersandDienstleister.Tecnotrans,
                          new[]
                              {
                                  "TECNOTRANS",
                                  "TECHNOTRANS",
                                  "TECNO",
                                  "TECHNO"
                              }
                      },
                      {
                          VersandDienstleister.ParcelOne,
                          new[]
                              {
                                  "PARCEL.ONE",
                                  "PARCELONE",
                                  "PARCEL.ONEGMBH",
                                  "PARCELONEGMBH",
                              }
                      },
                      {
                          VersandDienstleister.EParcel,
                          new[]
                              {
                                  "EPARCEL",
                                  "EPARCELGROUP",
                                  "E-PARCEL",
                                  "E-PARCEL GROUP",
                                  "E-PARCEL-GROUP",
                                  "EPARCEL-GROUP",
                                  "IPC",
                              }
                      },
                      {
                          VersandDienstleister.Gdsk,
                          new[]
                              {
                                  "GDSK",
                                  "GESELLSCHAFTDERSCHNELLKURIERE",
                                  "GESELLSCHAFTDERSCHNELLKURIEREGMBH",
                                  "GESELLSCHAFTDERSCHNELLKURIEREGMBH&COKG",
                                  "GESELLSCHAFTDERSCHNELLKURIEREGMBH&CO.KG",
                                  "GESELLSCHAFTDERSCHNELLKURIEREGMBH+COKG",
                                  "GESELLSCHAFTDERSCHNELLKURIEREGMBH+CO.KG",
                                  "GESELLSCHAFTDERSCHNELLKURIEREGMBHUNDCOKG",
                                  "GESELLSCHAFTDERSCHNELLKURIEREGMBHUNDCO.KG"
                              }
                      },
                      {
                          VersandDienstleister.PaketAgEasyLox,
                          new[]
                              {
                                  "PAKETAG",
                                  "PAKET.AG",
                                  "EASYLOX",
                                  "EASYLOXGMBH",
                                  "PAKETAGGMBH",
                                  "PAKET.ATGMBH",
                                  "PAKETAG&EASYLOX",
                                  "PAKET.AG&EASYLOX",
                                  "PAKETAG+EASYLOX",
                                  "PAKET.AG+EASYLOX",
                                  "PAKETAGUNDEASYLOX",
                                  "PAKET.AGUNDEASYLOX",
                                  "PAKETAG&EASYLOXGMBH",
                                  "PAKET.AG&EASYLOXGMBH",
                                  "PAKETAG+EASYLOXGMBH",
                                  "PAKET.AG+EASYLOXGMBH",
                                  "PAKETAGUNDEASYLOXGMBH",
                                  "PAKET.AGUNDEASYLOXGMBH"
                              }
                      },
                      {
                          VersandDienstleister.Dp,
                          new[]
                              {
                                  "POST",
                                  "POSTDE",
                                  "POSTDEUTSCHLAND",
                                  "DEUTSCHEPOST",
                                  "DP",
                                  "DPOST"
                              }
                      },
                      {
                          VersandDienstleister.Bjs,
                          new[]
                              {
                                  "BJS",
                                  "BJSDISTRIBUTION",
                                  "BJSDISTRIBUTIONLIMITED",
                                  "BJSTWOMANHOMEDELIVERY",
                                  "BJSTWOMANHANDLING",
                                  "BJSTWOMAN",
                                  "BJSTWO-MANHOMEDELIVERY",
                                  "BJSTWO-MANHANDLING",
                                  "BJSTWO-MAN"
                              }
                      },
                      {
                          VersandDienstleister.DhlHomeDelivery,
                          new[]
                              {
                                  "DHLHOMEDELIVERY",
                                  "DHLHOME",
                                  "DHL2MANNHANDLING",
                                  "DHL2-MANNHANDLING",
                                  "DHL2-MANN-HANDLING",
                                  "DHL2MANN-HANDLING",
                                  "DHL2MANHANDLING",
                                  "DHL2-MANHANDLING",
                                  "DHL2-MAN-HANDLING",
                                  "DHL2MAN-HANDLING",
                                  "DHLFULFILLMENT",
                                  "DHLFULLFILLMENT",
                                  "DHLFULLFILMENT",
                                  "DHLFULFILL",
                                  "DHLFULLFILL",
                                  "DHLFULLFIL"
                              }
                      },
                      {
                          VersandDienstleister.EuWayfairDeliveryNetwork,
                          new[]
                              {
                                  "WAYFAIR",
                                  "EUWAYFAIR",
                                  "WAYFAIRDELIVERY",
                                  "EUWAYFAIRDELIVERY",
                                  "WAYFAIRDELIVERYNETWORK",
                                  "EUWAYFAIRDELIVERYNETWORK",
                                  "WAYFAIRNETWORK",
                                  "EUWAYFAIRNETWORK"
                              }
                      },
                      {
                          VersandDienstleister.DxFreight,
                          new[]
                              {
                                  "DX",
                                  "DELIVEREDEXACTLY",
                                  "DXDELIVEREDEXACTLY",
                                  "DXFREIGHT",
                                  "DELIVEREDEXACTLYFREIGHT",
                                  "DXDELIVEREDEXACTLYFREIGHT",
                                  "DXGROUP",
                                  "DELIVEREDEXACTLYGROUP",
                                  "DXDELIVEREDEXACTLYGROUP"
                              }
                      },
                      {
                          VersandDienstleister.HermesEinrichtungsService,
                          new[]
                              {
                                  "HERMESEINRICHTUNG",
                                  "HERMESEINRICHTUNGSSERVICE",
                                  "HERMES2MANN",
                                  "HERMES2MAN",
                                  "HERMES2MANNHANDLING",
                                  "HERMES2MANNHANDLING",
                                  "HERMES2MANNSERVICE",
                                  "HERMES2MANSERVICE"
                              }
                      },
                      {
                          VersandDienstleister.JanKredietLineHaul,
                          new[]
                              {
                                  "JANKREDIETLINEHAUL",
                                  "JANKREDIETLINE",
                                  "JANKREDIETHAUL",
                                  "JANKREDITLINEHAUL",
                                  "JANKREDITLINE",
                                  "JANKREDITHAUL"
                              }
                      },
                      {
                          VersandDienstleister.JanKrediet,
                          new[]
                              {
                                  "JANKREDIET",
                                  "JANKREDIT"
                              }
                      },
                      {
                          VersandDienstleister.LkwWalter,
                          new[]
                              {
                                  "LKWWALTER",
                                  "WALTER",
                                  "LKW",
                                  "LKWWALTERINTERNATIONALETRANSPORTORGANISATIONAG",
                                  "LKWWALTERINTERNATIONALETRANSPORTORGANISATION"
                              }
                      },
                      {
                          VersandDienstleister.Lutterworth,
                          new[]
                              {
                                  "LUTTER",
                                  "LUTTERWORTH"
                              }
                      },
                      {
                          VersandDienstleister.Network,
                          new[]
                              {
                                  "NETWORKLOG",
                                  "NETWORK-LOG",
                                  "NLG",
                                  "NETWORK",
                                  "NETWORKLOGISTIC",
                                  "NETWORKLOGISTICS",
                                  "NETWORKLOGISTICGMBH",
                                  "NETWORKLOGISTICSGMBH"
                              }
                      },
                      {
                          VersandDienstleister.Panther,
                          new[]
                              {
                                  "PANTHER",
                                  "PANTHERLOGISTIC",
                                  "PANTHERLOGISTICS",
                                  "PANTHERGROUP",
                                  "PANTHERLOGISTICGROUP",
                                  "PANTHERLOGISTICSGROUP",
                                  "PANTER",
                                  "PANTERLOGISTIC",
                                  "PANTERLOGISTICS",
                                  "PANTERGROUP",
                                  "PANTERLOGISTICGROUP",
                                  "PANTERLOGISTICSGROUP"
                              }
                      },
                      {
                          VersandDienstleister.Parcelforce,
                          new[]
                              {
                                  "PARCELFORCE",
                                  "PARCELFORCEWORDWIDE",
                                  "PARCEL-FORCE",
                                  "PARCEL-FORCEWORDWIDE"
                              }
                      },
                      {
                          VersandDienstleister.Xdp,
                          new[]
                              {
                                  "XDP",
                                  "XDPEXPRESS",
                                  "XDPHOMEDROP",
                                  "XDPLOGISTIC",
                                  "XDPLOGISTICS"
                              }
                      },
                      {
                          VersandDienstleister.Packeta,
                          new[]
                              {
                                  "PACKETA",
                                  "PACKETA.DE",
                                  "PACKETADE",
                                  "PACKETAGMBH",
                                  "PACKETAECOMMERCE",
                                  "PACKETAECOMMERCEGMBH"
                              }
                      },
                      {
                          VersandDienstleister.CargoInternational,
                          new[]
                              {
                                  "CARGOINTERNATIONAL",
                                  "CARGOINTERNATIONAL.DE",
                                  "CARGOINTERNATIONALDE",
                                  "CARGOINTERNATIONALGMBH",
                                  "CARGOINTERNATIONAL.DEGMBH",
                                  "CARGOINTERNATIONALDEGMBH"
                              }
                      },
                      {
                          VersandDienstleister.OtherForwarder,
                          new[]
                              {
                                  "OTHERFORWARDER",
                                  "EIGENESPEDITION",
                                  "EIGENEAUSLIEFERUNG"
                              }
                      }
                  };

        #endregion

        /// <summary>
        /// The carrier that stands for none set: an empty carrier text maps to it.
        /// </summary>
        public static readonly VersandDienstleister UnsetVersandDienstleister = VersandDienstleister.Other;
    }
}
