/*
 * Keeps a fixed table of countries as static Land instances and lets callers find them by code,
 * name, dialling code or language. Every constructor overload ends in the thirteen-parameter one.
 * That constructor stores the values and then, under MappingLocker, enters the new instance into
 * the shared Mapping tables, keyed by lower-cased text. The static fields are initialised in
 * source order after Mapping and MappingLocker, so the tables fill while the class loads; the
 * static constructor then hands the 0044 dialling code back to GB. GetLand, GetLandFromIso and
 * both GetLaender overloads read those tables under the same lock, while BundeslandToIso3166Alpha2
 * and ToString work without them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common.Enums;
using Draderel.Utils;

namespace Draderel.Common.Interface {
    /// <summary>
    /// Definiert alle bekannten Länder
    /// </summary>
    [Serializable]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class Land {
        /// <summary>
        /// Zuordnung <see cref="Art"/> auf <see cref="Land"/>
        /// </summary>
        private static readonly Dictionary<Art, Dictionary<string, Land>> Mapping = new Dictionary<Art, Dictionary<string, Land>>();

        /// <summary>
        /// Synchronisierung Singleton
        /// </summary>
        private static readonly object MappingLocker = new object();

        /// <summary>
        /// Iso3-Code bestimmt?
        /// </summary>
        public string Iso3 { get; private set; }

        /// <summary>
        /// Iso2-Code bestimmt?
        /// </summary>
        public string Iso2 { get; private set; }

        /// <summary>
        /// Deutscher Name bestimmt?
        /// </summary>
        public string Deutsch { get; private set; }

        /// <summary>
        /// Englischer Name bestimmt?
        /// </summary>
        public string Englisch { get; private set; }

        /// <summary>
        /// Zweiter englischer Name bestimmt?
        /// </summary>
        public string Englisch2 { get; private set; }

        /// <summary>
        /// Dritter englischer Name bestimmt?
        /// </summary>
        public string Englisch3 { get; private set; }

        /// <summary>
        /// Vorwahl
        /// </summary>
        public string Vorwahl { get; private set; }

        /// <summary>
        /// Französischer Name
        /// </summary>
        public string Franzoesisch { get; private set; }

        /// <summary>
        /// EU-Land bestimmt?
        /// </summary>
        public bool Eu { get; private set; }

        /// <summary>
        /// Name des Kontinents bestimmt?
        /// z.B. Europa, ...
        /// </summary>
        public string Kontinent { get; private set; }

        /// <summary>
        /// Landessprache schlechthin
        /// </summary>
        public Sprache Sprache { get; private set; }

        /// <summary>
        /// Zweitsprache (landesuntypisch) bestimmt?
        /// </summary>
        public Sprache Sprache2 { get; private set; }

        /// <summary>
        /// Währung bestimmt?
        /// </summary>
        public Waehrung Waehrung { get; private set; }

        /// <summary>
        /// Arten in <see cref="Mapping"/>
        /// </summary>
        public enum Art {
            /// <summary>
            /// GetLand walks these members through Enum.GetValues, which yields them in ascending
            /// value order, here the order written, and returns on the first table that holds the
            /// text. Moving a member therefore changes which country a shared text resolves to.
            /// Iso3 is asked first, but as every Iso3 key in the static table has three or four
            /// letters, a two-letter input such as "at" misses it and is still found in the next
            /// table.
            /// </summary>
            Iso3,
            /// <summary>
            /// "at" reaches this table after missing Iso3 and returns AT. GetLandFromIso reads this
            /// table before Iso3, the reverse of GetLand, which gives the same answer because
            /// two-letter and three-letter keys never meet.
            /// </summary>
            Iso2,
            /// <summary>
            /// Besides serving GetLand, this table is the source for both GetLaender overloads,
            /// which read its values as the list of known countries. A country without an entry
            /// here is reachable by lookup but never listed.
            /// </summary>
            Deutsch,
            /// <summary>
            /// English names collide more often than other texts. CD and CG both pass "Congo", so
            /// this table holds whichever of the two was constructed later.
            /// </summary>
            Englisch,
            /// <summary>
            /// Second English names hold alternative spellings and long forms, e.g. "Argentina" for
            /// AR and "United Kingdom" for GB. Because this member comes before Franzoesisch, a
            /// text that is both a second English name and a French name is found here first.
            /// </summary>
            Englisch2,
            Englisch3,
            /// <summary>
            /// French names are entered even when they equal an English name, as with AR's
            /// "Argentine". Since Englisch is asked earlier, such a text is already answered there.
            /// </summary>
            Franzoesisch,
            /// <summary>
            /// Dialling codes are stored as given, leading zeros included, so "0049" finds DE but
            /// "49" or "+49" is not a key in this table.
            /// </summary>
            Vorwahl,
            /// <summary>
            /// Keys here come from Sprache.ToString(). Every country with the same language writes
            /// the same key, so the one constructed last keeps it. Among the Sprache.Deutsch
            /// entries below, that is LU, which comes after AT, CH, DE and LI.
            /// </summary>
            Sprache,
            /// <summary>
            /// This table is filled only when the second language is not null. The shorter
            /// constructors pass Sprache.Englisch when no second language is given, so many
            /// countries write the Englisch key here, and TF, constructed last, ends up holding it.
            /// </summary>
            Sprache2,
            Waehrung
        }

        /// <summary>
        /// Konstruktor <see cref="object"/>
        /// </summary>
        /// <param name="iso2">Iso2</param>
        /// <param name="deutsch">deutscher Name</param>
        /// <param name="englisch">englischer Name</param>
        /// <param name="eu">EU-Land?</param>
        /// <param name="kontinent">Kontinent-Name</param>
        /// <param name="franzoesisch">French name</param>
        /// <param name="iso3">Iso3</param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3) : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, string.Empty) {
        }

        /// <summary>
        /// Konstruktor <see cref="object"/>
        /// </summary>
        /// <param name="iso2">Iso2</param>
        /// <param name="deutsch">deutscher Name</param>
        /// <param name="englisch">englischer Name</param>
        /// <param name="eu">EU-Land?</param>
        /// <param name="kontinent">Kontinent-Name</param>
        /// <param name="franzoesisch">French name</param>
        /// <param name="iso3">Iso3</param>
        /// <param name="sprache">Landessprache</param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3,Sprache sprache) : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, string.Empty,string.Empty, string.Empty, sprache) {
        }

        /// <summary>
        /// Konstruktor <see cref="object"/>
        /// </summary>
        /// <param name="iso2">Iso2</param>
        /// <param name="deutsch">deutscher Name</param>
        /// <param name="englisch">englischer Name</param>
        /// <param name="eu">EU-Land?</param>
        /// <param name="kontinent">Kontinent-Name</param>
        /// <param name="franzoesisch">French name</param>
        /// <param name="iso3">Iso3</param>
        /// <param name="englisch2">Zweiter englischer Name</param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2) : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, string.Empty) {
        }

        /// <summary>
        /// Konstruktor <see cref="object"/>
        /// </summary>
        /// <param name="iso2">Iso2</param>
        /// <param name="deutsch">deutscher Name</param>
        /// <param name="englisch">englischer Name</param>
        /// <param name="eu">EU-Land?</param>
        /// <param name="kontinent">Kontinent-Name</param>
        /// <param name="franzoesisch">French name</param>
        /// <param name="iso3">Iso3</param>
        /// <param name="englisch2">Zweiter englischer Name</param>
        /// <param name="sprache">Landessprache</param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, Sprache sprache) : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, string.Empty, sprache) {
        }

        /// <summary>
        /// Konstruktor <see cref="object"/>
        /// </summary>
        /// <param name="iso2">Iso2</param>
        /// <param name="deutsch">deutscher Name</param>
        /// <param name="englisch">englischer Name</param>
        /// <param name="eu">EU-Land?</param>
        /// <param name="kontinent">Kontinent-Name</param>
        /// <param name="franzoesisch">French name</param>
        /// <param name="iso3">Iso3</param>
        /// <param name="englisch2">Zweiter englischer Name</param>
        /// <param name="englisch3">Dritter englischer Name</param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3) : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, englisch3, string.Empty, Sprache.Englisch) {
        }

        /// <summary>
        /// Konstruktor <see cref="object"/>
        /// </summary>
        /// <param name="iso2">Iso2</param>
        /// <param name="deutsch">deutscher Name</param>
        /// <param name="englisch">englischer Name</param>
        /// <param name="eu">EU-Land?</param>
        /// <param name="kontinent">Kontinent-Name</param>
        /// <param name="franzoesisch">French name</param>
        /// <param name="iso3">Iso3</param>
        /// <param name="englisch2">Zweiter englischer Name</param>
        /// <param name="englisch3">Dritter englischer Name</param>
        /// <param name="sprache">Landessprache</param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3, Sprache sprache) : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, englisch3, string.Empty, sprache) {
        }

        /// <summary>
        /// Konstruktor <see cref="object"/>
        /// </summary>
        /// <param name="iso2">Iso2</param>
        /// <param name="deutsch">deutscher Name</param>
        /// <param name="englisch">englischer Name</param>
        /// <param name="eu">EU-Land?</param>
        /// <param name="kontinent">Kontinent-Name</param>
        /// <param name="franzoesisch">French name</param>
        /// <param name="iso3">Iso3</param>
        /// <param name="englisch2">Zweiter englischer Name</param>
        /// <param name="englisch3">Dritter englischer Name</param>
        /// <param name="vorwahl">Vorwahl</param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3, string vorwahl) : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, englisch3, vorwahl, Sprache.Englisch) {
        }

        /// <summary>
        /// Konstruktor <see cref="object"/>
        /// </summary>
        /// <param name="iso2">Iso2</param>
        /// <param name="deutsch">deutscher Name</param>
        /// <param name="englisch">englischer Name</param>
        /// <param name="eu">EU-Land?</param>
        /// <param name="kontinent">Kontinent-Name</param>
        /// <param name="franzoesisch">French name</param>
        /// <param name="iso3">Iso3</param>
        /// <param name="englisch2">Zweiter englischer Name</param>
        /// <param name="englisch3">Dritter englischer Name</param>
        /// <param name="vorwahl">Vorwahl</param>
        /// <param name="sprache">Landessprache</param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3, string vorwahl, Sprache sprache) : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, englisch3, vorwahl, sprache, Sprache.Englisch) {
        }

        /// <summary>
        /// Konstruktor <see cref="object"/>
        /// </summary>
        /// <param name="iso2">Iso2</param>
        /// <param name="deutsch">deutscher Name</param>
        /// <param name="englisch">englischer Name</param>
        /// <param name="eu">EU-Land?</param>
        /// <param name="kontinent">Kontinent-Name</param>
        /// <param name="franzoesisch">French name</param>
        /// <param name="iso3">Iso3</param>
        /// <param name="englisch2">Zweiter englischer Name</param>
        /// <param name="englisch3">Dritter englischer Name</param>
        /// <param name="vorwahl">Vorwahl</param>
        /// <param name="sprache">Landessprache</param>
        /// <param name="sprache2">Zweitsprache</param>
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3, string vorwahl, Sprache sprache, Sprache sprache2) : this(iso2, deutsch, englisch, eu, kontinent, franzoesisch, iso3, englisch2, englisch3, vorwahl, sprache, sprache2, Waehrung.EURO) {
        }

        /// <summary>
        /// Konstruktor <see cref="object"/>
        /// </summary>
        /// <param name="iso2">Iso2</param>
        /// <param name="deutsch">deutscher Name</param>
        /// <param name="englisch">englischer Name</param>
        /// <param name="eu">EU-Land?</param>
        /// <param name="kontinent">Kontinent-Name</param>
        /// <param name="franzoesisch">French name</param>
        /// <param name="iso3">Iso3</param>
        /// <param name="englisch2">Zweiter englischer Name</param>
        /// <param name="englisch3">Dritter englischer Name</param>
        /// <param name="vorwahl">Vorwahl</param>
        /// <param name="sprache">Landessprache</param>
        /// <param name="sprache2">Zweitsprache</param>
        /// <param name="waehrung">Währung</param>
        [JsonConstructorAttribute]
        public Land(string iso2, string deutsch, string englisch, bool eu, string kontinent, string franzoesisch, string iso3, string englisch2, string englisch3, string vorwahl, Sprache sprache, Sprache sprache2, Waehrung waehrung) {
            // Every other constructor ends here, filling gaps with fixed defaults. The
            // seven-argument form passes through the englisch2, englisch3 and vorwahl overloads
            // and arrives with Englisch2, Englisch3 and Vorwahl empty, Sprache and Sprache2 set to
            // Sprache.Englisch and Waehrung set to Waehrung.EURO. Json.NET also calls this
            // constructor when it deserialises a Land, because of the JsonConstructor attribute,
            // matching the parameters to JSON properties by name.
            Iso3 = iso3;
            Iso2 = iso2;
            // Values are stored exactly as passed, with no trimming or case change; only the
            // lookup keys below are lower-cased. GG therefore keeps "Guernsey " with its trailing
            // space in Deutsch.
            Deutsch = deutsch;
            Englisch = englisch;
            Englisch2 = englisch2;
            Englisch3 = englisch3;
            Franzoesisch = franzoesisch;
            // Eu alone decides membership in GetLaender(LandKriterien.EU). For example, DE passes
            // true here and CH passes false.
            Eu = eu;
            // GetLaender compares Kontinent with exact, case-sensitive strings. It must therefore
            // be non-null for every country in the German-name table and spelled as "Europa",
            // "Nordamerika", "Suedamerika", "Asien" or "Afrika" to appear in a continent list; an
            // empty value puts a country in none of them.
            Kontinent = kontinent;
            Vorwahl = vorwahl;
            // Sprache is always set, because every shorter overload either forwards a caller's
            // value or passes Sprache.Englisch. Only the thirteen-argument form can bring a null,
            // and only for sprache2 in the table below.
            Sprache = sprache;
            Sprache2 = sprache2;
            Waehrung = waehrung;
            // bekannt machen
            lock (MappingLocker) {
                // Each block adds a key only when the value is non-null and HasContent accepts it,
                // so empty defaults such as the string.Empty passed for englisch2 add nothing.
                // Assigning through the indexer replaces an existing entry instead of throwing. A
                // later country with the same text therefore silently takes the key: CG, built
                // after CD, owns "congo" in the Englisch table.
                if (iso2 != null && iso2.HasContent()) {
                    // Keys are lower-cased with ToLower() but not trimmed. Lookups lower-case the
                    // same way, which makes "DE", "de" and "De" equal, while " de" with a leading
                    // space stays a different text.
                    Mapping.Get(Art.Iso2)[iso2.ToLower()] = this;
                }
                // GG and JE pass an empty iso3, so they get no Iso3 entry. GetLandFromIso can find
                // them only by their two-letter code.
                if (iso3 != null && iso3.HasContent()) {
                    Mapping.Get(Art.Iso3)[iso3.ToLower()] = this;
                }
                // Any Land built after class load, for example one that Json.NET deserialises,
                // runs this same block and takes over every key it shares with the static
                // instance. Lookups then return the new object instead of the static field such as
                // DE.
                if (deutsch != null && deutsch.HasContent()) {
                    Mapping.Get(Art.Deutsch)[deutsch.ToLower()] = this;
                }
                // For an English name used twice, the table keeps the later instance.
                // GetLand("Congo") therefore returns CG even though CD also passes "Congo".
                if (englisch != null && englisch.HasContent()) {
                    Mapping.Get(Art.Englisch)[englisch.ToLower()] = this;
                }
                if (englisch2 != null && englisch2.HasContent()) {
                    Mapping.Get(Art.Englisch2)[englisch2.ToLower()] = this;
                }
                if (englisch3 != null && englisch3.HasContent()) {
                    Mapping.Get(Art.Englisch3)[englisch3.ToLower()] = this;
                }
                // GG and JE pass an empty French name and so add no entry here. TF's French name
                // "Antarctica" equals its Englisch2 and is registered in both tables.
                if (franzoesisch != null && franzoesisch.HasContent()) {
                    Mapping.Get(Art.Franzoesisch)[franzoesisch.ToLower()] = this;
                }
                // GB, GG, IM and JE all pass "0044", and CA and US both pass "001". These keys end
                // on the last one built, JE and US. The static constructor restores GB for "0044"
                // only.
                if (vorwahl != null && vorwahl.HasContent()) {
                    Mapping.Get(Art.Vorwahl)[vorwahl.ToLower()] = this;
                }
                // Sprache and Sprache2 are keyed by their ToString() text. The null check matters
                // for sprache2, which many entries in the table pass as null; those countries
                // simply get no Sprache2 key.
                if (sprache != null && sprache.ToString().HasContent()) {
                    Mapping.Get(Art.Sprache)[sprache.ToString().ToLower()] = this;
                }
                // With the chained defaults, a country that names no second language still writes
                // Sprache.Englisch here. That key ends on whichever such country is constructed
                // last.
                if (sprache2 != null && sprache2.ToString().HasContent()) {
                    Mapping.Get(Art.Sprache2)[sprache2.ToString().ToLower()] = this;
                }
            }
        }

        /// <summary>
        /// Die bekannten Länder.
        /// </summary>
        /// <returns>Länder-Liste</returns>
        public static List<Land> GetLaender() {
            // The list is built from the German-name table, so it holds one entry per distinct
            // German name. A country whose German name was taken over by a later one would be
            // absent, and so would a country with an empty German name.
            var liste = new List<Land>();
            // The values are copied into the new list while the lock is held, so the caller works
            // on a snapshot even if another thread constructs a Land meanwhile. The list follows
            // the dictionary's enumeration order, which nothing here sorts.
            lock (MappingLocker) {
                liste.AddRange(Mapping.Get(Art.Deutsch).Values);
            }           
            return liste;
        }

        /// <summary>
        /// Die bekannten Länder.
        /// </summary>
        /// <returns>Länder-Liste</returns>
        public static List<Land> GetLaender(LandKriterien kriterien) {

            // Dach returns a fresh list of the three static fields DE, AT and CH, in that order,
            // without reading Mapping. Instances registered later, for example by deserialisation,
            // therefore never replace them here.
            if(kriterien == LandKriterien.Dach) {
                return new List<Land> {
                    DE,AT,CH
                };
            }
            // EU filters the German-name table on the Eu flag. The result has the same gaps as
            // GetLaender(): a country must own its German-name key to be listed.
            if (kriterien == LandKriterien.EU) {
                var liste = new List<Land>();
                lock (MappingLocker) {
                    liste.AddRange(Mapping.Get(Art.Deutsch).Values.Where(land => land.Eu));
                }
                return liste;
            }
            // The continent branches call Kontinent.Equals, which compares ordinally and
            // case-sensitively, so only exact spellings match. A country in the German-name table
            // with a null Kontinent would make this call throw while the lock is held.
            if (kriterien == LandKriterien.Europa) {
                var liste = new List<Land>();
                lock (MappingLocker) {
                    liste.AddRange(Mapping.Get(Art.Deutsch).Values.Where(land => land.Kontinent.Equals("Europa")));
                }
                return liste;
            }
            if (kriterien == LandKriterien.Nordamerika) {
                var liste = new List<Land>();
                lock (MappingLocker) {
                    liste.AddRange(Mapping.Get(Art.Deutsch).Values.Where(land => land.Kontinent.Equals("Nordamerika")));
                }
                return liste;
            }
            // The enum member is spelled with ü, but the text compared is "Suedamerika", the
            // spelling the country table uses, e.g. for AR and BR.
            if (kriterien == LandKriterien.Südamerika) {
                var liste = new List<Land>();
                lock (MappingLocker) {
                    liste.AddRange(Mapping.Get(Art.Deutsch).Values.Where(land => land.Kontinent.Equals("Suedamerika")));
                }
                return liste;
            }
            // Matching uses only the stored text. EG is entered with "Asien", so it is listed here
            // and not under Afrika.
            if (kriterien == LandKriterien.Asien) {
                var liste = new List<Land>();
                lock (MappingLocker) {
                    liste.AddRange(Mapping.Get(Art.Deutsch).Values.Where(land => land.Kontinent.Equals("Asien")));
                }
                return liste;
            }
            // Countries whose Kontinent is string.Empty, such as CU or MQ, appear in no continent
            // list, neither here nor under Nordamerika.
            if (kriterien == LandKriterien.Afrika) {
                var liste = new List<Land>();
                lock (MappingLocker) {
                    liste.AddRange(Mapping.Get(Art.Deutsch).Values.Where(land => land.Kontinent.Equals("Afrika")));
                }
                return liste;
            }
            // Any criterion not handled above returns the full list. No branch selects the
            // "Ozeanien" or "Antarktis" texts stored on entries such as AU and TF.
            return GetLaender();
        }


        /// <summary>
        /// Bestimmt das Land zum entsprechenden Text
        /// </summary>
        /// <param name="text">Text - sonst <c>null</c></param>
        /// <returns>Land, sonst <c>null</c></returns>
        public static Land GetLand(string text) {
            // Null and empty text return null before the lock is taken. Whitespace is neither
            // trimmed nor rejected; it is looked up as it stands.
            if (String.IsNullOrEmpty(text)) {
                return null;
            }
            // Lower-casing mirrors the registration keys, so "GERMANY" and "germany" both reach DE
            // through the Englisch table.
            text = text.ToLower();
            lock (MappingLocker) {
                // Tables are tried in Art order and the first hit returns at once. "Antarctica",
                // TF's second English name and its French name, is found through Englisch2;
                // "Congo" returns CG because CG overwrote CD's English key; "0044" reaches GB only
                // through the Vorwahl table, after every name table has missed.
                foreach (Art art in Enum.GetValues(typeof(Art))) {
                    // Every Art member is looked up, so Mapping.Get must yield, for each of them,
                    // a dictionary that ContainsKey can be called on. The read through the indexer
                    // follows while the lock is still held.
                    var map = Mapping.Get(art);
                    if (map.ContainsKey(text)) {
                        return map[text];
                    }
                }
            }
            // When no table holds the text, the result is null, as it is for empty input.
            return null;
        }

        /// <summary>
        /// Solitäre Länder-Instanzen
        /// </summary>
        public static readonly Land AD = new Land("AD", "Andorra","Andorra",false,"Europa","Andorre","AND",string.Empty,string.Empty,"00376",Sprache.Spanisch,null,Waehrung.EURO);
        /// <summary>
        /// Thirteen arguments set every field directly. A null sprache2, as here, leaves Sprache2
        /// null and adds no Sprache2 key.
        /// </summary>
        public static readonly Land AE = new Land("AE", "Vereinigte Arabische Emirate", "United Arab Emirates", false, "Asien", "Émirats arabes", "ARE", string.Empty, string.Empty, "00971", Sprache.Arabisch,null, Waehrung.VAEDirham);
        public static readonly Land AF = new Land("AF", "Afghanistan", "Afghanistan", false, "Asien", "Afghanistan", "AFG",string.Empty,string.Empty,"0093",Sprache.Paschtu,Sprache.Persisch,Waehrung.AFGHANI);
        public static readonly Land AG = new Land("AG", "Antigua und Barbuda", "Antigua and Barbuda", false, string.Empty, "Antigua-et-Barbuda","ATG",string.Empty,string.Empty,"001268",Sprache.Englisch,null,Waehrung.OSTKARIBISCHERDOLLAR);
        public static readonly Land AI = new Land("AI", "Anguilla", "Anquilla", false, string.Empty, "Anguilla", "AIA",string.Empty,string.Empty,"001264",Sprache.Englisch,null,Waehrung.OSTKARIBISCHERDOLLAR);
        public static readonly Land AL = new Land("AL", "Albanien", "Albania", false, "Europa", "Albanie", "ALB",string.Empty,string.Empty,"00355",Sprache.Albanisch,null,Waehrung.LEK);
        /// <summary>
        /// Seven arguments: through the constructor chain this entry gets empty Englisch2,
        /// Englisch3 and Vorwahl, Sprache.Englisch for both languages and Waehrung.EURO, and it
        /// cannot be found by dialling code.
        /// </summary>
        public static readonly Land AM = new Land("AM", "Armenien", "Armenia", false, "Asien","Arménie","ARM");
        public static readonly Land AN = new Land("AN", "Niederländische Antillen","Netherlands Antilles",false,"Nordamerika","Antilles néerlandaises", "ANT");
        /// <summary>
        /// Eleven arguments with a Sprache last select the overload that appends Sprache.Englisch
        /// as the second language, and the next one then adds Waehrung.EURO.
        /// </summary>
        public static readonly Land AO = new Land("AO", "Angola", "Angola", false, "Afrika", "Angola", "AGO",string.Empty,string.Empty,"00244", Sprache.Portugiesisch);
        /// <summary>
        /// The eighth argument is englisch2, so "Argentina" is a second English key. The French
        /// name equals the English one and is found through Englisch first.
        /// </summary>
        public static readonly Land AR = new Land("AR", "Argentinien","Argentine",false,"Suedamerika","Argentine","ARG","Argentina",string.Empty,"0054", Sprache.Spanisch);
        public static readonly Land AS = new Land("AS", "Amerikanisch-Samoa","American Samoa",false, "Ozeanien", "Samoa américaines", "ASM");
        /// <summary>
        /// AT is one of the three static instances that GetLaender(LandKriterien.Dach) returns
        /// directly, and it also carries Eu true for the EU list.
        /// </summary>
        public static readonly Land AT = new Land("AT", "Österreich","Austria",true,"Europa","Autriche","AUT",string.Empty,string.Empty,"0043",Sprache.Deutsch,null,Waehrung.EURO);
        public static readonly Land AU = new Land("AU", "Australien","Australia",false,"Ozeanien","Australie","AUS",string.Empty,string.Empty,"0061");
        public static readonly Land AW = new Land("AW", "Aruba","Aruba",false,string.Empty,"Aruba", "ABW");
        /// <summary>
        /// Ten arguments whose last is a string select the vorwahl overload. "00994" therefore
        /// becomes the dialling code, and both languages fall back to Sprache.Englisch.
        /// </summary>
        public static readonly Land AZ = new Land("AZ", "Aserbaidschan", "Azerbaijani", false, "Asien", "Azerbaïdjan", "AZE", "Azerbaijan", string.Empty, "00994");
        public static readonly Land BA = new Land("BA", "Bosnien-Herzegowina","Bosnia and Herzegovina",false,"Europa","Bosnie-Herzégovine","BIH",string.Empty,string.Empty,"00387", Sprache.Kroatisch);
        public static readonly Land BB = new Land("BB", "Barbados","Barbados",false,string.Empty,"Barbade","BRB");
        public static readonly Land BD = new Land("BD", "Bangladesch","Bangladesh",false,"Asien","Bangladesh","BGD");
        public static readonly Land BE = new Land("BE", "Belgien","Belgium",true,"Europa","Belgique","BEL",string.Empty,string.Empty,"0032",Sprache.Niederlaendisch,null,Waehrung.EURO);
        /// <summary>
        /// Eight arguments with a Sprache last select the language overload, which passes empty
        /// englisch2, englisch3 and vorwahl, so this entry has no dialling-code key.
        /// </summary>
        public static readonly Land BF = new Land("BF", "Burkina Faso", "Burkina Faso", false, "Afrika", "Burkina", "BFA",Sprache.Franzoesisch);
        public static readonly Land BG = new Land("BG", "Bulgarien","Bulgaria",true,"Europa","Bulgarie","BGR",string.Empty,string.Empty,"00359");
        public static readonly Land BH = new Land("BH", "Bahrain","Bahrain",false,"Asien","Bahreïn","BHR", string.Empty,string.Empty,"00973");
        public static readonly Land BI = new Land("BI", "Burundi","Burundi",false,"Afrika","Burundi", "BDI",Sprache.Franzoesisch);
        public static readonly Land BJ = new Land("BJ", "Benin","Benin",false,"Afrika","Bénin","BEN",Sprache.Franzoesisch);
        public static readonly Land BM = new Land("BM", "Bermuda","Bermuda",false,"Nordamerika","Bermudes", "BMU");
        /// <summary>
        /// Eight arguments with a string last select the englisch2 overload, so "Brunei Darussalam"
        /// becomes a second English key.
        /// </summary>
        public static readonly Land BN = new Land("BN", "Brunei","Brunei",false,"Asien","Brunei","BRN","Brunei Darussalam");
        public static readonly Land BO = new Land("BO", "Bolivien","Bolivia",false,"Suedamerika","Bolivie","BOL",string.Empty,string.Empty,"00591", Sprache.Spanisch);
        public static readonly Land BR = new Land("BR", "Brasilien","Brazil",false,"Suedamerika","Brésil","BRA",string.Empty,string.Empty,"0055", Sprache.Portugiesisch);
        public static readonly Land BS = new Land("BS", "Bahamas","Bahamas",false,string.Empty,"Bahamas", "BHS");
        public static readonly Land BT = new Land("BT", "Bhutan", "Bhutan", false, "Asien", "Bhoutan", "BTN");
        public static readonly Land BV = new Land("BV", "Bouvetinsel","Bouvet Island",false,string.Empty,"Île Bouvet", "BVT");
        public static readonly Land BW = new Land("BW", "Botsuana","Botswana",false,"Afrika","Botswana", "BWA");
        public static readonly Land BY = new Land("BY", "Belarus","Belarus",false,"Europa","Biélorussie","BLR",string.Empty,string.Empty,"00375", Sprache.Weissrussisch);
        public static readonly Land BZ = new Land("BZ", "Belize","Belize",false,"Nordamerika","Belize", "BLZ");
        /// <summary>
        /// CA and US both use "001". US is built later and owns that Vorwahl key, so GetLand("001")
        /// returns US.
        /// </summary>
        public static readonly Land CA = new Land("CA", "Kanada","Canada",false,"Nordamerika","Canada","CAN",string.Empty,string.Empty,"001");
        public static readonly Land CC = new Land("CC", "Kokosinseln","Cocos Islands",false,string.Empty,"Îles Cocos","CCK","Cocos (Keeling) Islands");
        /// <summary>
        /// CD registers "congo" in the Englisch table first, and CG two lines below replaces it. CD
        /// stays reachable through its codes, its German and French names and its long second
        /// English name.
        /// </summary>
        public static readonly Land CD = new Land("CD", "Demokratische Republik Kongo","Congo",false,"Afrika","Congo-Kinshasa","COD","Congo, The Democratic Republic Of The",string.Empty,"00243",Sprache.Franzoesisch);
        public static readonly Land CF = new Land("CF", "Zentralafrikanische Republik","Central African Republic",false,"Afrika","Centrafrique", "CAF", Sprache.Franzoesisch);
        public static readonly Land CG = new Land("CG", "Kongo","Congo",false,"Afrika","Congo-Brazzaville","COG","Congo, Republic of the",string.Empty,"00242",Sprache.Franzoesisch);
        /// <summary>
        /// Eu is false here, so CH appears in the Dach list but not in the EU list, while AT and DE
        /// appear in both.
        /// </summary>
        public static readonly Land CH = new Land("CH", "Schweiz","Switzerland",false,"Europa","Suisse","CHE",string.Empty,string.Empty,"0041",Sprache.Deutsch,Sprache.Franzoesisch,Waehrung.SWISSFRANC);
        public static readonly Land CI = new Land("CI", "Côte d\"Ivoire","Côte d\"Ivoire",false,"Afrika","Côte d\"Ivoire","CIV","Côte d´Ivoire",string.Empty,"00225",Sprache.Franzoesisch);
        public static readonly Land CK = new Land("CK", "Cookinseln","Cook Islands",false,"Ozeanien","Îles Cook","COK");
        public static readonly Land CL = new Land("CL", "Chile","Chile",false,"Suedamerika","Chili", "CHL", Sprache.Spanisch);
        public static readonly Land CM = new Land("CM", "Kamerun","Cameroon",false,"Afrika","Cameroun","CMR",string.Empty,string.Empty,"00237");
        /// <summary>
        /// Both extra English names become keys, so "Taiwan (Republic of China)" resolves to CN
        /// through Englisch3. TW below is found by "Taiwan" through its German name, which GetLand
        /// asks earlier.
        /// </summary>
        public static readonly Land CN = new Land("CN", "China","China",false,"Asien","Chine","CHN","China, People´s Republic of","Taiwan (Republic of China)","0086");
        public static readonly Land CO = new Land("CO", "Kolumbien","Colombia",false,"Suedamerika","Colombie","COL",string.Empty,string.Empty,"0057", Sprache.Spanisch);
        public static readonly Land CR = new Land("CR", "Costa Rica","Costa Rica",false,"Nordamerika","Costa Rica", "CRI", Sprache.Spanisch);
        public static readonly Land CU = new Land("CU", "Kuba","Cuba",false,string.Empty,"Cuba", "CUB", Sprache.Spanisch);
        public static readonly Land CV = new Land("CV", "Kap Verde","Cape Verde",false,"Afrika","Cap-Vert", "CPV", Sprache.Portugiesisch);
        public static readonly Land CX = new Land("CX", "Weihnachtsinsel","Christmas Island",false,string.Empty,"Île Christmas", "CXR");
        public static readonly Land CY = new Land("CY", "Zypern","Cyprus",true,"Europa","Chypre","CYP",string.Empty,string.Empty,"00357", Sprache.Griechisch);
        public static readonly Land CZ = new Land("CZ", "Tschechische Republik","Czech Republic",true,"Europa","République tchèque","CZE",string.Empty,string.Empty,"00420", Sprache.Tschechisch,null,Waehrung.CZECHKORUNA);
        /// <summary>
        /// DE is the first instance in the Dach list. Its dialling code "0049" has no other owner
        /// in the table, so GetLand("0049") returns DE.
        /// </summary>
        public static readonly Land DE = new Land("DE", "Deutschland","Germany",true,"Europa","Allemagne","DEU",string.Empty,string.Empty,"0049", Sprache.Deutsch,null,Waehrung.EURO);
        public static readonly Land DJ = new Land("DJ", "Dschibuti","Djibouti",false,"Afrika","Djibouti","DJI", Sprache.Franzoesisch);
        public static readonly Land DK = new Land("DK", "Dänemark","Denmark",true,"Europa","Danemark","DNK",string.Empty,string.Empty,"0045", Sprache.Daenisch,null,Waehrung.DANISHKRONE);
        public static readonly Land DM = new Land("DM", "Dominica","Dominica",false,string.Empty,"Dominique","DMA");
        public static readonly Land DO = new Land("DO", "Dominikanische Republik","Dominican Republic",false,string.Empty,"République dominicaine", "DOM", Sprache.Spanisch);
        public static readonly Land DZ = new Land("DZ", "Algerien","Algeria",false,"Afrika","Algérie","DZA",string.Empty,string.Empty,"213");
        public static readonly Land EC = new Land("EC", "Ecuador","Ecuador",false,"Suedamerika","Équateur", "ECU", Sprache.Spanisch);
        public static readonly Land EE = new Land("EE", "Estland","Estonia",true,"Europa","Estonie","EST",string.Empty,string.Empty,"00372");
        public static readonly Land EG = new Land("EG", "Ägypten","Egypt",false,"Asien","Égypte","EGY",string.Empty,string.Empty,"0020",Sprache.Arabisch,null,Waehrung.EGYPTPOUND);
        public static readonly Land EH = new Land("EH", "Westsahara","Western Sahara",false,"Afrika","Sahara occidental", "ESH", Sprache.Spanisch);
        public static readonly Land ER = new Land("ER", "Eritrea","Eritrea",false,"Afrika","Érythrée", "ERI");
        public static readonly Land ES = new Land("ES", "Spanien","Spain",true,"Europa","Espagne","ESP",string.Empty,string.Empty,"0034",Sprache.Spanisch,null,Waehrung.EURO);
        public static readonly Land ET = new Land("ET", "Äthiopien","Ethiopia",false,"Afrika","Éthiopie","ETH",string.Empty,string.Empty,"00251");
        /// <summary>
        /// "Åland Islands" is passed as englisch2, so GetLand with that text returns FI.
        /// </summary>
        public static readonly Land FI = new Land("FI", "Finnland","Finland",true,"Europa","Finlande","FIN","Åland Islands",string.Empty,"00358",Sprache.Finnisch,null,Waehrung.EURO);
        public static readonly Land FJ = new Land("FJ", "Fidschi","Fiji",false,"Ozeanien","Fidji","FJI");
        public static readonly Land FK = new Land("FK", "Falklandinseln","Falkland Islands",false,"Suedamerika","Îles Malouines", "FLK");
        public static readonly Land FM = new Land("FM", "Mikronesien","Micronesia",false,"Ozeanien","Micronésie","FSM","Micronesia, Federated States of");
        public static readonly Land FO = new Land("FO", "Färöer","Faroe Islands",false,"Europa","Îles Féroé","FRO");
        public static readonly Land FR = new Land("FR", "Frankreich","France",true,"Europa","France","FRA",string.Empty,string.Empty,"0033",Sprache.Franzoesisch,null,Waehrung.EURO);
        public static readonly Land GA = new Land("GA", "Gabun","Gabonese Republic",false,"Afrika","Gabon","GAB",string.Empty,string.Empty,"00241",Sprache.Franzoesisch);
        /// <summary>
        /// GB's "0044" is overwritten by GG, IM and JE during construction and restored to GB by
        /// the static constructor. "United Kingdom" is also a key here, through Englisch2.
        /// </summary>
        public static readonly Land GB = new Land("GB", "Großbritannien","Great Britain",false,"Europa","Royaume-Uni","GBR","United Kingdom",string.Empty,"0044",Sprache.Englisch,null,Waehrung.POUND);
        public static readonly Land GD = new Land("GD", "Grenada","Grenada",false,string.Empty,"Grenade","GRD");
        public static readonly Land GE = new Land("GE", "Georgien","Georgia",false,"Asien","Géorgie","GEO",string.Empty,string.Empty,"00995", Sprache.Georgisch);
        public static readonly Land GF = new Land("GF", "Französich-Guayana","French Guiana",false,"Suedamerika","Guyane française","GUF");
        /// <summary>
        /// GG passes an empty iso3 and an empty French name, so it registers no Iso3 or
        /// Franzoesisch key. Its German key keeps the trailing space as "guernsey ", and only input
        /// with that space matches there.
        /// </summary>
        public static readonly Land GG = new Land("GG", "Guernsey ","Guernesey",false,"Europa",string.Empty,string.Empty,string.Empty,string.Empty,"0044", Sprache.Franzoesisch);
        public static readonly Land GH = new Land("GH", "Ghana","Ghana",false,"Afrika","Ghana","GHA",string.Empty,string.Empty,"00233");
        public static readonly Land GI = new Land("GI", "Gibraltar","Gibraltar",false,"Europa","Gibraltar","GIB",string.Empty,string.Empty,"00350");
        public static readonly Land GL = new Land("GL", "Grönland","Greenland",false,"Nordamerika","Groenland","GRL");
        public static readonly Land GM = new Land("GM", "Gambia","Gambia",false,"Afrika","Gambie","GMB");
        public static readonly Land GN = new Land("GN", "Guinea","Guinea",false,"Afrika","Guinée","GIN",string.Empty,string.Empty,"00224", Sprache.Franzoesisch);
        public static readonly Land GP = new Land("GP", "Guadeloupe","Guadeloupe",false,string.Empty,"Guadeloupe","GLP");
        public static readonly Land GQ = new Land("GQ", "Äquatorialguinea","Equatorial Guinea",false,"Afrika","Guinée équatoriale","GNQ", Sprache.Franzoesisch);
        public static readonly Land GR = new Land("GR", "Griechenland","Greece",true,"Europa","Grèce","GRC",string.Empty,string.Empty,"0030", Sprache.Griechisch,null,Waehrung.EURO);
        public static readonly Land GS = new Land("GS", "Südgeorgien und die Südlichen Sandwichinseln","South Georgia and the South Sandwich Islands",false,string.Empty,"Géorgie du Sud-et-les Îles Sandwich du Sud","SGS","South Georgia and Sandwich Islands");
        public static readonly Land GT = new Land("GT", "Guatemala","Guatemala",false,"Nordamerika","Guatemala", "GTM", Sprache.Spanisch);
        public static readonly Land GU = new Land("GU", "Guam","Guam",false,"Ozeanien","Guam","GUM");
        public static readonly Land GW = new Land("GW", "Guinea-Bissau","Guinea-Bissau",false,"Afrika","Guinée-Bissau", "GNB", Sprache.Portugiesisch);
        public static readonly Land GY = new Land("GY", "Guyana","Guyana",false,"Suedamerika","Guyana","GUY");
        public static readonly Land HK = new Land("HK", "Hongkong","Hong Kong",false,"Asien","Hong Kong", "HKG", string.Empty, string.Empty, "00852");
        public static readonly Land HM = new Land("HM", "Heard und McDonaldinseln","Heard and the McDonald Islands",false,string.Empty,"Île Heard et îles McDonald", "HMD", "Heard Island And Mcdonald Islands");
        public static readonly Land HN = new Land("HN", "Honduras","Honduras",false,"Nordamerika","Honduras", "HND", Sprache.Spanisch);
        public static readonly Land HR = new Land("HR", "Kroatien","Croatia",true,"Europa","Croatie", "HRV", string.Empty, string.Empty, "00385",Sprache.Kroatisch,null,Waehrung.EURO);
        public static readonly Land HT = new Land("HT", "Haiti","Haiti",false,string.Empty,"Haïti","HTI",Sprache.Franzoesisch);
        public static readonly Land HU = new Land("HU", "Ungarn","Hungary",true,"Europa","Hongrie", "HUN", string.Empty, string.Empty, "0036", Sprache.Ungarisch,null,Waehrung.FORINT);
        public static readonly Land ID = new Land("ID", "Indonesien","Indonesia",false,"Asien","Indonésie","IDN",string.Empty,string.Empty,"0062");
        public static readonly Land IE = new Land("IE", "Irland","Ireland",true,"Europa","Irlande", "IRL", string.Empty, string.Empty, "00353", Sprache.Irisch, Sprache.Englisch,Waehrung.EURO);
        public static readonly Land IL = new Land("IL", "Israel","Israel",false,"Asien","Israël","ISR",string.Empty,string.Empty,"00972");
        public static readonly Land IM = new Land("IM", "Insel Man","Isle of Man",false,"Europa","Île de Man", "IOM", string.Empty, string.Empty, "0044");
        public static readonly Land IN = new Land("IN", "Indien","India",false,"Asien","Inde", "IND", string.Empty, string.Empty, "0091");
        public static readonly Land IO = new Land("IO", "Britisches Territorium im Indischen Ozean", "British Indian Ocean Territory", false, string.Empty, "Territoire britannique de l\"océan Indien", "IOT");
        public static readonly Land IQ = new Land("IQ", "Irak","Iraq",false,"Asien","Irak", "IRQ",string.Empty,string.Empty,"00964");
        public static readonly Land IR = new Land("IR", "Iran","Iran",false,"Asien","Iran","IRN","Iran, Islamic Republic of",string.Empty,"0098");
        public static readonly Land IS = new Land("IS", "Island","Iceland",false,"Europa","Islande", "ISL", string.Empty, string.Empty, "00354", Sprache.Islaendisch);
        public static readonly Land IT = new Land("IT", "Italien","Italy",true,"Europa","Italie","ITA",string.Empty,string.Empty,"0039", Sprache.Italienisch,null,Waehrung.EURO);
        /// <summary>
        /// Like GG, JE has no Iso3 or French key, and its English name keeps a trailing space. As
        /// the last entry with "0044", it holds that key until the static constructor runs.
        /// </summary>
        public static readonly Land JE = new Land("JE", "Jersey","Jèrri ",false,"Europa",string.Empty,string.Empty,string.Empty,string.Empty,"0044");
        public static readonly Land JM = new Land("JM", "Jamaika","Jamaica",false,"Suedamerika","Jamaïque","JAM");
        public static readonly Land JO = new Land("JO", "Jordanien","Jordan",false,"Asien","Jordanie", "JOR",string.Empty,string.Empty,"00962");
        public static readonly Land JP = new Land("JP", "Japan","Japan",false,"Asien","Japon","JPN");
        public static readonly Land KE = new Land("KE", "Kenia","Kenya",false,"Afrika","Kenya","KEN",string.Empty,string.Empty,"00254");
        public static readonly Land KG = new Land("KG", "Kirgisistan","Kyrgyzstan",false,"Asien","Kirghizistan","KGZ", Sprache.Russisch);
        public static readonly Land KH = new Land("KH", "Kambodscha","Cambodia",false,"Asien","Cambodge","KHM");
        public static readonly Land KI = new Land("KI", "Kiribati","Kiribati",false,"Ozeanien","Kiribati","KIR");
        public static readonly Land KM = new Land("KM", "Komoren","Comoros",false,"Afrika","Comores","COM", Sprache.Franzoesisch);
        public static readonly Land KN = new Land("KN", "St. Kitts und Nevis","Saint Kitts and Nevis",false,string.Empty,"Saint-Christophe-et-Niévès","KNA");
        public static readonly Land KP = new Land("KP", "Nord-Korea","Korea, North",false,"Asien","Corée du Nord","PRK","Korea, Democratic People's Republic of");
        public static readonly Land KR = new Land("KR", "Süd-Korea","Korea, South",false,"Asien","Corée du Sud","KOR","Korea, Republic of");
        public static readonly Land KW = new Land("KW", "Kuwait","Kuwait",false,"Asien","Koweït", "KWT",string.Empty,string.Empty,"00965");
        public static readonly Land KY = new Land("KY", "Kaimaninseln","Cayman Islands",false,string.Empty,"Îles Caïmans", "CYM");
        /// <summary>
        /// KZ and RU share "007". RU comes later and keeps the Vorwahl key, because the static
        /// constructor only touches "0044".
        /// </summary>
        public static readonly Land KZ = new Land("KZ", "Kasachstan","Kazakhstan",false,"Europa","Kazakhstan", "KAZ",string.Empty,string.Empty,"007", Sprache.Russisch);
        public static readonly Land LA = new Land("LA", "Laos","Laos",false,"Asien","Laos","LAO","Lao People´s Democratic Republic");
        public static readonly Land LB = new Land("LB", "Libanon","Lebanon",false,"Asien","Liban","LBN",string.Empty,string.Empty,"00961");
        public static readonly Land LC = new Land("LC", "St. Lucia","Saint Lucia",false,string.Empty,"Sainte-Lucie","LCA");
        public static readonly Land LI = new Land("LI", "Liechtenstein","Liechtenstein",false,"Europa","Liechtenstein","LIE",string.Empty,string.Empty,"00423",Sprache.Deutsch,null, Waehrung.SWISSFRANC);
        public static readonly Land LK = new Land("LK", "Sri Lanka","Sri Lanka",false,"Asien","Sri Lanka","LKA",string.Empty,string.Empty,"0094");
        public static readonly Land LR = new Land("LR", "Liberia","Liberia",false,"Afrika","Libéria","LBR");
        public static readonly Land LS = new Land("LS", "Lesotho","Lesotho",false,"Afrika","Lesotho", "LSO");
        public static readonly Land LT = new Land("LT", "Litauen","Lithuania",true,"Europa","Lituanie","LTU",string.Empty,string.Empty,"00370");
        /// <summary>
        /// Among the Sprache.Deutsch countries LU is constructed last, so it owns the
        /// Sprache.Deutsch key in the Sprache table.
        /// </summary>
        public static readonly Land LU = new Land("LU", "Luxemburg","Luxembourg",true,"Europa","Luxembourg", "LUX", string.Empty, string.Empty, "00352", Sprache.Deutsch, Sprache.Niederlaendisch, Waehrung.EURO);
        public static readonly Land LV = new Land("LV", "Lettland","Latvia",true,"Europa","Lettonie","LVA",string.Empty,string.Empty,"00371");
        public static readonly Land LY = new Land("LY", "Libyen","Libya",false,"Afrika","Libye","LBY","Libyan Arab Jamahiriya",string.Empty,"00218");
        public static readonly Land MA = new Land("MA", "Marokko","Morocco",false,"Afrika","Maroc","MAR",string.Empty,string.Empty,"00212");
        public static readonly Land MC = new Land("MC", "Monaco","Monaco",false,"Europa","Monaco","MCO",string.Empty,string.Empty,"00377",Sprache.Franzoesisch,null,Waehrung.EURO);
        public static readonly Land MD = new Land("MD", "Moldau","Moldova",false,"Europa","Moldavie","MDA","Moldova, Republic of",string.Empty,"00373", Sprache.Russisch);
        public static readonly Land ME = new Land("ME", "Montenegro","Montenegro",false,"Europa","Monténégro","MNE",string.Empty,string.Empty,"00382");
        public static readonly Land MG = new Land("MG", "Madagaskar","Madagascar",false,"Afrika","Madagascar","MDG",string.Empty,string.Empty,"00261", Sprache.Franzoesisch);
        public static readonly Land MH = new Land("MH", "Marshallinseln","Marshall Islands",false,"Ozeanien","Marshall","MHL");
        public static readonly Land MK = new Land("MK", "Mazedonien","Macedonia",false,"Europa","Macédoine","MKD","Macedonia, The Former Yugoslav Republic of", string.Empty,"00389");
        public static readonly Land ML = new Land("ML", "Mali","Mali",false,"Afrika","Mali","MLI",string.Empty,string.Empty,"00223", Sprache.Franzoesisch);
        public static readonly Land MM = new Land("MM", "Myanmar","Myanmar",false,"Asien","Birmanie","MMR",string.Empty,string.Empty,"0095");
        public static readonly Land MN = new Land("MN", "Mongolei","Mongolia",false,"Asien","Mongolie","MNG",string.Empty,string.Empty,"00976");
        public static readonly Land MO = new Land("MO", "Macau","Macau",false,string.Empty,"Macao","MAC", Sprache.Portugiesisch);
        public static readonly Land MP = new Land("MP", "Marianen","Mariana Islands",false,"Ozeanien","Îles Mariannes du Nord","MNP", "Northern Mariana Islands");
        public static readonly Land MQ = new Land("MQ", "Martinique","Martinique",false,string.Empty,"Martinique","MTQ");
        public static readonly Land MR = new Land("MR", "Mauretanien","Mauritania",false,"Afrika","Mauritanie","MRT",string.Empty,string.Empty,"00222");
        public static readonly Land MS = new Land("MS", "Montserrat","Montserrat",false,string.Empty,"Montserrat","MSR");
        public static readonly Land MT = new Land("MT", "Malta","Malta",true,"Europa","Malte", "MLT", string.Empty, string.Empty, "00356");
        public static readonly Land MU = new Land("MU", "Mauritius","Mauritius",false,"Afrika","Maurice","MUS",string.Empty,string.Empty,"00230", Sprache.Franzoesisch);
        public static readonly Land MV = new Land("MV", "Malediven","Maldives",false,"Asien","Maldives","MDV");
        public static readonly Land MW = new Land("MW", "Malawi","Malawi",false,"Afrika","Malawi", "MWI");
        public static readonly Land MX = new Land("MX", "Mexiko","Mexico",false,"Nordamerika","Mexique","MEX",string.Empty,string.Empty,"0052", Sprache.Spanisch);
        public static readonly Land MY = new Land("MY", "Malaysia","Malaysia",false,"Asien","Malaisie","MYS",string.Empty,string.Empty,"0060");
        public static readonly Land MZ = new Land("MZ", "Mosambik","Mozambique",false,"Afrika","Mozambique","MOZ",string.Empty,string.Empty,"00258", Sprache.Portugiesisch);
        public static readonly Land NA = new Land("NA", "Namibia","Namibia",false,"Afrika","Namibie","NAM",string.Empty,string.Empty,"00364");
        public static readonly Land NC = new Land("NC", "Neukaledonien","New Caledonia",false,"Ozeanien","Nouvelle-Calédonie", "NCL");
        public static readonly Land NE = new Land("NE", "Niger","Niger",false,"Afrika","Niger","NER",string.Empty,string.Empty,"00227", Sprache.Franzoesisch);
        public static readonly Land NF = new Land("NF", "Norfolkinsel","Norfolk Island",false,"Ozeanien","Norfolk", "NFK");
        public static readonly Land NG = new Land("NG", "Nigeria","Nigeria",false,"Afrika","Nigeria","NGA",string.Empty,string.Empty,"00234", Sprache.Franzoesisch);
        public static readonly Land NI = new Land("NI", "Nicaragua","Nicaragua",false,"Nordamerika","Nicaragua", "NIC", Sprache.Spanisch);
        public static readonly Land NL = new Land("NL", "Niederlande","Netherlands",true,"Europa","Pays-Bas","NLD",string.Empty,string.Empty,"0031", Sprache.Niederlaendisch,null,Waehrung.EURO);
        public static readonly Land NO = new Land("NO", "Norwegen","Norway",false,"Europa","Norvège","NOR",string.Empty,string.Empty,"0047", Sprache.Norwegisch,null, Waehrung.NORWEGIANKRONE);
        public static readonly Land NP = new Land("NP", "Nepal","Nepal",false,"Asien","Népal", "NPL");
        public static readonly Land NR = new Land("NR", "Nauru","Nauru",false,"Ozeanien","Nauru", "NRU");
        public static readonly Land NU = new Land("NU", "Niue","Niue",false,"Ozeanien","Niué", "NIU");
        public static readonly Land NZ = new Land("NZ", "Neuseeland","New Zealand",false,"Ozeanien","Nouvelle-Zélande","NZL",string.Empty,string.Empty,"0064");
        public static readonly Land OM = new Land("OM", "Oman","Oman",false,"Asien","Oman","OMN",string.Empty,string.Empty,"00968");
        public static readonly Land PA = new Land("PA", "Panama","Panama",false,"Nordamerika","Panamá","PAN", Sprache.Spanisch);
        public static readonly Land PE = new Land("PE", "Peru","Peru",false,"Suedamerika","Pérou","PER",string.Empty,string.Empty,"0051", Sprache.Spanisch);
        public static readonly Land PF = new Land("PF", "Französisch-Polynesien","French Polynesia",false,"Ozeanien","Polynésie française", "PYF");
        public static readonly Land PG = new Land("PG", "Papua-Neuguinea","Papua New Guinea",false,"Ozeanien","Papouasie-Nouvelle-Guinée","PNG",string.Empty,string.Empty,"00675");
        public static readonly Land PH = new Land("PH", "Philippinen","Philippines",false,"Asien","Philippines", "PHL",string.Empty,string.Empty,"0063");
        public static readonly Land PK = new Land("PK", "Pakistan","Pakistan",false,"Asien","Pakistan", "PAK",string.Empty,string.Empty,"0092");
        public static readonly Land PL = new Land("PL", "Polen","Poland",true,"Europa","Pologne", "POL", string.Empty, string.Empty, "0048", Sprache.Polnisch,null,Waehrung.ZLOTY);
        public static readonly Land PM = new Land("PM", "St. Pierre und Miquelon","Saint Pierre and Miquelon",false,"Nordamerika","Saint-Pierre-et-Miquelon","SPM","Saint-Pierre and Miquelon");
        public static readonly Land PN = new Land("PN", "Pitcairninseln","Pitcairn Islands Group",false,"Ozeanien","Pitcairn","PCN");
        public static readonly Land PR = new Land("PR", "Puerto Rico","Puerto Rico",false,string.Empty,"Porto Rico","PRI");
        public static readonly Land PS = new Land("PS", "Palästina","Palestinian territories",false,"Asien","Palestine","PSE","Palestinian Territory, Occupied");
        public static readonly Land PT = new Land("PT", "Portugal","Portugal",true,"Europa","Portugal", "PRT", string.Empty, string.Empty, "00351", Sprache.Portugiesisch,null,Waehrung.EURO);
        public static readonly Land PW = new Land("PW", "Palau","Palau",false,"Ozeanien","Palaos","PLW");
        public static readonly Land PY = new Land("PY", "Paraguay","Paraguay",false,"Suedamerika","Paraguay","PRY",string.Empty,string.Empty,"00595", Sprache.Spanisch);
        public static readonly Land QA = new Land("QA", "Katar","Qatar",false,"Asien","Qatar","QAT",string.Empty,string.Empty,"00974");
        public static readonly Land RE = new Land("RE", "Réunion","Réunion",false,string.Empty,"Reunion La Réunion","REU",string.Empty,string.Empty,"00262");
        public static readonly Land RO = new Land("RO", "Rumänien","Romania",true,"Europa","Roumanie", "ROU",string.Empty,string.Empty,"0040", Sprache.Rumaenisch,null,Waehrung.ROMANIANLEU);
        /// <summary>
        /// Both extra English names are keys, so "Serbia and Montenegro" and "Kosovo" resolve to RS
        /// through Englisch2 and Englisch3.
        /// </summary>
        public static readonly Land RS = new Land("RS", "Serbien","Serbia",false,"Europa","Serbie","SRB", "Serbia and Montenegro","Kosovo","00381", Sprache.Kroatisch,null,Waehrung.SERBIANDINAR);
        /// <summary>
        /// "Russland" sits in the Englisch2 table and resolves to RU there. The German key keeps
        /// the ß, as ToLower does not change it.
        /// </summary>
        public static readonly Land RU = new Land("RU", "Rußland","Russian Federation",false,"Europa","Russie","RUS", "Russland",string.Empty,"007", Sprache.Russisch);
        public static readonly Land RW = new Land("RW", "Ruanda","Rwanda",false,"Afrika","Rwanda","RWA", Sprache.Franzoesisch);
        public static readonly Land SA = new Land("SA", "Saudi-Arabien","Saudi Arabia",false,"Asien","Arabie saoudite","SAU",string.Empty,string.Empty,"00966");
        public static readonly Land SB = new Land("SB", "Salomonen","Solomon Islands",false,"Ozeanien","Salomon", "SLB");
        public static readonly Land SC = new Land("SC", "Seychellen","Seychelles",false,"Afrika","Seychelles", "SYC", Sprache.Franzoesisch);
        public static readonly Land SD = new Land("SD", "Sudan","Sudan",false,"Afrika","Soudan","SDN",string.Empty,string.Empty,"00249");
        public static readonly Land SE = new Land("SE", "Schweden","Sweden",true,"Europa","Suède", "SWE", string.Empty, string.Empty, "0046", Sprache.Schwedisch,null,Waehrung.SWEDISHKRONA);
        public static readonly Land SG = new Land("SG", "Singapur","Singapore",false,"Asien","Singapour","SGP",string.Empty,string.Empty,"0065");
        public static readonly Land SH = new Land("SH", "St. Helena","St. Helena",false,string.Empty,"Sainte-Hélène","SHN","Saint Helena");
        public static readonly Land SI = new Land("SI", "Slowenien","Slovenia",true,"Europa","Slovenie","SVN",string.Empty,string.Empty,"00386", Sprache.Slowenisch,null,Waehrung.EURO);
        public static readonly Land SJ = new Land("SJ", "Svalbard und Jan Mayen","Svalbard and Jan Mayen Islands",false,"Europa","Svalbard et île Jan Mayen","SJM","Svalbard and Jan Mayen");
        public static readonly Land SK = new Land("SK", "Slowakei","Slovakia",true,"Europa","Slovaquie","SVK",string.Empty,string.Empty,"00421", Sprache.Slowakisch,null,Waehrung.EURO);
        public static readonly Land SL = new Land("SL", "Sierra Leone","Sierra Leone",false,"Afrika","Sierra Leone","SLE",string.Empty,string.Empty,"00232");
        public static readonly Land SM = new Land("SM", "San Marino","San Marino",false,"Europa","Saint-Marin","SMR",string.Empty,string.Empty,"00378", Sprache.Italienisch,null,Waehrung.EURO);
        public static readonly Land SN = new Land("SN", "Senegal","Senegal",false,"Afrika","Sénégal","SEN",string.Empty,string.Empty,"00221", Sprache.Franzoesisch);
        public static readonly Land SO = new Land("SO", "Somalia","Somalia",false,"Afrika","Somalie","SOM",string.Empty,string.Empty,"00252");
        public static readonly Land SR = new Land("SR", "Suriname","Suriname",false,"Suedamerika","Suriname", "SUR", Sprache.Niederlaendisch);
        /// <summary>
        /// Nine arguments ending in a Sprache select the englisch2-plus-language overload, which
        /// adds an empty englisch3 and then an empty vorwahl.
        /// </summary>
        public static readonly Land ST = new Land("ST", "Sao Tomé und Principe","Sao Tome and Principe",false,"Afrika","Sao Tomé-et-Principe","STP", "São Tomé and Príncipe", Sprache.Portugiesisch);
        public static readonly Land SV = new Land("SV", "El Salvador","El Salvador",false,"Nordamerika","Salvador","SLV", Sprache.Spanisch);
        public static readonly Land SY = new Land("SY", "Syrien","Syria",false,"Asien","Syrie","SYR","Syrian Arab Republic",string.Empty,"00963");
        public static readonly Land SZ = new Land("SZ", "Swasiland","Swaziland",false,"Afrika","Swaziland", "SWZ");
        public static readonly Land TC = new Land("TC", "Turks- und Caicosinseln","Turks and Caicos Islands",false,string.Empty,"Îles Turques-et-Caïques","TCA");
        public static readonly Land TD = new Land("TD", "Tschad","Chad",false,"Afrika","Tchad","TCD",string.Empty,string.Empty,"00235", Sprache.Franzoesisch);
        public static readonly Land TG = new Land("TG", "Togo","Togo",false,"Afrika","Togo","TGO", Sprache.Franzoesisch);
        public static readonly Land TH = new Land("TH", "Thailand","Thailand",false,"Asien","Thaïlande","THA");
        public static readonly Land TJ = new Land("TJ", "Tadschikistan","Tajikistan",false,"Asien","Tadjikistan","TJK");
        public static readonly Land TK = new Land("TK", "Tokelau","Tokelau",false,"Ozeanien","Tokelau", "TKL");
        public static readonly Land TL = new Land("TL", "Timor-Leste","Timor-Leste",false,"Asien","Timor oriental", "TLS", Sprache.Portugiesisch);
        public static readonly Land TM = new Land("TM", "Turkmenistan","Turkmenistan",false,"Asien","Turkménistan","TKM",string.Empty,string.Empty,"00993");
        public static readonly Land TN = new Land("TN", "Tunesien","Tunisia",false,"Afrika","Tunisie","TUN",string.Empty,string.Empty,"00216");
        public static readonly Land TO = new Land("TO", "Tonga","Tonga",false,"Ozeanien","Tonga", "TON");
        public static readonly Land TR = new Land("TR", "Türkei","Turkey",false,"Europa","Turquie", "TUR",string.Empty,string.Empty,"0090", Sprache.Tuerkisch,null,Waehrung.LIRA);
        public static readonly Land TT = new Land("TT", "Trinidad und Tobago","Trinidad and Tobago",false,string.Empty,"Trinité-et-Tobago", "TTO");
        public static readonly Land TV = new Land("TV", "Tuvalu","Tuvalu",false,"Ozeanien","Tuvalu", "TUV");
        public static readonly Land TW = new Land("TW", "Taiwan", "Republic of China",false,"Asien","Taïwan","TWN");
        public static readonly Land TZ = new Land("TZ", "Tansania", "Tanzania", false, "Afrika","Tanzanie","TZA","Tanzania, United Republic Of");
        public static readonly Land UA = new Land("UA", "Ukraine","Ukraine",false,"Europa","Ukraine","UKR",string.Empty,string.Empty,"00380", Sprache.Ukrainisch,null,Waehrung.HRYWNA);
        public static readonly Land UG = new Land("UG", "Uganda","Uganda",false,"Afrika","Ouganda", "UGA");
        public static readonly Land US = new Land("US", "Vereinigte Staaten","United States",false,"Nordamerika","États-Unis", "USA","United States Minor Outlying Islands",string.Empty,"001", Sprache.Englisch,null,Waehrung.USDOLLAR);
        public static readonly Land UY = new Land("UY", "Uruguay","Uruguay",false,"Suedamerika","Uruguay", "URY", Sprache.Spanisch);
        public static readonly Land UZ = new Land("UZ", "Usbekistan","Uzbekistan",false,string.Empty,"Ouzbékistan", "UZB");
        public static readonly Land VA = new Land("VA", "Vatikanstadt","Vatican City State",false,"Europa","Vatican/(Saint-Siège)","VAT",string.Empty,string.Empty,"00379", Sprache.Italienisch,null,Waehrung.EURO);
        public static readonly Land VC = new Land("VC", "St. Vincent und die Grenadinen","Saint Vincent and the Grenadines",false,string.Empty,"Saint-Vincent-et-les Grenadines","VCT");
        /// <summary>
        /// VE is the last Sprache.Spanisch country in the table, so it owns that key in the Sprache
        /// table.
        /// </summary>
        public static readonly Land VE = new Land("VE", "Venezuela","Venezuela",false,"Suedamerika","Venezuela","VEN",string.Empty,string.Empty,"0058", Sprache.Spanisch);
        public static readonly Land VG = new Land("VG", "Die Britischen Jungferninseln","British Virgin Islands",false,"Nordamerika","Îles Vierges britanniques","VGB","Virgin Islands (British)");
        public static readonly Land VI = new Land("VI", "Die Amerikanischen Jungferninseln","Virgin Islands of the United States",false,"Nordamerika","Îles Vierges américaines","VIR","Virgin Islands (U.S.)");
        public static readonly Land VN = new Land("VN", "Vietnam","Viet Nam",false,"Asien","Viêt", "VNM");
        public static readonly Land VU = new Land("VU", "Vanuatu","Vanuatu",false,"Ozeanien","Vanuatu", "VUT", Sprache.Franzoesisch);
        public static readonly Land WF = new Land("WF", "Wallis und Futuna","Wallis and Futuna",false,"Ozeanien","Wallis-et-Futuna", "WLF");
        public static readonly Land WS = new Land("WS", "Samoa","Western Samoa",false,"Ozeanien","Samoa", "WSM");
        public static readonly Land YE = new Land("YE", "Jemen","Yemen",false,"Asien","Yémen", "YEM",string.Empty,string.Empty,"00967");
        public static readonly Land YT = new Land("YT", "Mayotte", "Mayotte",false,string.Empty,"Mayotte", "MYT");
        /// <summary>
        /// The German name and Englisch2 lower-case to the same text. GetLand finds it in Deutsch
        /// first, and both entries point to ZA anyway.
        /// </summary>
        public static readonly Land ZA = new Land("ZA", "SüdAfrika","South Africa",false,"Afrika","Afrique du Sud", "ZAF","Südafrika",string.Empty,"0027");
        public static readonly Land ZM = new Land("ZM", "Sambia","Zambia",false,"Afrika","Zambie","ZMB");
        public static readonly Land ZW = new Land("ZW", "Simbabwe","Zimbabwe",false,"Afrika","Zimbabwe","ZWE");
        /// <summary>
        /// TF is the last instance built, so its defaulted Sprache.Englisch makes it the owner of
        /// that key in both language tables. Its four-letter iso3 is stored as given, and
        /// GetLandFromIso reaches it through the Iso3 fallback.
        /// </summary>
        public static readonly Land TF = new Land("TF", "Französisches Süd- und Antarktisgebiete ", "French Southern Territories", false, "Antarktis", "Antarctica", "TAAF", "Antarctica");
        /// <summary>
        /// GG, IM and JE share the dialling code of GB and are registered after it. The code goes
        /// back to GB here, so "0044" finds Great Britain.
        /// </summary>
        static Land() {
            // The static constructor body runs after every static field initializer above, so all
            // countries are already registered before this overwrite. The key is used without
            // ToLower, which gives the same text because the code holds only digits.
            lock (MappingLocker) {
                Mapping.Get(Art.Vorwahl)[GB.Vorwahl] = GB;
            }
        }
        /// <summary>
        /// Bundesland (Deutschland) auf ISO-3166-Alpha2 Code abbilden.
        /// </summary>
        /// <param name="bundesland">Bundesland</param>
        /// <returns>Code zur Benutzung in Internet Adressen</returns>
        public static string BundeslandToIso3166Alpha2(string bundesland) {
            // The whole method sits in a try block whose catch falls through to an empty return.
            // Any exception, from the string calls or from HasContent, therefore gives the same
            // result as unknown input.
            try {
                var result = String.Empty;
                // Null, empty and whitespace-only input returns the empty string before
                // normalising. The Trim check covers input made only of spaces or other
                // whitespace.
                if (bundesland == null || !bundesland.HasContent() || !bundesland.Trim().HasContent()) {
                    return result;
                }
                // Input is lower-cased, then hyphens, underscores and spaces are removed and
                // umlauts and ß are spelled out: "Baden-Württemberg" becomes "badenwuerttemberg"
                // and "Schleswig Holstein" becomes "schleswigholstein". Lower-casing first
                // matters, so that "Ü" becomes "ü" before the umlaut step. Tabs and other
                // whitespace are not removed and make a match fail.
                switch (bundesland.ToLower().Replace("-", "").Replace("_", "").Replace(" ", "").Replace("ü", "ue").Replace("ä", "ae").Replace("ö", "oe").Replace("ß", "ss")) {
                    // Each group lists the standard spelling plus accepted variants, and only an
                    // exact match after normalising counts. The result is a two-letter state code
                    // with no country prefix, e.g. "BW".
                    case "badenwuerttemberg":
                    case "badenwuertemberg":
                    case "badenwuerttenberg":
                    case "badenwuertenberg":
                        result = "BW";
                        break;
                    case "bayern":
                    case "bayren":
                    // Short forms such as "bay", "ber", "bre" and "hes" match only as whole
                    // strings, so "bayer" or "berl" fall through to the empty result.
                    case "bay":
                        result = "BY";
                        break;
                    case "berlin":
                    case "baerlin":
                    case "ber":
                        // "BE" here is the code returned for Berlin and is unrelated to the
                        // country table, where the Iso2 key "be" leads to BE, Belgium.
                        result = "BE";
                        break;
                    case "brandenburg":
                        result = "BB";
                        break;
                    case "bremen":
                    case "bre":
                        // Bremen maps to "HB", not to a code built from its first letters, so the
                        // result cannot be derived from the name.
                        result = "HB";
                        break;
                    case "hamburg":
                    case "hambug":
                        result = "HH";
                        break;
                    case "hessen":
                    case "hesen":
                    case "hesssen":
                    case "hessssen":
                    case "hessn":
                    case "hesn":
                    case "hesssn":
                    case "hessssn":
                    case "hes":
                        result = "HE";
                        break;
                    // Mecklenburg alone, Vorpommern alone, and the listed variant spellings of
                    // both halves together all map to MV.
                    case "mecklenburgvorpommern":
                    case "mecklenburgvorpommen":
                    case "mecklenburgvopommern":
                    case "mecklenburgvopommen":
                    case "mecklnburgvorpommern":
                    case "mecklnburgvorpommen":
                    case "mecklnburgvopommern":
                    case "mecklnburgvopommen":
                    case "vorpommern":
                    case "vorpommen":
                    case "mecklenburgvorpomern":
                    case "mecklenburgvorpomen":
                    case "mecklenburgvopomern":
                    case "mecklenburgvopomen":
                    case "mecklnburgvorpomern":
                    case "mecklnburgvorpomen":
                    case "mecklnburgvopomern":
                    case "mecklnburgvopomen":
                    case "vorpomern":
                    case "vorpomen":
                    case "mecklenburg":
                    case "mecklnburg":
                        result = "MV";
                        break;
                    case "niedersachsen":
                    case "nidersachsen":
                    case "niedersachsn":
                    case "nidersachsn":
                        result = "NI";
                        break;
                    // The hyphen step turns "Nordrhein-Westfalen" into "nordrheinwestfalen". The
                    // "ph" spellings and the abbreviation "nrw" lead to NW as well.
                    case "nordrheinwestfalen":
                    case "nordrheinwestfaln":
                    case "nordreinwestfalen":
                    case "nordreinwestfaln":
                    case "nordrheinwestphalen":
                    case "nordrheinwestphaln":
                    case "nordreinwestphalen":
                    case "nordreinwestphaln":
                    case "nrw":
                        result = "NW";
                        break;
                    // "Rheinland" alone and the abbreviation "rlp" map to RP, as does
                    // "Rheinland-Pfalz" after normalising.
                    case "rheinlandpfalz":
                    case "rheinlandfalz":
                    case "reinlandpfalz":
                    case "reinlandfalz":
                    case "rheinland":
                    case "reinland":
                    case "rlp":
                        result = "RP";
                        break;
                    case "saarland":
                    case "sarland":
                        result = "SL";
                        break;
                    // Sachsen and Sachsen-Anhalt are separate cases because the switch matches the
                    // whole string. "Sachsen-Anhalt" becomes "sachsenanhalt" and reaches ST, never
                    // SN.
                    case "sachsen":
                    case "sachsn":
                        result = "SN";
                        break;
                    case "sachsenanhalt":
                    case "sachsnanhalt":
                    case "sachsenanhald":
                    case "sachsnanhald":
                        result = "ST";
                        break;
                    case "schleswigholstein":
                    case "schlezwigholstein":
                    case "schleswigholsdein":
                    case "schlezwigholsdein":
                    case "schleswigholstain":
                    case "schlezwigholstain":
                    case "schleswigholsdain":
                    case "schlezwigholsdain":
                        result = "SH";
                        break;
                    // Thüringen becomes "thueringen" after the umlaut step. Spellings without the
                    // h or the r, or with the last e dropped, are accepted too.
                    case "thueringen":
                    case "tueringen":
                    case "thueingen":
                    case "tueingen":
                    case "thueringn":
                    case "tueringn":
                    case "thueingn":
                    case "tueingn":
                        result = "TH";
                        break;
                }
                // Text that matched no case leaves result at its initial empty value.
                return result;
            }
            catch (Exception) {
            }
            // Reached only when the try block throws.
            return String.Empty;
        }

        /// <summary>
        /// Bestimmt das Land zum entsprechenden ISO
        /// </summary>
        /// <param name="iso">2- oder 3 buchstabiger ISO-Code - sonst <c>null</c></param>
        /// <returns>Land, sonst <c>null</c></returns>
        public static Land GetLandFromIso(string iso) {
            // Unlike GetLand, only the two code tables are consulted here, so a country name such
            // as "Germany" does not find its country through this method.
            if (String.IsNullOrEmpty(iso)) {
                return null;
            }
            // Iso2 is tried before Iso3. In the static table Iso2 keys have two letters and Iso3
            // keys three or four, so "deu" misses the first lookup and returns DE from the second.
            lock (MappingLocker) {
                // A null from Get counts as a miss and sends the lookup on to the Iso3 table. The
                // input is lower-cased to match the stored keys.
                var result = Mapping.Get(Art.Iso2).Get(iso.ToLower());
                if (result != null) {
                    return result;
                }
                // The Iso3 result is returned as it comes, and no further table is asked.
                return Mapping.Get(Art.Iso3).Get(iso.ToLower());
            }
        }

        /// <summary>
        /// Bereitstellung als lesbares Objekt
        /// </summary>
        /// <returns>Informationstext</returns>
        public override string ToString() {
            // Builds Iso2/Iso3, then the names inside two opening parentheses, then the continent.
            // For DE this gives "DE/DEU((Deutschland/Germany)-)Europa".
            StringBuilder builder = new StringBuilder();
            builder.Append(Iso2);
            builder.Append('/');
            builder.Append(Iso3);
            builder.Append('(');
            builder.Append('(');
            builder.Append(Deutsch);
            builder.Append('/');
            builder.Append(Englisch);
            // Englisch3 is appended only inside the Englisch2 branch, so it shows only when
            // Englisch2 has content. For CN the name part reads "China/China/China, People´s
            // Republic of/Taiwan (Republic of China)".
            if (TextUtils.HasContent(Englisch2, false)) {
                builder.Append('/');
                builder.Append(Englisch2);
                if (TextUtils.HasContent(Englisch3, false)) {
                    builder.Append('/');
                    builder.Append(Englisch3);
                }
            }
            builder.Append(')');
            builder.Append('-');
            builder.Append(')');
            // An empty Kontinent leaves the text ending in ")-)", as for AG.
            builder.Append(Kontinent);
            return builder.ToString();
        }
    }
}
