/*
 * Holds the catalogue of per-item function attributes that can be set for a marketplace, each with
 * German help text, and turns it into MarketplaceAttribute definitions. Three case-insensitive
 * read-only dictionaries group the keys into general, repricer and legacy fallback entries. A
 * fourth dictionary maps some keys to fixed value lists. IsValid checks a bare key against all
 * three groups. GetAll builds full attribute names only from the general group, plus the repricer
 * group when the marketplace supports a repricer. All tables are built once at type initialization
 * and never change, so the two methods can be called in any order.
 */
namespace Draderel.Common.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public static class Funktionsattribute
    {
        /// <summary>
        /// funktionsattribute for unicorn are prefixed with "unicorn|MARKETPLACE|"
        /// </summary>
        private const string PROVIDER = "unicorn";

        /// <summary>
        /// Maps an attribute key to the only values it may take, and lookups ignore case, so
        /// "zustand" finds the same list as "Zustand". GetAll turns a free-input attribute into a
        /// dropdown when the list has more than one entry. An entry only takes effect for a key
        /// that also appears in PossibleFunktionsattribute or
        /// PossibleFunktionsattributeForRepricer. The strings become dropdown entries unchanged, in
        /// array order.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, IReadOnlyList<string>> PossibleValueList = new ReadOnlyDictionary<string, IReadOnlyList<string>>(new Dictionary<string, IReadOnlyList<string>>(StringComparer.InvariantCultureIgnoreCase)
        {
            {
                "DeliveryDayToAddition",
                    new[] { "0", "1", "2", "3", "4", "5", "6", "7" }
            },
            {
                "Buchpreisbindung",
                new[] {
                    "Ja",
                    "Nein"
                }
            },
            {
                "Zustand",
                new[] {
                    "Neu",
                    "Wie neu",
                    "Sehr gut",
                    "Gut",
                    "Akzeptabel",
                    "Antik",
                    "Defekt",
                    "Überholt",
                    "B-Ware",
                    "Verpackungsschaden",
                    "Demoware",
                    "Gemäß Beschreibung"
                }
            },
            {
                "Kundenkategorie",
                new[] {
                    "Alle",
                    "B2B",
                    "B2C",
                    "C2C",
                    "D2C"
                }
            },
            {
                "KeinUVP",
                new[] {
                    "Ja",
                    "Nein"
                }
            }
        });

        /// <summary>
        /// General attribute keys with their user-facing help text, which is copied verbatim into
        /// Description. Every entry becomes one attribute in GetAll for each marketplace, whether
        /// or not it supports a repricer. An initializer key that equals another one, ignoring
        /// case, makes Add throw during type initialization, so the class fails on first use.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, string> PossibleFunktionsattribute = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"Portal","""
Hier können Sie die Portalkategorie manuell für diesen Artikel eintragen. Es wird dann nicht die Kategorievererbung in unicorn benutzt.

Bitte beachten Sie, dass der Marktplatz hier in der Regel nicht den Namen der Portalkategorie akzeptiert, sondern die interne ID haben möchte. Das bedeutet, dass Sie die interne ID erst vom Marktplatz erfragen müssen, da diese Information meistens nicht öffentlich ist.
"""},
            {"Buchpreisbindung","""
Wenn der Artikel der Buchpreisbindung unterliegt und daher nicht von unicorn im Preis verändert werden darf, tragen Sie hier bitte "Ja" ein!
"""},
            {"DeliveryDayToAddition","""
Wenn der Marktplatz mit 2 getrennten Lieferzeiten arbeitet, nämlich einer "Von" und einer "Bis" Lieferzeit, dann wird unicorn als "Von" Lieferzeit immer die Lieferzeit aus dem Artikel in Wawi nehmen.

Für die "Bis" Lieferzeit addiert unicorn im Standard 3 Tage auf die "Von" Lieferzeit. Wenn Sie einen anderen Wert als 3 Tage benutzen lassen möchten, so geben Sie diesen hier im Funktionsattribut an.

Der Minimal erlaubte Wert ist 0, der maximal erlaubte Wert ist 7.
"""},
            {"Versandgruppe","""
Die Versand(kosten)gruppe des Artikels im Marktplatz
"""},
            {"Zustand","""
Hinterlegen Sie hier den Zustand des Artikels.

Neu muss nicht gesondert hinterlegt werden, sondern ist der Standard-Zustand.

ACHTUNG:
Nicht jeder Marktplatz unterstützt Zustände und die Marktplätze die Zustände unterstützten, unterstützten in der Regel nicht alle Zustände sondern nur ausgewählte.

Informieren Sie sich vorab bei dem Marktplatz, welcher Zustand von diesem unterstütz wird, BEVOR Sie in Wawi die Einstellung hinterlegen.

unicorn kennt intern folgende Zustände:

- Neu
- Wie neu
- Sehr gut
- Gut
- Akzeptabel
- Antik
- Defekt
- Überholt
- B-Ware
- Verpackungsschaden
- Demoware
- Gemäß Beschreibung
"""},
            {"Fakebestand","""
Wird hier ein Bestand angegeben, übernimmt unicorn aus Wawi nicht den verfügbaren Bestand, sondern den in diesem Funktionsattribut angegebenen (Fake)Bestand.
"""},
            {"Kundenkategorie","""
Steuern Sie hiermit, welcher Kundenkategorie der Artikel angeboten wird im Marktplatz.

Bitte beachten Sie, dass nicht jeder Marktplatz jede Kundenkategorie erlaubt (oder auszuschließen erlaubt).
Bitte informieren Sie sich daher, welche Kundenkategorien auszuwählen erlaubt sind.

Mögliche Werte:

- Alle
- B2B
- B2C
- C2C
- D2C

Der Standardwert ist: Alle
"""},
            {"KeinUVP","""
Wenn Sie keinen UVP für diesen Artikel an den Marktplatz senden möchten, tragen Sie hier bitte "Ja" ein
"""},
            {"DeliveryTimeAddition","""
Wenn Sie Ihre Lieferzeit für diesen Artikel für einen Marktplatz individuell erhöhen möchten, tragen Sie hier bitte die Anzahl in Tagen ein, um die die Lieferzeit aus Wawi erhöht werden soll.
"""},
            {"Portal2","""
Manche Marktplätze erlauben eine zweite Portalkategorie.

Bitte beachten Sie, dass der Marktplatz hier in der Regel nicht den Namen der Portalkategorie akzeptiert, sondern die interne ID haben möchte. Das bedeutet, dass Sie die interne ID erst vom Marktplatz erfragen müssen, da diese Information meistens nicht öffentlich ist.

Bitte informieren Sie sich ebenfalls vorab bei Ihrem Marktplatz, ob dieser mehrere Portalkategorien unterstützt.
"""},
            {"ShippingComment","""
Manche Marktplätze (z.B. Idealo) bieten die Möglichkeit einen optionalen Versandkommentar zu übergeben.

Nutzen Sie dieses Funktionsattribut hierfür.
"""},
            {"Inci","""
Manche Marktplätze (z.B.  Rakuten) benötigen die gesonderte Angabe von Inhaltsstoffen.

Nutzen Sie dieses Funktionsattribut hierfür.
"""},
            {"Lieferbedingungen","""
Manche Marktplätze (z.B.  Ricardo) erlauben die Angabe von gesonderten Lieferbedingungen.
Nutzen Sie dieses Funktionsattribut hierfür.
"""},
            {"Garantie","""
Manche Marktplätze (z.B.  Ricardo) erlauben die Angabe von gesonderten Garantieausweisungen.
Nutzen Sie dieses Funktionsattrbut hierfür.
"""},
            {"NoBasePrice","""
Hier können Sie angeben, ob der Grundpreis NICHT an den Marktplatz gesendet werden soll.
Aus rechtlichen Gründen empfehlen wir es nicht, diese Funktionalität zu nutzen, sprich die Grundpreisübermittlung zu unterdrücken.
""" },
            {"OTTOMarketSku","""
Wenn Sie bereits vorher auf OTTO (z.B. Market oder DOSS) dieses Angebot gelistet haben
und das bisherige Ranking übernehmen möchten, müssen Sie die alte OTTO SKU
in dieses Funktionsattribut eintragen.
"""},
            {"OTTOMarketProductReference","""
Wenn Sie bereits vorher auf OTTO (z.B. Market oder DOSS) dieses Angebot gelistet haben
und das bisherige Ranking übernehmen möchten, müssen Sie die alte OTTO ProductReference
in dieses Funktionsattribut eintragen.
"""}
        });

        /// <summary>
        /// Repricer attributes, which GetAll emits only when SupportsRepricer returns true but
        /// IsValid always accepts. Neither key has an entry in PossibleValueList, so both come out
        /// as free input. The texts describe 80 on a 200 € price as 160 € for the percent variant
        /// and 80 € for the absolute one.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, string> PossibleFunktionsattributeForRepricer = new ReadOnlyDictionary<string, string>(
            new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
            {
                {"RepricerMinimumPricePercent","""
Falls ein Repricer für diesen Marktplatz-Shop benutzt werden soll, geben Sie hier bitte den erlaubten Minimal-Preis in Prozent vom regulären Preis (= Maximal-Preis) ein.

Beispiel:
regulärer Preis: 200 € (= Maximal-Preis: 200€).
Geben Sie in diesem Attribut nun 80 ein, steht das für 80% vom regulären Preis, das heißt in diesme Beispiel 80% von 200€ = 160€.
Der erlaubte Minimal-Preis für den Repricer würde also 160€ betragen.
"""},
                {"RepricerMinimumPriceAbsolute","""
Falls ein Repricer für diesen Marktplatz-Shop benutzt werden soll, geben Sie hier bitte den erlaubten Minimal-Preis in Euro vom regulären Preis (= Maximal-Preis) ein.

Beispiel:
regulärer Preis: 200 € (= Maximal-Preis: 200€).
Geben Sie in diesem Attribut nun 80 ein, steht das für einen erlaubten Minimal-Preis von 80€.
"""}
            });

        /// <summary>
        /// Legacy and alternative keys that IsValid accepts but GetAll never turns into attributes,
        /// so they are recognized on input without being offered for any marketplace. Only the keys
        /// are consulted here, via ContainsKey; the values are internal notes rather than help
        /// text.
        /// </summary>
        private static readonly IReadOnlyDictionary<string, string> PossibleFunktionsattributeFallback = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"Versandkostengruppe","siehe Versandgruppe" },
            {"Artikelzustand","siehe Zustand"},
            {"Condition","siehe Zustand"},
            {"bildname","aus JTL Doku übernommen"},
            {"NoVakoChildListing","sollte niemand machen, daher importieren wir es nicht öffentlich in Wawi"},
            {"SKU","sollte niemand machen, daher importieren wir es nicht öffentlich in Wawi"},
            {"processingtime","sollte niemand machen, daher importieren wir es nicht öffentlich in Wawi"},
            {"zusatzportal","siehe Portal2" },
            {"color1","deprecated, war nur für dawanda"},
            {"color2","deprecated, war nur für dawanda"},
            {"versandprofil","deprecated, war nur für dawanda"},
            {"fett","nur für hood"},
            {"hervorheben","nur für hood"},
            {"galerie","nur für hood"},
            {"xxlbild","nur für hood"},
            {"homepagebenutzen","nur für hood"},
            {"homepagebildbenutzen","nur für hood"},
            {"wiretransfer","nur für hood"},
            {"cashondelivery","nur für hood"},
            {"cash","nur für hood"},
            {"escrow","nur für hood"},
            {"seedescription","nur für hood"},
            {"clickandbuy","nur für hood"},
            {"paypal","nur für hood"},
            {"moneybookers","nur für hood"},
            {"moneybookersescrow","nur für hood"},
            {"invoice","nur für hood"},
            {"billsafe","nur für hood"},
            {"sofortueberweisung","nur für hood"},
            {"sofortüberweisung","nur für hood"},
            {"untertitel","nur für hood"},
            {"supplytime","nur für hood"},
            {"Unverkaeuflich","Wenn Artikel nicht verkauft werden soll, dann bitte garnicht erst für webshop aktivieren!!!"},
            {"connect","nur für rakuten"},
            {"versandkostenfrei","nur für shopgate"}
        });

        /// <summary>
        /// Returns true when the bare key, without the provider and marketplace segments, is in any
        /// of the three groups, ignoring case. No key contains '|', so a full name built by GetAll,
        /// such as PROVIDER + "|Shop|Zustand", returns false.
        /// </summary>
        public static bool IsValid(string key)
        {
            // ContainsKey would throw on null as well; checking here makes the exception name this
            // method's parameter.
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            // The groups are checked in order (general, repricer, fallback), and the check stops
            // at the first match. Example: "condition" matches "Condition" only in the fallback
            // group, so the result is true.
            return PossibleFunktionsattribute.ContainsKey(key) || PossibleFunktionsattributeForRepricer.ContainsKey(key) || PossibleFunktionsattributeFallback.ContainsKey(key);
        }

        /// <summary>
        /// Builds a new list on every call, so a caller may modify it. General attributes come
        /// first, then repricer ones, each group in dictionary enumeration order, and every
        /// attribute is optional.
        /// </summary>
        public static List<MarketplaceAttribute> GetAll(Marketplaces marketplace)
        {
            List<MarketplaceAttribute> ret = new List<MarketplaceAttribute>();

            // Computed once and reused in every name. For a marketplace whose description is
            // "Shop", the Zustand attribute is named PROVIDER + "|Shop|Zustand".
            string marketplaceName = marketplace.GetDescription();
            foreach (KeyValuePair<string, string> funktionsattribut in PossibleFunktionsattribute)
            {
                // Each attribute starts as optional free input with no values; only the value-list
                // check below can change its type.
                MarketplaceAttribute marketplaceAttribute = new MarketplaceAttribute
                (
                    $"{PROVIDER}|{marketplaceName}|{funktionsattribut.Key}"
                )
                {
                    Description = funktionsattribut.Value,
                    IsRequired = false,
                    Type = MarketplaceAttributeType.FreieEingabe
                };

                // Example: "Buchpreisbindung" has two entries, so it becomes a dropdown offering
                // "Ja" and "Nein". "Portal" has no entry, so it stays free input.
                if (PossibleValueList.ContainsKey(funktionsattribut.Key))
                {
                    IReadOnlyList<string> possibleValues = PossibleValueList[funktionsattribut.Key];
                    // A null or one-element list is ignored, leaving the attribute as free input
                    // with Values unset.
                    if (possibleValues != null && possibleValues.Count > 1)
                    {
                        // The fresh dictionary holds only the default language. Each attribute
                        // gets its own list, so values added to one attribute never show up on
                        // another.
                        marketplaceAttribute.Values = new Dictionary<Sprache, List<MarketplaceAttributeValue>>
                        {
                            { MarketplaceAttribute.DEFAULT_LANGUAGE, new List<MarketplaceAttributeValue>() }
                        };
                        foreach (string possibleValue in possibleValues)
                        {
                            marketplaceAttribute.Values[MarketplaceAttribute.DEFAULT_LANGUAGE].Add(new MarketplaceAttributeValue(possibleValue));
                        }
                        // The type switches only after Values is filled, so every DropDown
                        // attribute built here carries at least two values.
                        marketplaceAttribute.Type = MarketplaceAttributeType.DropDown;
                    }
                }

                ret.Add(marketplaceAttribute);
            }

            // When SupportsRepricer returns false, the result holds only the general attributes.
            if (marketplace.SupportsRepricer())
            {
                foreach (KeyValuePair<string, string> funktionsattribut in PossibleFunktionsattributeForRepricer)
                {
                    MarketplaceAttribute marketplaceAttribute = new MarketplaceAttribute
                    (
                        $"{PROVIDER}|{marketplaceName}|{funktionsattribut.Key}"
                    )
                    {
                        Description = funktionsattribut.Value,
                        IsRequired = false,
                        Type = MarketplaceAttributeType.FreieEingabe
                    };

                    // Value lists are handled the same way as in the general loop. A repricer key
                    // added to PossibleValueList with two or more values would become a dropdown
                    // here too.
                    if (PossibleValueList.ContainsKey(funktionsattribut.Key))
                    {
                        IReadOnlyList<string> possibleValues = PossibleValueList[funktionsattribut.Key];
                        if (possibleValues != null && possibleValues.Count > 1)
                        {
                            marketplaceAttribute.Values = new Dictionary<Sprache, List<MarketplaceAttributeValue>>
                            {
                                { MarketplaceAttribute.DEFAULT_LANGUAGE, new List<MarketplaceAttributeValue>() }
                            };
                            foreach (string possibleValue in possibleValues)
                            {
                                marketplaceAttribute.Values[MarketplaceAttribute.DEFAULT_LANGUAGE].Add(new MarketplaceAttributeValue(possibleValue));
                            }
                            marketplaceAttribute.Type = MarketplaceAttributeType.DropDown;
                        }
                    }

                    ret.Add(marketplaceAttribute);
                }
            }

            // The count equals the general entries plus, with repricer support, the repricer
            // entries; fallback keys never appear.
            return ret;
        }
    }
}
