/*
 * Defines a catalog of item, category, order, shipping, account, communication, format, logistics
 * and payment errors. Each error is a static readonly instance that carries a numeric code, a
 * name-like message, an ErrorValue type and, optionally, a German user-facing description and a
 * Link. Nested subclasses group the instances, and their constructors only forward arguments, with
 * ErrorValue.MarketplaceError filled in wherever no type is passed. Every ItemError constructor
 * called with lookup true stores the new instance in shared static dictionaries keyed by code and,
 * except the code-only form, by message. Building the static fields is therefore what fills the
 * registry that GetFromId and GetFromMessage search. Since a nested class builds its fields only
 * when first touched, both lookups read one field of each such class first, and TryGetUnknownError
 * maps two raw text fragments onto catalog entries.
 */
using System;
using System.Collections.Generic;
using Draderel.Utils;

namespace Draderel.Interface.Exceptions
{
    /// <summary>
    /// Plain class with no base type, so instances are handed around as values and compared with
    /// Equals rather than thrown. Nested category classes derive from it, so a type test such as
    /// "is ItemError.Sonstiges" also matches Authentifizierung, Kommunikation and Format instances,
    /// and "is ItemError.Artikel" matches all seven item groups.
    /// </summary>
    public class ItemError
    {
        /// <summary>
        /// Base of the item groups, whose instances below use codes from 11001 up to 17999. It
        /// declares no instances of its own. The four constructors that take no ErrorValue insert
        /// ErrorValue.MarketplaceError before calling ItemError, which gives the same Type that the
        /// type-less ItemError overloads would set.
        /// </summary>
        public class Artikel : ItemError
        {
            /// <summary>
            /// Forwards to ItemError(code, message, type, lookup) with MarketplaceError, so with
            /// lookup true the instance lands in both the code and the message dictionary.
            /// </summary>
            public Artikel(int code, string message, bool lookup)
                : base(code, message, ErrorValue.MarketplaceError, lookup) { }
            /// <summary>
            /// Description-only form: reaches ItemError(code, message, type, description, lookup),
            /// so Link stays null and Type is MarketplaceError.
            /// </summary>
            public Artikel(int code, string message, string description, bool lookup)
                : base(code, message, ErrorValue.MarketplaceError, description, lookup) { }
            /// <summary>
            /// Link-only form: reaches ItemError(code, message, type, link, lookup); Description
            /// stays null.
            /// </summary>
            public Artikel(int code, string message, Link link, bool lookup)
                : base(code, message, ErrorValue.MarketplaceError, link, lookup) { }
            /// <summary>
            /// The explicit-type overloads are the only way for an item error to carry a Type other
            /// than MarketplaceError, yet every item instance shown passes MarketplaceError or gets
            /// it by default.
            /// </summary>
            public Artikel(int code, string message, ErrorValue type, bool lookup)
                : base(code, message, type, lookup) { }
            /// <summary>
            /// Description plus link without a type: MarketplaceError is inserted and the
            /// six-argument ItemError constructor stores all four values.
            /// </summary>
            public Artikel(int code, string message, string description, Link link, bool lookup)
                : base(code, message, ErrorValue.MarketplaceError, description, link, lookup) { }
            /// <summary>
            /// Explicit type with description; this is the chain taken by entries such as
            /// ArticleNotFound and ArtNoIsNotUnique.
            /// </summary>
            public Artikel(int code, string message, ErrorValue type, string description, bool lookup)
                : base(code, message, type, description, lookup) { }
            /// <summary>
            /// Explicit type with link and no description.
            /// </summary>
            public Artikel(int code, string message, ErrorValue type, Link link, bool lookup)
                : base(code, message, type, link, lookup) { }
            /// <summary>
            /// Full form: code, message, type, description and link are all stored, and
            /// registration follows lookup.
            /// </summary>
            public Artikel(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                : base(code, message, type, description, link, lookup) { }

            /// <summary>
            /// General item errors, numbered 11001 to 11022, 11026 to 11031, 11041 to 11061 and the
            /// catch-all 11999. Numbers in the gaps, such as 11023 or 11035, have no instance, so
            /// nothing in the code dictionary answers them.
            /// </summary>
            public class Allgemeines : Artikel
            {
                /// <summary>
                /// Passes the type explicitly and a description, so it reaches the (code, message,
                /// type, description, lookup) chain; the text says the listing was probably removed
                /// outside the program and asks the user to add it again from the configuration
                /// interface.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleNotFound = new Artikel.Allgemeines(11001, "ArticleNotFound", ErrorValue.MarketplaceError,
                    "Der Artikel wurde nicht auf dem Marktplatz gefunden. unicorn 2 geht davon aus, dass der Artikel immernoch auf dem Marktplatz gelistet ist, aber er wurde vermutlich von extern gelöscht. Bitte öffnen Sie den jeweiligen Artikel in der unicorn 2 Konfigurationsoberfläche und klicken Sie auf den Button \"Neu hinzufügen\"", true);

                /// <summary>
                /// Besides being a catalog entry, this field is what GetFromId and GetFromMessage
                /// read to force every Allgemeines field, and so this whole list, into the
                /// registry.
                /// </summary>
                public static readonly Artikel.Allgemeines ArtNoIsNotUnique = new Artikel.Allgemeines(11002, "ArtNoIsNotUnique", ErrorValue.MarketplaceError,
                    "Die Artikelnummer ist nicht eindeutig. Bitte achten Sie darauf, keine Artikelnummer doppelt zu vergeben, auch nicht zwischen Artikel und Varianten.", true);

                /// <summary>
                /// No type is passed, so the call binds to (code, message, description, link,
                /// lookup) and Artikel inserts MarketplaceError; the Link sends the user to an
                /// external check-digit tester.
                /// </summary>
                public static readonly Artikel.Allgemeines IsbnNotValid = new Artikel.Allgemeines(11003, "IsbnNotValid",
                    "Die ISBN ist nicht gültig.",
                    new Link("http://www.pruefziffer.de/isbntest.php4"), true);

                /// <summary>
                /// Same overload as IsbnNotValid: description and link are both set, and Type ends
                /// as MarketplaceError.
                /// </summary>
                public static readonly Artikel.Allgemeines EanNotValid = new Artikel.Allgemeines(11004, "EanNotValid",
                    "Die EAN ist nicht gültig.",
                    new Link("http://www.pruefziffer.de/eantest.php4"), true);

                /// <summary>
                /// Its description is word for word the one on ShippingGroupInvalid (11054); only
                /// code and message tell the two apart, and those are what Equals and both
                /// dictionaries use.
                /// </summary>
                public static readonly Artikel.Allgemeines ShippingGroupNotFound = new Artikel.Allgemeines(11005, "ShippingGroupNotFound", ErrorValue.MarketplaceError,
                    "Dem Artikel wurde keine gültige Versandgruppe zugeordnet. Prüfen Sie als erstes, ob Versandgruppen global in unicorn 2 für diesen Shop vergeben wurde. Ebenso prüfen Sie bitte die Versandeinstellungen im Marktplatz.", true);

                /// <summary>
                /// Description only, Type defaulted; the text asks that every shop category the
                /// item sits in has a portal-category mapping.
                /// </summary>
                public static readonly Artikel.Allgemeines PortalCategoryNotFound = new Artikel.Allgemeines(11006, "PortalCategoryNotFound",
                    "Dem Artikel wurde keine Portalkategorie zugewiesen. Bitte prüfen Sie, ob für ausnahmslos alle Kategorien, zu denen dieser Artikel zugeordnet wurde, eine Portalkategoriezuordnung in der unicorn 2 Konfigurationsoberfläche gesetzt wurde.", true);

                /// <summary>
                /// Naming MarketplaceError here gives the same Type as omitting it, because the
                /// type-less overloads pick MarketplaceError too.
                /// </summary>
                public static readonly Artikel.Allgemeines ShopCategoryNotFound = new Artikel.Allgemeines(11007, "ShopCategoryNotFound", ErrorValue.MarketplaceError,
                    "Der Artikel hat keine gültige, bzw. aktive Shopkategorie. Bitte stellen Sie sicher, dass mindestens eine Kategorie, zu denen dieser Artikel zugeordnet wurde, für den Marktplatz aktiviert / zugeordnet wurde (in der unicorn 2 Konfigurationsoberfläche).", true);

                /// <summary>
                /// The message keeps its spelling as written; GetFromMessage matches keys exactly,
                /// so callers must pass this same string to find the entry.
                /// </summary>
                public static readonly Artikel.Allgemeines AvailbilityMustBeGreater0 = new Artikel.Allgemeines(11008, "AvailbilityMustBeGreater0",
                    "Der Artikel hat keinen Lagerbestand und es wurde kein Fake-Lagerbestand eingerichtet.", true);

                /// <summary>
                /// Short description, no link; Type defaults to MarketplaceError through Artikel.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleNotSellable = new Artikel.Allgemeines(11009, "ArticleNotSellable",
                    "Der Artikel ist als unverkäuflich gekennzeichnet.", true);

                /// <summary>
                /// The description embeds an HTML &lt;br&gt; tag, as many entries do, and the Link
                /// is a fresh instance even though several entries build a Link with the same
                /// target.
                /// </summary>
                public static readonly Artikel.Allgemeines ParameterNotValidForProductsWithVariants = new Artikel.Allgemeines(11010, "ParameterNotValidForProductsWithVariants",
                    "Eine der übergebenen Werte war für einen Artikel mit Varianten laut API nicht erlaubt.<br>Bitte eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Message spelled as written ("Paramter"); a lookup by the corrected spelling
                /// finds nothing, since keys are compared exactly.
                /// </summary>
                public static readonly Artikel.Allgemeines ParamterNotValid = new Artikel.Allgemeines(11011, "ParamterNotValid",
                    "Eine der übergebenen Werte war für diesen Artikel laut API nicht erlaubt.<br>Bitte eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// The text explains that portal categories get retired over time and asks to
                /// recheck the categories and parent categories of the item.
                /// </summary>
                public static readonly Artikel.Allgemeines PortalCategoryInvalid = new Artikel.Allgemeines(11012, "PortalCategoryInvalid",
                    "Die für diesen Artikel ausgesuchte Portalkategorie ist nicht mehr gültig. Dies kann von Zeit zu Zeit vorkommen, da die Marktplätze Ihre Portalkategorien regelmäßg aktualisieren und manche wegfallen / ersetzt werden.<br>Bitte überprüfen Sie die auch die Portalkategorien der Kategorien (und Oberkategorien) des betroffenen Artikels auf Aktualität.", true);

                /// <summary>
                /// Portal categories with children are rejected; the text asks for leaf categories
                /// on the item and on every category above it.
                /// </summary>
                public static readonly Artikel.Allgemeines PortalCategoryMustBeEndpoint = new Artikel.Allgemeines(11013, "PortalCategoryMustBeEndpoint",
                    "Die ausgesuchte Portalkategorie war kein Endpunkt, d.h. eine Portakategorie die selbst noch Unterkategorien hatte wurde in der unicorn 2 Konfigurationsoberfläche ausgesucht. Der Marktplatz erlaubt jedoch via API nur Endpunkte als Portalkategorien.<br>Bitte überprüfen Sie die Portalkategorie des Artikels und seiner zugeordneten Kategorien (und Oberkategorien) und wählen Sie jeweils Endpunkt-Portalkategorien aus.", true);

                /// <summary>
                /// Overlaps in meaning with AvailbilityMustBeGreater0 (11008) but has its own code,
                /// message and help link, so each resolves separately in the registry.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoStock = new Artikel.Allgemeines(11014, "ArticleHasNoStock",
                    "Der Artikel hat keinen Lagerbestand und es wurde kein Fallback-Lagerbestand in der unicorn 2 Konfigurationsoberfläche ausgewählt.<br>Der Marktplatz unterstützt jedoch nur Artikel mit Lagerbestand.<br>Sie können für solche Artikel in der unicorn 2 Konfigurationsoberfläche einen Fallback-Lagerbestand auswählen.",
                    new Link("http://help.example/fallbackagerbestand"), true);

                /// <summary>
                /// Used when an update names an identifier the marketplace does not know; the text
                /// says the item must be deleted on both sides and created again, with a ticket
                /// link.
                /// </summary>
                public static readonly Artikel.Allgemeines ShopIdNotFound = new Artikel.Allgemeines(11015, "ShopIdNotFound",
                    "Der Artikel wurde versucht mit einer ID zu updaten, die dem Marktplatz nicht bekannt ist. Dies passiert in der Regel, wenn der Artikel von extern auf dem Marktplatz entferntn oder verändert wurde (durch beispielsweise manuelle Änderungen des Händlers auf dem Marktplatz oder durch Drittprogramme (ggf. auch durch den Marktplatz selbst)).<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// No link; the text states the marketplace refuses later changes of the portal
                /// category.
                /// </summary>
                public static readonly Artikel.Allgemeines PortalCategoryCantChanged = new Artikel.Allgemeines(11016, "PortalCategoryCantChanged",
                    "Der Marktplatz erlaubt keine nachträglichen Änderungen der Portalkategorie.", true);

                /// <summary>
                /// Same description as ArticleHasNoEan (11022); that one also carries a link, this
                /// one does not.
                /// </summary>
                public static readonly Artikel.Allgemeines EanIsMissing = new Artikel.Allgemeines(11017, "EanIsMissing",
                    "Der Artikel hat keine (gültige) EAN, der Marktplatz kann jedoch nur Artikel mit gültiger EAN per API verarbeiten.", true);

                /// <summary>
                /// Shipping settings must exist both in the configuration interface and on the
                /// marketplace, as the text insists; Type defaults.
                /// </summary>
                public static readonly Artikel.Allgemeines ShippingGroupIsMissing = new Artikel.Allgemeines(11018, "ShippingGroupIsMissing",
                    "Dem Artikel wurde keine Versandklassen / Versandkosten zugeordnet. Bitte überprüfen Sie, ob in der unicorn 2 Konfigurationsoberfläche die Versandeinstellungen zu diesem Marktplatz getroffen wurden (ebenso im Marktplatz selbst! - es ist zwingend nötig an beiden Orten die Einstellungen bzgl. dem Versand zu treffen) und tragen Sie diese ggf. nach.", true);

                /// <summary>
                /// The text asks for an article attribute titled FSK or USK holding the age rating;
                /// nothing in this class reads attributes, it only supplies the text.
                /// </summary>
                public static readonly Artikel.Allgemeines UskIsMissing = new Artikel.Allgemeines(11019, "UskIsMissing",
                    "Es konnte keine Angabe zur FSK, bzw. USK für diesen Artikel gefunden werden, der Marktplatz verlangt jedoch entsprechende Angaben. Bitte tragen Sie ein Attribut für diesen Artikel mit dem Titel FSK oder USK (jenachdem) und dem entsprechenden Wert in der Wawi ein.", true);

                /// <summary>
                /// Raised when no active shop category remains, whether disabled, excluded by the
                /// root category or failed to be created, per the text.
                /// </summary>
                public static readonly Artikel.Allgemeines AtLeastOneShopCategoryIsNeeded = new Artikel.Allgemeines(11020, "AtLeastOneShopCategoryIsNeeded",
                    "Dieser Artikel hat keine aktiven Shopkategorien, da diese entweder alle in der unicorn 2 Konfigurationsoberfläche deaktiviert wurden oder per Wurzelkategorie ausgeschlossen wurden.<br>Alternativ kann es auch sein, dass alle eigentlich aktiven Shopkategorien des Artikels auf Grund von Fehlern nicht angelegt werden konnten.", true);

                /// <summary>
                /// Uniqueness here spans articles and their variants, as the description explains;
                /// compare ArtNoIsNotUnique (11002) for article numbers.
                /// </summary>
                public static readonly Artikel.Allgemeines EanNotUnique = new Artikel.Allgemeines(11021, "EanNotUnique",
                    "Es existiert mehr als ein Artikel (bzw. Variante!) mit der gleichen EAN. Der Marktplatz erlaubt jedoch nur eindeutige (auch zwischen Artikeln und Varianten, bzw. Variationskombinationen) EANs", true);

                /// <summary>
                /// Same description as EanIsMissing (11017) but with a link to a check-digit
                /// calculator.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoEan = new Artikel.Allgemeines(11022, "ArticleHasNoEan",
                    "Der Artikel hat keine (gültige) EAN, der Marktplatz kann jedoch nur Artikel mit gültiger EAN per API verarbeiten.",
                    new Link("https://www.gs1-germany.de/gs1-consult/services-tools/pruefziffernrechner/"), true);

                /// <summary>
                /// lookup is false, so neither dictionary receives it: GetFromId(11026) and
                /// GetFromMessage("ArticleWasSuppressed") do not return this instance, and callers
                /// must use the field directly. It has no description.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleWasSuppressed = new Artikel.Allgemeines(11026, "ArticleWasSuppressed", ErrorValue.MarketplaceError, false);

                /// <summary>
                /// Description plus link; the text asks to fix or fill in the delivery-time mapping
                /// in the configuration interface.
                /// </summary>
                public static readonly Artikel.Allgemeines LieferzeitInvalid = new Artikel.Allgemeines(11027, "LieferzeitInvalid",
                    "Die Lieferzeit für diesen Artikel hat einen ungültigen Wert. Bitte überprüfen Sie die Lieferzeiteinstellungen in der unicorn 2 Konfigurationsoberfläche und korrigieren Sie diese wenn nötig. (bzw. weisen Sie fehlende Lieferzeitzuordnungen zu).",
                    new Link("http://help.example/lieferzeit"), true);

                /// <summary>
                /// The text says items with open orders, or orders within the last month, cannot be
                /// changed or deleted on this marketplace.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleIsLocked = new Artikel.Allgemeines(11028, "ArticleIsLocked",
                    "Der Artikel kann derzeit nicht geupdatet / gelöscht werden, da er noch unverarbeitete Bestellungen im Marktplatz hat, bzw. Bestellungen innerhalb des letzten Monats hatte. Der Marktplatz erlaubt derzeit eine Überarbeitung für diesen Artikel nicht.", true);

                /// <summary>
                /// The text refers the user to the marketplace for details on the faulty product
                /// data.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleProductDataInvalid = new Artikel.Allgemeines(11029, "ArticleProductDataInvalid",
                    "Es wurde ein Fehler in den Produktdaten des Artikels gefunden. Bitte wenden Sie sich mit dem betreffenden Artikel an den Marktplatz um weitere Informationen über den Fehler innerhalb der Produktdaten zu erhalten und etwaige Lösugnen zu erfahren.", true);

                /// <summary>
                /// Explicit type with description and link, so it goes through the full
                /// six-argument chain.
                /// </summary>
                public static readonly Artikel.Allgemeines ShopIdIsMissing = new Artikel.Allgemeines(11030, "ShopIdIsMissing", ErrorValue.MarketplaceError,
                    "Es wurde keine ID für den Artikel im Marktplatz übergeben.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Covers both a cap on concurrent items and a monthly creation cap, per the text.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleLimitReached = new Artikel.Allgemeines(11031, "ArticleLimitReached",
                    "Die maximale Anzahl an (gleichzeitigen) Artikeln, bzw. Artikelanlegungen (diesen Monat) wurde erreicht. Der Marktplatz erlaubt derzeit keine Neuanlegungen für Ihren Shop. Bitte wenden Sie sich zur Klärung / ggf. Freischaltung an den Marktplatz.", true);

                /// <summary>
                /// Description only; Type defaults to MarketplaceError.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoName = new Artikel.Allgemeines(11041, "ArticleHasNoName",
                    "Der Artikel hat keinen Namen / Titel, es wird jedoch zwingend eine Name für die Anlegung via API benötigt.", true);

                /// <summary>
                /// The text names a minimum of 100 characters; the entry only carries code and text
                /// and checks no length itself.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoDescription = new Artikel.Allgemeines(11042, "ArticleHasNoDescription",
                    "Der Artikel hat keine Beschreibung (bzw. diese ist nicht lang genug), es wird jedoch zwingend eine Beschreibung mit entsprechender Länge (mind. 100 Zeichen) für die Anlegung via API benötigt.", true);

                /// <summary>
                /// The text expects a price normally above 0.00 EUR; compare
                /// Preise.PriceMustBeGreater0 (13003), a separate entry.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoPrice = new Artikel.Allgemeines(11043, "ArticleHasNoPrice",
                    "Der Artikel hat keinen (gültigen) Preis, es wird jedoch zwingend ein gültiger (i.d.R. > 0,00 EUR) Preis für die Anlegung via API benötigt.", true);

                /// <summary>
                /// The text asks for a portal category on every parent category, including disabled
                /// ones and those outside the root category.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoPortalKat = new Artikel.Allgemeines(11044, "ArticleHasNoPortalKat",
                    "Der Artikel hat keine (aktive) Portalkategorie zugeordnet. Bitte ordnen Sie ausnahmslos allen (!!!) Oberkategorien eine Portalkategorie zu, auch solchen die deaktiviert wurden oder aber außerhalb der Wurzelkategorie liegen.",
                    new Link("http://help.example/portalkatmappen"), true);

                /// <summary>
                /// Category-tree depth or width limits come from the marketplace; the text sends
                /// the user there to ask.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasToManyKats = new Artikel.Allgemeines(11045, "ArticleHasToManyKats",
                    "Der Artikel liegt in einer Kategorie, die zu viele Unterkategorien hat (oder es gibt zu viele Oberkategorie). Bitte erfragen Sie beim Marktplatz, wie hoch das Limit an Ober-, bzw. Unterkategorien jeweils ist und passen Sie ggf. Ihren Kategoriebaum in der Wawi dementsprechend an.", true);

                /// <summary>
                /// No link; the marketplace excludes this item globally or by its rules.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleIsBlacklisted = new Artikel.Allgemeines(11046, "ArticleIsBlacklisted",
                    "Der Marktplatz erlaubt die Listung dieses Artikels nicht, da er global vom Marktplatz ausgeschlossen wurde oder gegen die Regeln verstößt.", true);

                /// <summary>
                /// Relates to a shop setting that allows only items without stock management; the
                /// link leads to help for this code.
                /// </summary>
                public static readonly Artikel.Allgemeines StockPolicyNotAllowed = new Artikel.Allgemeines(11047, "StockPolicyNotAllowed",
                    "In den Einstellungen von unicorn 2 wurde zu diesem Shop festgelegt, dass nur Artikel ohne Bestandsverwaltung angelegt werden dürfen. Dieser Artikel hat jedoch eine Bestandsverwaltung. Sie können die Einstellung in der unicorn 2 Konfigurationsoberfläche ändern.",
                    new Link("http://help.example/error11047"), true);

                /// <summary>
                /// Also returned by TryGetUnknownError when a raw message contains "Konfigartikel
                /// not supported", so changing this code changes that mapping too.
                /// </summary>
                public static readonly Artikel.Allgemeines KonfigArticleNotSupported = new Artikel.Allgemeines(11048, "KonfigArticleNotSupported",
                    "Der Marktplatz unterstützt keine Konfiguratorartikel.", true);

                /// <summary>
                /// Description only; asks for a manufacturer on the article.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoManufacturer = new Artikel.Allgemeines(11049, "ArticleHasNoManufacturer",
                    "Der Artikel hat keinen Hersteller, der Marktplatz kann jedoch nur Artikel mit Hersteller via API anlegen. Bitte fügen Sie in der Wawi einen Hersteller zum Artikel hinzu.", true);

                /// <summary>
                /// Unlike ShopIdNotFound (11015), this is for an identifier that breaks the
                /// marketplace's format rules; the remedy text and ticket link are the same.
                /// </summary>
                public static readonly Artikel.Allgemeines ShopIdIsInvalid = new Artikel.Allgemeines(11050, "ShopIdIsInvalid",
                    "Der Artikel wurde versucht mit einer ID zu updaten, die nicht den Marktplatz-Konventionen entspricht und daher nicht valide sein kann.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Compare ArticleHasNoWeight (11056): this one is "weight missing", that one "no
                /// valid weight above 0.00 kg".
                /// </summary>
                public static readonly Artikel.Allgemeines WeightIsMissing = new Artikel.Allgemeines(11051, "WeightIsMissing",
                    "Der Artikel hat kein angegebenes Gewicht, der Marktplatz benötigt jedoch für diesen Artikel ein Gewicht.<br>Bitte vergeben Sie ein Gewicht für diesen Artikel (und evtl. sein Varianten / Variationskombinationen) in der Wawi.", true);

                /// <summary>
                /// ISBN counterpart of EanIsMissing; description only.
                /// </summary>
                public static readonly Artikel.Allgemeines IsbnIsMissing = new Artikel.Allgemeines(11052, "IsbnIsMissing",
                    "Der Artikel hat keine (gültige) ISBN, der Marktplatz kann jedoch nur Artikel mit gültiger ISBN per API verarbeiten.", true);

                /// <summary>
                /// The allowed length is not stored here; the text tells the user to ask the
                /// marketplace.
                /// </summary>
                public static readonly Artikel.Allgemeines ArtNoTooLong = new Artikel.Allgemeines(11053, "ArtNoTooLong",
                    "Die Artikelnummer ist zu lang. Bitte verkürzen Sie die Artikelnummer des Artikels in der Wawi (wie lang diese maximal sein darf erfahren Sie vom Händlerservice des Marktplatzes).", true);

                /// <summary>
                /// Explicit MarketplaceError; same text as ShippingGroupNotFound (11005).
                /// </summary>
                public static readonly Artikel.Allgemeines ShippingGroupInvalid = new Artikel.Allgemeines(11054, "ShippingGroupInvalid", ErrorValue.MarketplaceError,
                    "Dem Artikel wurde keine gültige Versandgruppe zugeordnet. Prüfen Sie als erstes, ob Versandgruppen global in unicorn 2 für diesen Shop vergeben wurde. Ebenso prüfen Sie bitte die Versandeinstellungen im Marktplatz.", true);

                /// <summary>
                /// Description only; a TARIC number is required to create the item.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoTaric = new Artikel.Allgemeines(11055, "ArticleHasNoTaric",
                    "Der Artikel hat keine eingetragene TARIC Nummer, es wird jedoch zwingend eine gültige TARIC Nummer für die Anlegung via API benötigt.", true);

                /// <summary>
                /// See WeightIsMissing (11051) for the sibling entry.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoWeight = new Artikel.Allgemeines(11056, "ArticleHasNoWeight",
                    "Der Artikel hat kein (gültiges) Gewicht, es wird jedoch zwingend ein gültiges (i.d.R. > 0,00 KG) Gewicht für die Anlegung via API benötigt.", true);

                /// <summary>
                /// The text maps this to the country-of-origin field of the article data.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoManufacturerCountry = new Artikel.Allgemeines(11057, "ArticleHasNoManufacturerCountry",
                    "Der Artikel hat kein eingetragenes Herstellungsland (in der Wawi: Herkunftsland), es wird jedoch zwingend ein Herstellungsland für die Anlegung via API benötigt.", true);

                /// <summary>
                /// Restricted portal category; the user must contact the marketplace.
                /// </summary>
                public static readonly Artikel.Allgemeines PortalCategoryNotAllowed = new Artikel.Allgemeines(11058, "PortalCategoryNotAllowed",
                    "Die ausgesuchte Portalkategorie hat Beschränkungen und ist für Sie nicht freigegeben.<br>Bitte wenden Sie sich an den Marktplatz für nähere Informationen.", true);

                /// <summary>
                /// Short-description counterpart of ArticleHasNoDescription (11042), also naming
                /// 100 characters.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNoShortDescription = new Artikel.Allgemeines(11059, "ArticleHasNoShortDescription",
                    "Der Artikel hat keine Kurzbeschreibung (bzw. diese ist nicht lang genug), es wird jedoch zwingend eine Kurzbeschreibung mit entsprechender Länge (mind. 100 Zeichen) für die Anlegung via API benötigt.", true);

                /// <summary>
                /// Code, message and lookup false only: Type is defaulted by Artikel, Description
                /// and Link are null, and it is never registered.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleNotActiveForThisShop = new Artikel.Allgemeines(11060, "ArticleNotActiveForThisShop", false);

                /// <summary>
                /// Description only; asks to disable items with ingredients the marketplace
                /// forbids.
                /// </summary>
                public static readonly Artikel.Allgemeines ArticleHasNotAllowedIngredient = new Artikel.Allgemeines(11061, "ArticleHasNotAllowedIngredient",
                    "Der Artikel hat Inhaltsstoffe, die der Marktplatz nicht erlaubt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um die Liste der nicht erlaubten Inhaltsstoffe zu erhalten.<br>Bitte deaktivieren Sie alle Artikel für den Marktplatz, die die nicht erlaubten Inhaltsstoffe beinhalten.", true);

                /// <summary>
                /// Catch-all at 11999, registered with explicit MarketplaceError and no
                /// description, so Description returns null for it.
                /// </summary>
                public static readonly Artikel.Allgemeines UnknownArticleAllgemeines = new Artikel.Allgemeines(11999, "UnknownArticleAllgemeines", ErrorValue.MarketplaceError, true);

                /// <summary>
                /// Seven pass-through constructors; each calls the Artikel overload with the same
                /// arguments, so the Type default and registration happen there and in ItemError.
                /// There is no (type, link) overload in this class.
                /// </summary>
                public Allgemeines(int code, string message, bool lookup)
                    : base(code, message, lookup) { }
                public Allgemeines(int code, string message, string description, bool lookup)
                    : base(code, message, description, lookup) { }
                public Allgemeines(int code, string message, ErrorValue type, bool lookup)
                    : base(code, message, type, lookup) { }
                public Allgemeines(int code, string message, Link link, bool lookup)
                    : base(code, message, link, lookup) { }
                public Allgemeines(int code, string message, string description, Link link, bool lookup)
                    : base(code, message, description, link, lookup) { }
                public Allgemeines(int code, string message, ErrorValue type, string description, bool lookup)
                    : base(code, message, type, description, lookup) { }
                public Allgemeines(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                    : base(code, message, type, description, link, lookup) { }
            }
            /// <summary>
            /// Description errors, 12001 to 12009 and the catch-all 12999; all use Artikel's
            /// defaults or explicit MarketplaceError.
            /// </summary>
            public class Beschreibungen : Artikel
            {
                /// <summary>
                /// Description only; the text asks to add a description to the article.
                /// </summary>
                public static readonly Artikel.Beschreibungen DescriptionNotFound = new Artikel.Beschreibungen(12001, "DescriptionNotFound",
                    "Der Artikel hat keine Beschreibung, es wird jedoch zwingend eine Beschreibung für die Anlegung via API benötigt. Bitte legen Sie eine Beschreibung für den Artikel in der Wawi an.", true);
                
                /// <summary>
                /// The minimum length is not stored here; the text points to the marketplace.
                /// </summary>
                public static readonly Artikel.Beschreibungen DescriptionTooSmall = new Artikel.Beschreibungen(12002, "DescriptionTooSmall",
                    "Die Beschreibung ist zu kurz. Bitte verlängern Sie die Beschreibung des Artikels in der Wawi (wie lang diese mindestens sein muss erfahren Sie vom Händlerservice des Marktplatzes).", true);

                /// <summary>
                /// Maximum length likewise comes from the marketplace, per the text.
                /// </summary>
                public static readonly Artikel.Beschreibungen DescriptionTooLong = new Artikel.Beschreibungen(12003, "DescriptionTooLong",
                    "Die Beschreibung ist zu lang. Bitte verkürzen Sie die Beschreibung des Artikels in der Wawi (wie lang diese maximal sein darf erfahren Sie vom Händlerservice des Marktplatzes).", true);

                /// <summary>
                /// Description plus link; the text mentions an option in the extended shop settings
                /// that strips HTML, and ShortDescriptionNotSupportsHtml (12009) links to the same
                /// help target.
                /// </summary>
                public static readonly Artikel.Beschreibungen DescriptionNotSupportsHtml = new Artikel.Beschreibungen(12004, "DescriptionNotSupportsHtml",
                    "Die Beschreibung enthält HTML, der Marktplatz akzeptiert jedoch kein HTML in der Artikelbeschreibung.<br>Sie können entsprechende HTML - Elemente automatisch von unicorn 2 ausfiltern lassen, die Einstellung hierzu finden Sie in den erweiterten Shopeinstellungen von unicorn 2.",
                    new Link("http://help.example/error12004"), true);

                /// <summary>
                /// No link; the user must remove the CSS by hand.
                /// </summary>
                public static readonly Artikel.Beschreibungen DescriptionNotSupportsCss = new Artikel.Beschreibungen(12005, "DescriptionNotSupportsCss",
                    "Die Beschreibung enthält CSS, der Marktplatz akzeptiert jedoch kein CSS in der Artikelbeschreibung.<br>Bitte entfernen Sie die CSS-Elemente aus der Beschreibung in der Wawi.", true);

                /// <summary>
                /// Same pattern as the CSS entry, for JavaScript.
                /// </summary>
                public static readonly Artikel.Beschreibungen DescriptionNotSupportsJs = new Artikel.Beschreibungen(12006, "DescriptionNotSupportsJs",
                    "Die Beschreibung enthält JavaScript, der Marktplatz akzeptiert jedoch kein JavaScript in der Artikelbeschreibung.<br>Bitte entfernen Sie die JavaScript-Elemente aus der Beschreibung in der Wawi.", true);

                /// <summary>
                /// Same pattern, for HTML frames.
                /// </summary>
                public static readonly Artikel.Beschreibungen DescriptionNotSupportsFrames = new Artikel.Beschreibungen(12007, "DescriptionNotSupportsFrames",
                    "Die Beschreibung enthält HTML - Frames, der Marktplatz akzeptiert jedoch keine Frames in der Artikelbeschreibung.<br>Bitte entfernen Sie die Frames aus der Beschreibung in der Wawi.", true);

                /// <summary>
                /// Short-description length limit; the text's remedy points at the description
                /// field.
                /// </summary>
                public static readonly Artikel.Beschreibungen ShortDescriptionTooLong = new Artikel.Beschreibungen(12008, "ShortDescriptionTooLong",
                    "Die Kurzbeschreibung ist zu lang. Bitte verkürzen Sie die Beschreibung des Artikels in der Wawi (wie lang diese maximal sein darf erfahren Sie vom Händlerservice des Marktplatzes).", true);

                /// <summary>
                /// Short-description twin of DescriptionNotSupportsHtml, with the same help target.
                /// </summary>
                public static readonly Artikel.Beschreibungen ShortDescriptionNotSupportsHtml = new Artikel.Beschreibungen(12009, "ShortDescriptionNotSupportsHtml",
                    "Die Kurzbeschreibung enthält HTML, der Marktplatz akzeptiert jedoch kein HTML in der Artikelkurzbeschreibung.<br>Sie können entsprechende HTML - Elemente automatisch von unicorn 2 ausfiltern lassen, die Einstellung hierzu finden Sie in den erweiterten Shopeinstellungen von unicorn 2.",
                    new Link("http://help.example/error12004"), true);

                /// <summary>
                /// Code, message and lookup only: Artikel inserts MarketplaceError, so the result
                /// matches the catch-alls that name the type explicitly.
                /// </summary>
                public static readonly Artikel.Beschreibungen UnknownDescriptionBeschreibungen = new Artikel.Beschreibungen(12999, "UnknownDescriptionBeschreibungen", true);

                /// <summary>
                /// Pass-through constructors, same shape as in Allgemeines; Artikel decides Type
                /// and ItemError registers.
                /// </summary>
                public Beschreibungen(int code, string message, bool lookup)
                    : base(code, message, lookup) { }
                public Beschreibungen(int code, string message, string description, bool lookup)
                    : base(code, message, description, lookup) { }
                public Beschreibungen(int code, string message, ErrorValue type, bool lookup)
                    : base(code, message, type, lookup) { }
                public Beschreibungen(int code, string message, Link link, bool lookup)
                    : base(code, message, link, lookup) { }
                public Beschreibungen(int code, string message, string description, Link link, bool lookup)
                    : base(code, message, description, link, lookup) { }
                public Beschreibungen(int code, string message, ErrorValue type, string description, bool lookup)
                    : base(code, message, type, description, lookup) { }
                public Beschreibungen(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                    : base(code, message, type, description, link, lookup) { }
            }
            /// <summary>
            /// Price errors, codes 13001 to 13020, 13022 and 13999. The limit wording in these texts
            /// treats 9,999.99 EUR as the highest price allowed.
            /// </summary>
            public class Preise : Artikel
            {
                /// <summary>
                /// lookup false with no description: not reachable through GetFromId(13001) or by
                /// message.
                /// </summary>
                public static readonly Artikel.Preise PriceNotFound = new Artikel.Preise(13001, "PriceNotFound", false);

                /// <summary>
                /// Description only, Type defaulted.
                /// </summary>
                public static readonly Artikel.Preise ArticleNotSupportsPrice = new Artikel.Preise(13002, "ArticleNotSupportsPrice",
                    "Dieser Artikel unterstützt keinen Preis.", true);

                /// <summary>
                /// The text asks the user to mind special prices and category or customer-group
                /// discounts when checking for a price above 0.00 EUR.
                /// </summary>
                public static readonly Artikel.Preise PriceMustBeGreater0 = new Artikel.Preise(13003, "PriceMustBeGreater0",
                    "Der Artikelpreis (ggf. Sonderpreise und/oder Kategorie-, bzw. Kundengruppenrabatte beachten) muss größer 0,00 EUR sein.<br>Bitte vergeben Sie einen höheren Preis in der Wawi.", true);

                /// <summary>
                /// Declared between 13003 and 13004 but numbered 13022; declaration order means
                /// nothing to the code dictionary, only the code value counts.
                /// </summary>
                public static readonly Artikel.Preise PriceMustBeSmaller10000 = new Artikel.Preise(13022, "PriceMustBeSmaller10000",
                    "Der Artikelpreis darf auf diesem Marktplatz höchstens 9.999,99 EUR betragen.", true);

                /// <summary>
                /// Description plus ticket link; the text treats a missing currency as an internal
                /// problem to report.
                /// </summary>
                public static readonly Artikel.Preise CurrencyNotFound = new Artikel.Preise(13004, "CurrencyNotFound",
                    "Es wurde keine (gültige) Währung übergeben.<br>Bitte eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// At least one of the currencies sent is unsupported; the user must remove it from
                /// the article.
                /// </summary>
                public static readonly Artikel.Preise CurrencyNotAllowed = new Artikel.Preise(13005, "CurrencyNotAllowed",
                    "Mindestens eine der übergebenen Währungen wird von diesem Marktplatz nicht unterstützt.<br>Bitte wenden Sie sich an den Händlersupport des Marktplatzes und erfragen Sie die unterstützen Währungen, danach entfernen Sie bitte nicht unterstützte Währungen im Artikel in der Wawi.", true);

                /// <summary>
                /// Same remedy and link as CurrencyNotFound, for a currency that is present but
                /// invalid.
                /// </summary>
                public static readonly Artikel.Preise CurrencyInvalid = new Artikel.Preise(13006, "CurrencyInvalid",
                    "Es wurde eine ungültige Währung übergeben.<br>Bitte eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Special prices are not supported for this item.
                /// </summary>
                public static readonly Artikel.Preise ArticleNotSupportsPriceReduced = new Artikel.Preise(13007, "ArticleNotSupportsPriceReduced",
                    "Der Artikel hat einen Sonderpreis, der Marktplatz unterstütz für diesen Artikel jedoch keine Sonderpreise.", true);

                /// <summary>
                /// The special price must stay below the regular price, per the text.
                /// </summary>
                public static readonly Artikel.Preise ReducedPriceMustBeSmallerNormalPrice = new Artikel.Preise(13008, "ReducedPriceMustBeSmallerNormalPrice",
                    "Der Sonderpreis ist höher, als der reguläre Artikelpreis.<br>Dies ist auf diesem Marktplatz nicht erlaubt, bitte setzen Sie den Sonderpreis des Artikels unter den regulären Preis oder entfernen Sie den Sonderpreis in der Wawi.", true);

                /// <summary>
                /// Special-price counterpart of PriceMustBeGreater0.
                /// </summary>
                public static readonly Artikel.Preise ReducedPriceMustBeGreater0 = new Artikel.Preise(13009, "ReducedPriceMustBeGreater0",
                    "Der Sonderpreis muss größer 0,00 EUR sein.<br>Bitte vergeben Sie einen höheren Sonderpreis in der Wawi.", true);

                /// <summary>
                /// Special-price counterpart of PriceMustBeSmaller10000 (13022).
                /// </summary>
                public static readonly Artikel.Preise ReducedPriceMustBeSmaller10000 = new Artikel.Preise(13010, "ReducedPriceMustBeSmaller10000",
                    "Der Sonderpreis darf auf diesem Marktplatz höchstens 9.999,99 EUR betragen.", true);

                /// <summary>
                /// No link; the marketplace does not accept a recommended retail price.
                /// </summary>
                public static readonly Artikel.Preise ArticleNotSupportsUvp = new Artikel.Preise(13011, "ArticleNotSupportsUvp",
                    "Der Marktplatz unterstütz keinen UVP.", true);

                /// <summary>
                /// This overload takes a code, a message, a description and a lookup flag. The name
                /// is the Message, which is the lookup name, and the German sentence is the
                /// Description.
                /// </summary>
                public static readonly Artikel.Preise UvpMustBeGreaterNormalPrice = new Artikel.Preise(13012, "UvpMustBeGreaterNormalPrice",
                    "Der UVP muss größer als der reguläre Preis sein. Bitte erhöhen Sie den UVP, bzw. entfernen Sie den UVP in der Wawi.", true);

                /// <summary>
                /// Recommended-price counterpart of PriceMustBeGreater0.
                /// </summary>
                public static readonly Artikel.Preise UvpMustBeGreater0 = new Artikel.Preise(13013, "UvpMustBeGreater0",
                    "Der UVP muss größer 0,00 EUR sein.<br>Bitte vergeben Sie einen höheren UVP in der Wawi oder entfernen Sie den UVP.", true);

                /// <summary>
                /// Recommended-price counterpart of the 9,999.99 EUR limit.
                /// </summary>
                public static readonly Artikel.Preise UvpMustBeSmaller10000 = new Artikel.Preise(13014, "UvpMustBeSmaller10000",
                    "Der UVP darf auf diesem Marktplatz höchstens 9.999,99 EUR betragen.", true);

                /// <summary>
                /// Description plus link; the text advises sending only base-price units required
                /// by law.
                /// </summary>
                public static readonly Artikel.Preise InvalidBasepriceUnit = new Artikel.Preise(13015, "InvalidBasepriceUnit",
                    "Die Grundpreiseinheit ist nicht korrekt.<br>Bitte vergeben Sie nur solche Grundpreiseinheiten, die gesetzlich zwingend nötig (!) sind und keine freiwilligen, zusätzlichen Grundpreise.",
                    new Link("http://help.example/error13015"), true);

                /// <summary>
                /// The text asks the user to note the value and unit and learn the expected form
                /// from the marketplace.
                /// </summary>
                public static readonly Artikel.Preise InvalidBasepriceVolume = new Artikel.Preise(13016, "InvalidBasepriceVolume",
                    "Der Grundpreiswert (also das Volumen) ist nicht gültig für diesen Marktplatz.<br>Bitte notieren Sie sich den entsprechenden Wert, sowie die Grundpreiseinheit und erfahren Sie beim Händlersupport des jeweiligen Marktplatzes, wie der Wert richtigerweise aussehen sollte.<br>Passen Sie danach Ihre Grundpreisangaben zum Artikel in der Wawi entsprechend an.", true);

                /// <summary>
                /// Base prices are not allowed for this item.
                /// </summary>
                public static readonly Artikel.Preise ArticleNotSupportsBaseprice = new Artikel.Preise(13017, "ArticleNotSupportsBaseprice",
                    "Für diesen Artikel sind keine Grundpreise erlaubt.", true);

                /// <summary>
                /// The text suggests the merchant account may not be cleared for this tax rate.
                /// </summary>
                public static readonly Artikel.Preise TaxError = new Artikel.Preise(13018, "TaxError",
                    "Der Steuersatz ist für diesen Artikel nicht korrekt.<br>Bitte überprüfen Sie den Steuersatz des Artikels und wenden Sie sich an den Händlersupport des Marktplatzes zur Klärung. Ggf. ist Ihre Händleraccount nicht für diesen Steuersatz freigeschaltet (ggf. weil abweichende Landesangaben in Händler-Impressum).", true);

                /// <summary>
                /// The marketplace requires base-price data for this item.
                /// </summary>
                public static readonly Artikel.Preise BasepriceUnitIsMissing = new Artikel.Preise(13019, "BasepriceUnitIsMissing",
                    "Die Grundpreiseinheit, bzw. der Grundpreis fehlt für diesen Artikel. Der Marktplatz erwartet jedoch zwingend entsprechende Angaben für diesen Artikel.<br>Bitte tragen Sie die fehlenden Angaben in der Wawi nach (bzw. korrigieren Sie falsche Angaben).", true);

                /// <summary>
                /// Compare PriceMustBeSmaller10000: this one states no fixed limit and sends the
                /// user to the marketplace.
                /// </summary>
                public static readonly Artikel.Preise PriceTooHigh = new Artikel.Preise(13020, "PriceTooHigh",
                    "Der Preis ist zu hoch. Ein so hoher Artikelpreis ist auf diesem Marktplatz nicht zugelassen.<br>Bitte erkundigen Sie sich beim Marktplatz über das derzeitige Limit.", true);

                /// <summary>
                /// Catch-all 13999 with explicit MarketplaceError and no description.
                /// </summary>
                public static readonly Artikel.Preise UnknownPricePreise = new Artikel.Preise(13999, "UnknownPricePreise", ErrorValue.MarketplaceError, true);

                /// <summary>
                /// Pass-through constructors with the same shape as the other Artikel groups.
                /// </summary>
                public Preise(int code, string message, bool lookup)
                    : base(code, message, lookup) { }
                public Preise(int code, string message, string description, bool lookup)
                    : base(code, message, description, lookup) { }
                public Preise(int code, string message, ErrorValue type, bool lookup)
                    : base(code, message, type, lookup) { }
                public Preise(int code, string message, Link link, bool lookup)
                    : base(code, message, link, lookup) { }
                public Preise(int code, string message, string description, Link link, bool lookup)
                    : base(code, message, description, link, lookup) { }
                public Preise(int code, string message, ErrorValue type, string description, bool lookup)
                    : base(code, message, type, description, lookup) { }
                public Preise(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                    : base(code, message, type, description, link, lookup) { }
            }
            /// <summary>
            /// Picture errors, 14001 to 14024, 14028, 14029 and the catch-all 14999; 14025 to 14027
            /// have no instance.
            /// </summary>
            public class Bilder : Artikel
            {
                /// <summary>
                /// Description only; the text asks to remove the article's pictures.
                /// </summary>
                public static readonly Artikel.Bilder ArticleDoesntSupportPictures = new Artikel.Bilder(14001, "ArticleDoesntSupportPictures",
                    "Der Artikel unterstützt keine Bilder im Marktplatz.<br>Bitte entfernen Sie des Artikels.<br>Für weitere Informationen wenden Sie sich an den Händlerservice des Marktplatzes mit Informationen zum betroffenen Artikel.", true);

                /// <summary>
                /// Description plus ticket link; a picture that was asked for was not found on the
                /// item.
                /// </summary>
                public static readonly Artikel.Bilder PictureNotFound = new Artikel.Bilder(14002, "PictureNotFound",
                    "Das von unicorn 2 angeforderte Bild wurde nicht zum Artikel gefunden.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// The marketplace takes only pictures given as URLs, not uploaded bytes, per the
                /// text; the opposite case is NoPictureUrlAllowed (14004).
                /// </summary>
                public static readonly Artikel.Bilder NoPictureBytesAllowed = new Artikel.Bilder(14003, "NoPictureBytesAllowed",
                    "Dieser Marktplatz unterstützt keine lokalen Bilder, sonder nur solche die vorher hochgeladen wurden und in der Wawi als Mediendatei mit URL hinterlegt sind.<br>Bitte entfernen Sie alle lokalen Bilder aus dem Artikel und laden diese manuell hoch und legen diese danach als Mediendatei mit URL Angabe in der Wawi an.", true);

                /// <summary>
                /// Opposite of NoPictureBytesAllowed: only locally sent pictures are accepted.
                /// </summary>
                public static readonly Artikel.Bilder NoPictureUrlAllowed = new Artikel.Bilder(14004, "NoPictureUrlAllowed",
                    "Dieser Marktplatz unterstütz keine Bilder die via URL geladen werden müssen (Mediendateien), sondern nur lokale Bilder, die direkt zum Marktplatz gesendet werden.<br>Bitte entfernen Sie alle Mediendateien-Bilder und laden diese manuell herunter. Danach fügen Sie diese als reguläre Bilder im Artikel in der Wawi ein.", true);

                /// <summary>
                /// Description plus ticket link; the picture to replace was missing on the item.
                /// </summary>
                public static readonly Artikel.Bilder ReplacingPictureNotFound = new Artikel.Bilder(14005, "ReplacingPictureNotFound",
                    "Ein zu ersetzendes Bild wurde nicht im Artikel gefunden.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// First of four fixed-limit entries (3, 5, 8 and 10 pictures); TooMuchPictures
                /// (14029) covers limits not listed here.
                /// </summary>
                public static readonly Artikel.Bilder Max3PicturesAllowed = new Artikel.Bilder(14006, "Max3PicturesAllowed",
                    "Der Marktplatz unterstützt maximal 3 Bilder je Artikel. Bitte entfernen Sie weitere Bilder im Artikel in der Wawi.", true);

                /// <summary>
                /// Limit of 5; only the number in the text and the code differ from
                /// Max3PicturesAllowed.
                /// </summary>
                public static readonly Artikel.Bilder Max5PicturesAllowed = new Artikel.Bilder(14007, "Max5PicturesAllowed",
                    "Der Marktplatz unterstützt maximal 5 Bilder je Artikel. Bitte entfernen Sie weitere Bilder im Artikel in der Wawi.", true);

                /// <summary>
                /// Limit of 8.
                /// </summary>
                public static readonly Artikel.Bilder Max8PicturesAllowed = new Artikel.Bilder(14008, "Max8PicturesAllowed",
                    "Der Marktplatz unterstützt maximal 8 Bilder je Artikel. Bitte entfernen Sie weitere Bilder im Artikel in der Wawi.", true);

                /// <summary>
                /// Limit of 10.
                /// </summary>
                public static readonly Artikel.Bilder Max10PicturesAllowed = new Artikel.Bilder(14009, "Max10PicturesAllowed",
                    "Der Marktplatz unterstützt maximal 10 Bilder je Artikel. Bitte entfernen Sie weitere Bilder im Artikel in der Wawi.", true);

                /// <summary>
                /// No link; the text separates broken media-file URLs from an outage of the
                /// program's own storage server, which it says is handled automatically.
                /// </summary>
                public static readonly Artikel.Bilder PictureCouldntBeLoadetFromUrl = new Artikel.Bilder(14010, "PictureCouldntBeLoadetFromUrl",
                    "Der Marktplatz konnte ein Bild des Artikels nicht von der URL herunterladen. Bei Mediendateien prüfen Sie bitte, ob alle hinterlegten Mediendateien noch erreichbar sind und entfernen ggf. verwaiste Inhalte.<br>Sollte der Artikel keine hinterlegten Mediendateien haben, ist ggf. der unicorn 2 Storage Server ausgefallen. Dies wird automatisch von uns korrigiert und der Artikel danach selbstständig geupdatet - Sie müssen in diesem Fall nichts weiter tun.", true);

                /// <summary>
                /// First of seven format entries (JPG, PNG, BMP, TIF, GIF, ICO, unknown); each
                /// shares the same conversion link and wording except the format name.
                /// </summary>
                public static readonly Artikel.Bilder PictureFormatNotAllowedJpg = new Artikel.Bilder(14011, "PictureFormatNotAllowedJpg",
                    "Dieser Marktplatz unterstütz keine Bilder mit dem Format JPG.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                    new Link("http://www.fixpicture.org/"), true);

                /// <summary>
                /// PNG variant of the format-rejection text.
                /// </summary>
                public static readonly Artikel.Bilder PictureFormatNotAllowedPng = new Artikel.Bilder(14012, "PictureFormatNotAllowedPng",
                    "Dieser Marktplatz unterstütz keine Bilder mit dem Format PNG.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                    new Link("http://www.fixpicture.org/"), true);

                /// <summary>
                /// BMP variant.
                /// </summary>
                public static readonly Artikel.Bilder PictureFormatNotAllowedBmp = new Artikel.Bilder(14013, "PictureFormatNotAllowedBmp",
                    "Dieser Marktplatz unterstütz keine Bilder mit dem Format BMP.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                    new Link("http://www.fixpicture.org/"), true);

                /// <summary>
                /// TIF variant.
                /// </summary>
                public static readonly Artikel.Bilder PictureFormatNotAllowedTif = new Artikel.Bilder(14014, "PictureFormatNotAllowedTif",
                    "Dieser Marktplatz unterstütz keine Bilder mit dem Format TIF.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                    new Link("http://www.fixpicture.org/"), true);

                /// <summary>
                /// GIF variant.
                /// </summary>
                public static readonly Artikel.Bilder PictureFormatNotAllowedGif = new Artikel.Bilder(14015, "PictureFormatNotAllowedGif",
                    "Dieser Marktplatz unterstütz keine Bilder mit dem Format GIF.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                    new Link("http://www.fixpicture.org/"), true);

                /// <summary>
                /// ICO variant.
                /// </summary>
                public static readonly Artikel.Bilder PictureFormatNotAllowedIco = new Artikel.Bilder(14016, "PictureFormatNotAllowedIco",
                    "Dieser Marktplatz unterstütz keine Bilder mit dem Format ICO.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                    new Link("http://www.fixpicture.org/"), true);

                /// <summary>
                /// Used when the picture format is none of the named ones.
                /// </summary>
                public static readonly Artikel.Bilder PictureFormatNotAllowedUnknown = new Artikel.Bilder(14017, "PictureFormatNotAllowedUnknown",
                    "Der Artikel hat Bilder mit einem unbekannten Format, welches der Marktplatz nicht unterstützt.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                    new Link("http://www.fixpicture.org/"), true);

                /// <summary>
                /// Description plus ticket link; upload of at least one picture failed.
                /// </summary>
                public static readonly Artikel.Bilder PictureCouldntBeStored = new Artikel.Bilder(14018, "PictureCouldntBeStored",
                    "Der Artikel hat Bilder die nicht hochgeladen werden konnten.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// lookup is false, so this instance is never registered. Even so, GetFromId and
                /// GetFromMessage read this very field, and reading any static field of Bilder runs
                /// all of Bilder's initializers, so the other picture entries still get registered.
                /// </summary>
                public static readonly Artikel.Bilder ArticleAlreadyGotPicture = new Artikel.Bilder(14019, "ArticleAlreadyGotPicture",
                    "Der Artikel hat doppelte Bilder. Bitte entfernen Sie die Dubletten in der Wawi.", false);

                /// <summary>
                /// Description only; the text notes that a placeholder picture or logo may do, if
                /// the marketplace agrees first.
                /// </summary>
                public static readonly Artikel.Bilder ArticleMustHaveAtLeastOnePicture = new Artikel.Bilder(14020, "ArticleMustHaveAtLeastOnePicture",
                    "Der Artikel hat keine Bilder, der Marktplatz erlaubt jedoch nur Artikel mit mindestens einem Bild.<br>Bitte fügen Sie mindestens ein Bild zum Artikel in der Wawi hinzu.<br>Ggf. kann dieses Bild und DummyImage oder Ihr Firmenlogo sein, bitte sprechen Sie dies vorher (!) mit dem Händlerservice des Marktplatzes ab.", true);

                /// <summary>
                /// Description plus ticket link; at least one picture could not be fetched from its
                /// URL.
                /// </summary>
                public static readonly Artikel.Bilder GotNoPictureUrlOrBytes = new Artikel.Bilder(14021, "GotNoPictureUrlOrBytes",
                    "Mindestens ein Bild konnte nicht von der URL (Mediendatei oder unicorn 2 Storage Server) heruntergeladen werden.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Same remedy as ArticleMustHaveAtLeastOnePicture, but raised when the item is
                /// made visible or buyable.
                /// </summary>
                public static readonly Artikel.Bilder ArticleNotVisibleWithoutPictures = new Artikel.Bilder(14022, "ArticleNotVisibleWithoutPictures",
                    "Der Artikel kann nicht kaufbar, bzw. sichtbar geschaltet werden, wenn er keine Bilder besitzt.<br>Bitte fügen Sie mindestens ein Bild zum Artikel in der Wawi hinzu.<br>Ggf. kann dieses Bild und DummyImage oder Ihr Firmenlogo sein, bitte sprechen Sie dies vorher (!) mit dem Händlerservice des Marktplatzes ab.", true);

                /// <summary>
                /// File-size limit; compare PictureSizeIsToBig (14028) for resolution.
                /// </summary>
                public static readonly Artikel.Bilder PictureDatasizeIsToBig = new Artikel.Bilder(14023, "PictureDatasizeIsToBig",
                    "Mindestens ein Bild des Artikels ist zu groß (Dateigröße). Bitte löschen Sie das Bild im Artikel in der Wawi, verkleinern es danach manuell und importieren das verkleinerte Bild wieder zum Artikel in der Wawi.",
                    new Link("http://www.fixpicture.org/"), true);

                /// <summary>
                /// lookup false with a description telling the user nothing needs doing; reachable
                /// only through this field.
                /// </summary>
                public static readonly Artikel.Bilder PictureAlreadyUploaded = new Artikel.Bilder(14024, "PictureAlreadyUploaded", "Das Bild ist bereits hochgeladen, es muss nichts weiter getan werden.", false);

                /// <summary>
                /// The text names 1024 x 1024 pixels as the usual limit; nothing here checks the
                /// resolution.
                /// </summary>
                public static readonly Artikel.Bilder PictureSizeIsToBig = new Artikel.Bilder(14028, "PictureSizeIsToBig",
                    "Mindestens ein Bild des Artikels ist zu groß (Auflösung). Die meisten Marktplätze arbeiten mit einer maximalen Auflösungsgröße für Bilder von 1024 x 1024 Pixeln. Bitte löschen Sie das Bild im Artikel in der Wawi, verkleinern es danach manuell und importieren das verkleinerte Bild wieder zum Artikel in der Wawi.",
                    new Link("http://www.fixpicture.org/"), true);

                /// <summary>
                /// The actual limit comes from the marketplace, per the text.
                /// </summary>
                public static readonly Artikel.Bilder TooMuchPictures = new Artikel.Bilder(14029, "TooMuchPictures",
                    "Sie haben probiert mehr Bilder für diesen Artikel hochzuladen, als der Marktplatz erlaubt. Bitte informieren Sie sich beim Marktplatz, wieviel Bilder maximal im Artikel per API erlaubt sind und entfernen Sie weitere Bilder im Artikel in der Wawi.", true);

                /// <summary>
                /// Catch-all 14999 with explicit MarketplaceError and no description.
                /// </summary>
                public static readonly Artikel.Bilder UnknownPictureBilder = new Artikel.Bilder(14999, "UnknownPictureBilder", ErrorValue.MarketplaceError, true);

                /// <summary>
                /// Pass-through constructors with the same shape as the other Artikel groups.
                /// </summary>
                public Bilder(int code, string message, bool lookup)
                    : base(code, message, lookup) { }
                public Bilder(int code, string message, string description, bool lookup)
                    : base(code, message, description, lookup) { }
                public Bilder(int code, string message, ErrorValue type, bool lookup)
                    : base(code, message, type, lookup) { }
                public Bilder(int code, string message, Link link, bool lookup)
                    : base(code, message, link, lookup) { }
                public Bilder(int code, string message, string description, Link link, bool lookup)
                    : base(code, message, description, link, lookup) { }
                public Bilder(int code, string message, ErrorValue type, string description, bool lookup)
                    : base(code, message, type, description, lookup) { }
                public Bilder(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                    : base(code, message, type, description, link, lookup) { }
            }
            /// <summary>
            /// Variant errors, 15001 to 15023 and the catch-all 15999.
            /// </summary>
            public class Varianten : Artikel
            {
                /// <summary>
                /// lookup false and no description: not registered, reachable only through this
                /// field; GetFromId(15001) therefore does not return it.
                /// </summary>
                public static readonly Artikel.Varianten ArticleHasNoVariants = new Artikel.Varianten(15001, "ArticleHasNoVariants", false);

                /// <summary>
                /// Also the field GetFromId and GetFromMessage read to make Varianten build all its
                /// instances.
                /// </summary>
                public static readonly Artikel.Varianten ArticleDoesntSupportVariants = new Artikel.Varianten(15002, "ArticleDoesntSupportVariants",
                    "Dieser Artikel unterstützt keine Varianten laut Marktplatz.", true);

                /// <summary>
                /// Multi-dimensional variants, such as size and color, are not supported for this
                /// item.
                /// </summary>
                public static readonly Artikel.Varianten ArticleDoesntSupportsMultiVariants = new Artikel.Varianten(15003, "ArticleDoesntSupportsMultiVariants",
                    "Der Artikel unterstützt keine mehrdimensionalen Varianten, also Varianten mit mehr als einer Eigenschaft (z.B. Größe und Farbe).<br>Bitte wenden Sie sich an den Händlersupport des Marktplatzes um weitere Informationen oder ggf. eine Freischaltung hierzu zu erhalten.", true);

                /// <summary>
                /// First of four fixed limits on variant definitions (3, 5, 8, 10); description
                /// passed as third argument, so the (code, message, description, lookup) path is
                /// used.
                /// </summary>
                public static readonly Artikel.Varianten Max3VariantPropertiesAllowed = new Artikel.Varianten(15004, "Max3VariantPropertiesAllowed", "Es sind maximal 3 Variantendefinitionen (z.B. Farbe) erlaubt.", true);

                /// <summary>
                /// Limit of 5 variant definitions.
                /// </summary>
                public static readonly Artikel.Varianten Max5VariantPropertiesAllowed = new Artikel.Varianten(15005, "Max5VariantPropertiesAllowed", "Es sind maximal 5 Variantendefinitionen (z.B. Farbe) erlaubt.", true);

                /// <summary>
                /// Limit of 8.
                /// </summary>
                public static readonly Artikel.Varianten Max8VariantPropertiesAllowed = new Artikel.Varianten(15006, "Max8VariantPropertiesAllowed", "Es sind maximal 8 Variantendefinitionen (z.B. Farbe) erlaubt.", true);

                /// <summary>
                /// Limit of 10.
                /// </summary>
                public static readonly Artikel.Varianten Max10VariantPropertiesAllowed = new Artikel.Varianten(15007, "Max10VariantPropertiesAllowed", "Es sind maximal 10 Variantendefinitionen (z.B. Farbe) erlaubt.", true);

                /// <summary>
                /// Description plus ticket link; the parent article was not found.
                /// </summary>
                public static readonly Artikel.Varianten ParentNotFound = new Artikel.Varianten(15008, "ParentNotFound",
                    "Der Vaterartikel wurde nicht gefunden.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Same remedy as ParentNotFound, for the variant being updated.
                /// </summary>
                public static readonly Artikel.Varianten VariantNotFound = new Artikel.Varianten(15009, "VariantNotFound",
                    "Die zu updatenden Variante wurde nicht gefunden.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Declared with the simple name Varianten, which inside this class is the same
                /// type as Artikel.Varianten; explicit MarketplaceError plus description.
                /// </summary>
                public static readonly Varianten VariantNoIsNotUnique = new Artikel.Varianten(15010, "VariantNoIsNotUnique", ErrorValue.MarketplaceError,
                    "Die Variantenartikelnummer ist nicht eindeutig. Der Marktplatz verlangt jedoch eindeutige Artikelnummern, auch zwischen Artikeln und Varianten.<br>Bitte ändern Sie die Varianten-Artikelnummern in der Wawi ab, sodass alle (Varianten-)Artikelnummern eindeutig sind.", true);

                /// <summary>
                /// Variant definitions were already created; description plus ticket link.
                /// </summary>
                public static readonly Artikel.Varianten VariantPropertyAlreadyInserted = new Artikel.Varianten(15011, "VariantPropertyAlreadyInserted",
                    "Die Variantendefinitionen (z.B. Farbe) zu diesem Artikel wurden bereits angelegt.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// A variant with the same values already exists in the merchant's range;
                /// description plus link.
                /// </summary>
                public static readonly Artikel.Varianten VariantValueAlreadyInserted = new Artikel.Varianten(15012, "VariantValueAlreadyInserted",
                    "Eine Variante mit den gleichen Werten (z.B. grün) wurde bereits in Ihrem Sortiment auf dem Marktplatz angelegt.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// A required variant definition is missing; description plus link.
                /// </summary>
                public static readonly Artikel.Varianten VariantPropertyMissing = new Artikel.Varianten(15013, "VariantPropertyMissing",
                    "Eine benötigte Variantendefinition (z.B. Farbe) fehlt.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// lookup false and no description: never registered.
                /// </summary>
                public static readonly Artikel.Varianten VariantValueMissing = new Artikel.Varianten(15014, "VariantValueMissing", false);

                /// <summary>
                /// The text states the combined count is the product of each definition's value
                /// count: 3 colors, 4 sizes and 2 materials give 3 × 4 × 2 = 24 combinations,
                /// against a cap of 10,000 in the program and often far less on marketplaces.
                /// </summary>
                public static readonly Artikel.Varianten ArticleHasToMuchEigenschaften = new Artikel.Varianten(15015, "ArticleHasToMuchEigenschaften",
                    "Der Artikel hat zu viele (kombinierte) Variantenwerte (z.B. grün). unicorn 2 unterstützt maximal 10.000 Variantenwerte, manche Marktplätze erlauben jedoch weitaus weniger Variantenwerte (z.B: max. 2000, wobei jede Eigenschaft max. 80 Werte haben darf).<br>Einge genaue Information, wieviel Variantenwerte der Marktplatz unterstützt, erhalten Sie vom Händlerservice des Marktplatzes.<br>Die Anzahl der kombinierten Variantenwerte errechnet sich aus der Summe der Werte der ersten Variantendefinition (z.B. Farbe) multipliziert mit der Summe der zweiten Variantendefinition (z.B. Größe) multipliziert mit der Summe der dritten Variantendefinition (z.B. Material) und so weiter.", true);

                /// <summary>
                /// Description plus ticket link; a property was sent that articles with variants
                /// may not carry.
                /// </summary>
                public static readonly Artikel.Varianten PropertyNotAllowedOnArticleWithVariants = new Artikel.Varianten(15016, "PropertyNotAllowedOnArticleWithVariants",
                    "Es wurde eine Eigenschaft des Artikel per API übergeben, die für Artikel mit Varianten nicht zulässig ist.<br>Bitte eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Variant definitions cannot be changed after creation on this marketplace.
                /// </summary>
                public static readonly Artikel.Varianten PropertyChangeNotAllowed = new Artikel.Varianten(15017, "PropertyChangeNotAllowed",
                    "Eine nachträgliche Veränderung der Variantendefinitionen per API wird vom Marktplatz nicht unterstützt.", true);

                /// <summary>
                /// Explicit type, description and link: reaches the full six-argument chain.
                /// </summary>
                public static readonly Artikel.Varianten VariantShopIdMissing = new Artikel.Varianten(15018, "VariantShopIdMissing", ErrorValue.MarketplaceError,
                    "Die ID der Varianten im Marktplatz wurde nicht übermittelt.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Explicit MarketplaceError but lookup false: not registered and no description.
                /// </summary>
                public static readonly Artikel.Varianten VariantWasSuppressed = new Artikel.Varianten(15019, "VariantWasSuppressed", ErrorValue.MarketplaceError, false);

                /// <summary>
                /// Also returned by TryGetUnknownError when raw text contains "Eigenschaften count
                /// must be equals to EigenschaftWerte count"; the description names database faults
                /// and combinations whose children have their own variants.
                /// </summary>
                public static readonly Artikel.Varianten VariantCountWasDifferentFromVariantValueCount = new Artikel.Varianten(15020, "VariantCountWasDifferentFromVariantValueCount",
                    "Die Anzahl der Eigenschaftswerte unterscheidet sich von der summierten Anzahl der für die Variantendefinitionen zu erwartenden Werte.<br />Dies kann durch einen Fehler in der Datenbank auftreten oder durch Variationskombinationen, deren Kinder selbst noch einmal eigenständige Varianten (z.B. Freitexte) haben.<br />Variationskombinationen mit eigenständigen Varianten werden von unicorn 2 derzeit nicht unterstützt.",
                    new Link("http://help.example/error15019"), true);

                /// <summary>
                /// Duplicate variants, for example from free-text variants the marketplace does not
                /// support, per the text.
                /// </summary>
                public static readonly Artikel.Varianten ArticleHasSameVariants = new Artikel.Varianten(15021, "ArticleHasSameVariants",
                    "Der Artikel hat mehrere gleiche Varianten.<br />Dies kann beispielsweise durch Freitexte geschehen, wenn der Marktplatz keine Freitext-Varianten unterstützt.<br />Ob der Marktplatz Freitext-Varianten oder Freitext-Variationskombinationen unterstützt, erfahren Sie vom Händlerservice des Marktplatzes.", true);

                /// <summary>
                /// Deleting a single variant is unsupported; the whole item must be deleted and
                /// created again.
                /// </summary>
                public static readonly Artikel.Varianten VariantDeletionNotAllowed = new Artikel.Varianten(15022, "VariantDeletionNotAllowed",
                    "Das Löschen einer einzelnen Variante aus dem Artikel wird vom Marktplatz nicht unterstützt.<br>Bitte löschen Sie den kompletten Artikel im Marktplatz und lassen Sie diesen via unicorn 2 Oberfläche (Artikelsuche -> Artikeldetails)<br>erneut anlegen.", true);

                /// <summary>
                /// lookup false, with a description telling the user no action is needed because
                /// the variants are created inside the parent article.
                /// </summary>
                public static readonly Artikel.Varianten VariantNotAllowedAsSingleArticle = new Artikel.Varianten(15023, "VariantNotAllowedAsSingleArticle",
                    "Dieser Marktplatz erlaubt Varianten nicht als einzelne Artikel. unicorn legt die Varianten daher normal innerhalb des Vaterartikels an. Es ist NICHTS weiter zu beachten / zu tun.",
                    false);

                /// <summary>
                /// Catch-all 15999 with explicit MarketplaceError and no description.
                /// </summary>
                public static readonly Artikel.Varianten UnknownVariantVarianten = new Artikel.Varianten(15999, "UnknownVariantVarianten", ErrorValue.MarketplaceError, true);


                /// <summary>
                /// Pass-through constructors with the same shape as the other Artikel groups.
                /// </summary>
                public Varianten(int code, string message, bool lookup)
                    : base(code, message, lookup) { }
                public Varianten(int code, string message, string description, bool lookup)
                    : base(code, message, description, lookup) { }
                public Varianten(int code, string message, ErrorValue type, bool lookup)
                    : base(code, message, type, lookup) { }
                public Varianten(int code, string message, Link link, bool lookup)
                    : base(code, message, link, lookup) { }
                public Varianten(int code, string message, string description, Link link, bool lookup)
                    : base(code, message, description, link, lookup) { }
                public Varianten(int code, string message, ErrorValue type, string description, bool lookup)
                    : base(code, message, type, description, lookup) { }
                public Varianten(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                    : base(code, message, type, description, link, lookup) { }
            }
            /// <summary>
            /// Attribute, characteristic and cross-selling errors, 16001 to 16019 and 16999. Within
            /// Artikel and the classes derived from it, the simple name Attribute means this class,
            /// so code there needing the framework type must write System.Attribute.
            /// </summary>
            public class Attribute : Artikel
            {
                /// <summary>
                /// Description only; attributes are not supported for the item.
                /// </summary>
                public static readonly Artikel.Attribute ArticleDoesntSupportAttribute = new Artikel.Attribute(16001, "ArticleDoesntSupportAttribute",
                    "Der Artikel unterstützt keine Attribute.", true);

                /// <summary>
                /// An attribute title is missing.
                /// </summary>
                public static readonly Artikel.Attribute AttributePropertyMissing = new Artikel.Attribute(16002, "AttributePropertyMissing",
                    "Ein Attributtitel fehlt.", true);

                /// <summary>
                /// An attribute value is missing.
                /// </summary>
                public static readonly Artikel.Attribute AttributeValueMissing = new Artikel.Attribute(16003, "AttributeValueMissing",
                    "Ein Attributwert fehlt.", true);

                /// <summary>
                /// The text asks to remove duplicate attributes from the article.
                /// </summary>
                public static readonly Artikel.Attribute AttributeAlreadyInserted = new Artikel.Attribute(16004, "AttributeAlreadyInserted",
                    "Das Attribut wurde bereits angelegt. Bitte entfernen Sie ggf. doppelte Attribue im Artikel.", true);

                /// <summary>
                /// An attribute title is invalid.
                /// </summary>
                public static readonly Artikel.Attribute InvalidAttributeProperty = new Artikel.Attribute(16005, "InvalidAttributeProperty",
                    "Ein Attributtitel des Artikels ist ungültig.", true);

                /// <summary>
                /// An attribute value is invalid.
                /// </summary>
                public static readonly Artikel.Attribute InvalidAttributeValue = new Artikel.Attribute(16006, "InvalidAttributeValue",
                    "Ein Attributwert des Artikels ist ungültig.", true);

                /// <summary>
                /// Characteristic counterpart of ArticleDoesntSupportAttribute; 16007 to 16012
                /// mirror 16001 to 16006 for characteristics.
                /// </summary>
                public static readonly Artikel.Attribute ArticleDoesntSupportMerkmale = new Artikel.Attribute(16007, "ArticleDoesntSupportMerkmale",
                    "Der Artikel unterstützt keine Merkmale.", true);

                /// <summary>
                /// A characteristic title is missing.
                /// </summary>
                public static readonly Artikel.Attribute MerkmalPropertyMissing = new Artikel.Attribute(16008, "MerkmalPropertyMissing",
                    "Ein Merkmaltitel fehlt.", true);

                /// <summary>
                /// A characteristic value is missing.
                /// </summary>
                public static readonly Artikel.Attribute MerkmalValueMissing = new Artikel.Attribute(16009, "MerkmalValueMissing",
                    "Ein Merkmalwert fehlt.", true);

                /// <summary>
                /// Duplicate characteristic.
                /// </summary>
                public static readonly Artikel.Attribute MerkmalAlreadyInserted = new Artikel.Attribute(16010, "MerkmalAlreadyInserted",
                    "Das Merkmal wurde bereits angelegt. Bitte entfernen Sie ggf. doppelte Merkmale im Artikel.", true);

                /// <summary>
                /// Invalid characteristic title.
                /// </summary>
                public static readonly Artikel.Attribute InvalidMerkmalProperty = new Artikel.Attribute(16011, "InvalidMerkmalProperty",
                    "Ein Merkmaltitel des Artikels ist ungültig.", true);

                /// <summary>
                /// Invalid characteristic value.
                /// </summary>
                public static readonly Artikel.Attribute InvalidMerkmalValue = new Artikel.Attribute(16012, "InvalidMerkmalValue",
                    "Ein Merkmalwert des Artikels ist ungültig.", true);

                /// <summary>
                /// Code, message and lookup true only: registered but with null Description and
                /// Link.
                /// </summary>
                public static readonly Artikel.Attribute ArticleDoesntSupportCrossSelling = new Artikel.Attribute(16013, "ArticleDoesntSupportCrossSelling", true);

                /// <summary>
                /// Description only; Type defaulted through Artikel.
                /// </summary>
                public static readonly Artikel.Attribute CrossSellingAndArticleMustBeDifferent = new Artikel.Attribute(16014, "CrossSellingAndArticleMustBeDifferent",
                    "Der Artikel unterstützt keine Cross-Sellings.", true);

                /// <summary>
                /// lookup false, no description: never registered.
                /// </summary>
                public static readonly Artikel.Attribute CrossSellingIdMissing = new Artikel.Attribute(16015, "CrossSellingIdMissing", false);

                /// <summary>
                /// Combined case for a missing title or value.
                /// </summary>
                public static readonly Artikel.Attribute AttributePropertyOrValueMissing = new Artikel.Attribute(16016, "AttributePropertyOrValueMissing",
                    "Ein Attributtitel oder -wert fehlt.", true);

                /// <summary>
                /// Explicit MarketplaceError, no description; registered under 16017 and its
                /// message.
                /// </summary>
                public static readonly Artikel.Attribute AttributeNotFound = new Artikel.Attribute(16017, "AttributeNotFound", ErrorValue.MarketplaceError, true);

                /// <summary>
                /// Same shape as AttributeNotFound, for cross-selling identifiers.
                /// </summary>
                public static readonly Artikel.Attribute CrossSellingIdNotFound = new Artikel.Attribute(16018, "CrossSellingIdNotFound", ErrorValue.MarketplaceError, true);

                /// <summary>
                /// Same shape, for a missing attribute identifier.
                /// </summary>
                public static readonly Artikel.Attribute AttributeIdMissing = new Artikel.Attribute(16019, "AttributeIdMissing", ErrorValue.MarketplaceError, true);

                /// <summary>
                /// Catch-all 16999 with explicit MarketplaceError and no description.
                /// </summary>
                public static readonly Artikel.Attribute UnknownAttributeAttribute = new Artikel.Attribute(16999, "UnknownAttributeAttribute", ErrorValue.MarketplaceError, true);

                /// <summary>
                /// Pass-through constructors with the same shape as the other Artikel groups.
                /// </summary>
                public Attribute(int code, string message, bool lookup)
                    : base(code, message, lookup) { }
                public Attribute(int code, string message, string description, bool lookup)
                    : base(code, message, description, lookup) { }
                public Attribute(int code, string message, ErrorValue type, bool lookup)
                    : base(code, message, type, lookup) { }
                public Attribute(int code, string message, Link link, bool lookup)
                    : base(code, message, link, lookup) { }
                public Attribute(int code, string message, string description, Link link, bool lookup)
                    : base(code, message, description, link, lookup) { }
                public Attribute(int code, string message, ErrorValue type, string description, bool lookup)
                    : base(code, message, type, description, lookup) { }
                public Attribute(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                    : base(code, message, type, description, link, lookup) { }
            }
            /// <summary>
            /// Errors linking items to shop categories, 17001 to 17006 and the catch-all 17999.
            /// </summary>
            public class ArtikelKategorien : Artikel
            {
                /// <summary>
                /// Description only; Type defaulted.
                /// </summary>
                public static readonly Artikel.ArtikelKategorien ArticleDoesntSupportShopCategories = new Artikel.ArtikelKategorien(17001, "ArticleDoesntSupportShopCategories",
                    "Der Artikel unterstützt keine Shopkategorien auf diesem Marktplatz.", true);

                /// <summary>
                /// lookup false, no description: not registered.
                /// </summary>
                public static readonly Artikel.ArtikelKategorien ShopCategoryIdMissing = new Artikel.ArtikelKategorien(17002, "ShopCategoryIdMissing", false);

                /// <summary>
                /// lookup false, no description: not registered.
                /// </summary>
                public static readonly Artikel.ArtikelKategorien ArticleIdMissing = new Artikel.ArtikelKategorien(17003, "ArticleIdMissing", false);

                /// <summary>
                /// Description plus ticket link; the text asks to have the item's shop categories
                /// removed and recreated.
                /// </summary>
                public static readonly Artikel.ArtikelKategorien ShopCategoryIdNotValid = new Artikel.ArtikelKategorien(17004, "ShopCategoryIdNotValid",
                    "Die übergebene ID der Kategorie scheint ungültig zu sein.<br>Bitte lassen Sie Ihren ServicePartner alle ShopKategorien des Artikels im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Same remedy and link as ShopCategoryIdNotValid, for the item identifier.
                /// </summary>
                public static readonly Artikel.ArtikelKategorien ArticleIdNotValid = new Artikel.ArtikelKategorien(17005, "ArticleIdNotValid",
                    "Die übergebene ID des Artikels scheint ungültig zu sein.<br>Bitte lassen Sie Ihren ServicePartner den Artikel im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// The text says nothing further needs doing, yet lookup is true, so it is
                /// registered like the real failures.
                /// </summary>
                public static readonly Artikel.ArtikelKategorien ArticleCategoryAlreadyLinked = new Artikel.ArtikelKategorien(17006, "ArticleCategoryAlreadyLinked",
                    "Der Artikel wurde bereits der Kategorie zugeordnet. Es ist kein weiteres Eingreifen nötig.", true);

                /// <summary>
                /// Catch-all 17999 with explicit MarketplaceError and no description.
                /// </summary>
                public static readonly Artikel.ArtikelKategorien UnknownArticleCategoryKategorien = new Artikel.ArtikelKategorien(17999, "UnknownArticleCategoryKategorien", ErrorValue.MarketplaceError, true);


                /// <summary>
                /// Pass-through constructors with the same shape as the other Artikel groups.
                /// </summary>
                public ArtikelKategorien(int code, string message, bool lookup)
                    : base(code, message, lookup) { }
                public ArtikelKategorien(int code, string message, string description, bool lookup)
                    : base(code, message, description, lookup) { }
                public ArtikelKategorien(int code, string message, ErrorValue type, bool lookup)
                    : base(code, message, type, lookup) { }
                public ArtikelKategorien(int code, string message, Link link, bool lookup)
                    : base(code, message, link, lookup) { }
                public ArtikelKategorien(int code, string message, string description, Link link, bool lookup)
                    : base(code, message, description, link, lookup) { }
                public ArtikelKategorien(int code, string message, ErrorValue type, string description, bool lookup)
                    : base(code, message, type, description, lookup) { }
                public ArtikelKategorien(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                    : base(code, message, type, description, link, lookup) { }
            }
        }
        /// <summary>
        /// Shop-category errors, derived from ItemError directly rather than Artikel. Its
        /// constructors therefore go straight to the ItemError overloads, which set
        /// MarketplaceError themselves when no type is given. Codes run 21001 to 21020 plus 21999.
        /// </summary>
        public class Kategorien : ItemError
        {
            /// <summary>
            /// Description only; the marketplace has no shop categories of its own.
            /// </summary>
            public static readonly Kategorien CategoriesNotSupported = new Kategorien(21001, "CategoriesNotSupported",
                "Der Marktplatz unterstütz keine eigenen Shopkategorien.", true);

            /// <summary>
            /// The text points to unusual characters or length in the category name.
            /// </summary>
            public static readonly Kategorien CategoryNameInvalid = new Kategorien(21002, "CategoryNameInvalid",
                "Der Name der Kategorie ist ungültig. Bitte prüfen Sie den Namen auf unübliche Zeichen oder eine ungewöhnliche Länge (zu kurz / zu lang).<br>Nähere Informationen zu etwaigen Restriktionen erhalten Sie vom Händlerservice des Marktplatzes.", true);

            /// <summary>
            /// The text treats names made only of spaces, special characters or HTML as missing.
            /// </summary>
            public static readonly Kategorien CategoryNameIsMissing = new Kategorien(21003, "CategoryNameIsMissing",
                "Es wurde kein Kategoriename übergeben. Bitte vergeben Sie etwaigen Kategorien ohne Namen (oder welchen, deren Namen nur aus Leerzeichen oder Sonderzeichen bestehen (oder HTML beinhalten)) einen Namen.", true);

            /// <summary>
            /// Description plus ticket link; the category identifier seems invalid.
            /// </summary>
            public static readonly Kategorien CategoryIdInvalid = new Kategorien(21004, "CategoryIdInvalid",
                "Die übergebene ID der Kategorie scheint ungültig zu sein.<br>Bitte lassen Sie Ihren ServicePartner die Shopkategorie im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter",
                new Link("http://help.example/ticketerstellen"), true);

            /// <summary>
            /// lookup false and no description, so this instance is registered under no code and no
            /// message.
            /// </summary>
            public static readonly Kategorien CategoryIdIsMissing = new Kategorien(210015, "CategoryIdIsMissing", false);

            /// <summary>
            /// Explicit MarketplaceError with description; the text explains that stripped
            /// characters or shortened names can make two categories collide.
            /// </summary>
            public static readonly Kategorien CategoryAlreadyExists = new Kategorien(21006, "CategoryAlreadyExists", ErrorValue.MarketplaceError,
                "Eine Kategorie mit dem gleichen Namen existiert bereits.<br>Ggf. hat unicorn Sonderzeichen entfernt (z.B. HTML) oder zu lange Kategorienamen gekürzt, sodass jetzt 2 oder mehr Kategorien den gleichen Namen erhalten haben.<br>Bitte bennen Sie solche möglichen Kategorien in der Wawi um.", true);

            /// <summary>
            /// Category descriptions are not allowed here.
            /// </summary>
            public static readonly Kategorien CategoryDescriptionNotAllowed = new Kategorien(21007, "CategoryDescriptionNotAllowed",
                "Der Marktplatz erlaubt keine Kategoriebeschreibungen. Bitte entfernen Sie diese in der Wawi.", true);

            /// <summary>
            /// The category description is invalid or holds invalid characters.
            /// </summary>
            public static readonly Kategorien CategoryDescriptionInvalid = new Kategorien(21008, "CategoryDescriptionInvalid",
                "Die Kategoriebeschreibung ist ungültig oder enthält ungültige Zeichen.", true);

            /// <summary>
            /// The marketplace requires a category description.
            /// </summary>
            public static readonly Kategorien CategoryDescriptionIsMissing = new Kategorien(21009, "CategoryDescriptionIsMissing",
                "Die Kategoriebeschreibung fehlt. Der Marktplatz benötigt jedoch zwingend eine Kategoriebeschreibung.", true);

            /// <summary>
            /// Code, message and lookup true only: registered, no description.
            /// </summary>
            public static readonly Kategorien ParentCategoryNotSupported = new Kategorien(21010, "ParentCategoryNotSupported", true);

            /// <summary>
            /// Description plus ticket link; its text is the same as ParentCategoryIsMissing
            /// (21013).
            /// </summary>
            public static readonly Kategorien ParentCatgoryNotFound = new Kategorien(21011, "ParentCatgoryNotFound",
                "Die Oberkategorie der Kategorie wurde nicht gefunden oder fehlt.<br>Bitte lassen Sie Ihren ServicePartner die Shopkategorie im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter",
                new Link("http://help.example/ticketerstellen"), true);

            /// <summary>
            /// Description only; the parent category seems invalid.
            /// </summary>
            public static readonly Kategorien ParentCategoryInvalid = new Kategorien(21012, "ParentCategoryInvalid",
                "Die Oberkategorie scheint ungültig zu sein.", true);

            /// <summary>
            /// Same text and link as ParentCatgoryNotFound; code and message keep them apart.
            /// </summary>
            public static readonly Kategorien ParentCategoryIsMissing = new Kategorien(21013, "ParentCategoryIsMissing",
                "Die Oberkategorie der Kategorie wurde nicht gefunden oder fehlt.<br>Bitte lassen Sie Ihren ServicePartner die Shopkategorie im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter",
                new Link("http://help.example/ticketerstellen"), true);

            /// <summary>
            /// Depth or breadth limit of the category tree reached.
            /// </summary>
            public static readonly Kategorien MaxNestingLevelRechead = new Kategorien(21014, "MaxNestingLevelRechead",
                "Die maximale Anzahl an Unterkategorien oder parallelen Kategorien, bzw. die maximale Tiefe des Kategoriebaums wurde für diesen Marktplatz erreicht.<br>Für weitere Informationen wenden Sie sich an den Händlerservice des Marktplatzes.", true);

            /// <summary>
            /// Description plus ticket link; the category was not found.
            /// </summary>
            public static readonly Kategorien CategoryNotFound = new Kategorien(21015, "CategoryNotFound",
                "Die Kategorie konnte nicht gefunden werden.<br>Bitte lassen Sie Ihren ServicePartner die Shopkategorie im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter help.example/kdcenter",
                new Link("http://help.example/ticketerstellen"), true);

            /// <summary>
            /// Explicit MarketplaceError but lookup false: never registered, no description.
            /// </summary>
            public static readonly Kategorien CategoryNoIsNotUnique = new Kategorien(21016, "CategoryNoIsNotUnique", ErrorValue.MarketplaceError, false);

            /// <summary>
            /// Same shape as CategoryNoIsNotUnique: unregistered, no description.
            /// </summary>
            public static readonly Kategorien CategoryWasSuppressed = new Kategorien(21017, "CategoryWasSuppressed", ErrorValue.MarketplaceError, false);

            /// <summary>
            /// Explicit type with description; the text names 30 sibling or child categories as the
            /// limit and suggests a separate tree marked as root category.
            /// </summary>
            public static readonly Kategorien Only30SubcategoriesAllowed = new Kategorien(21018, "Only30SubcategoriesAllowed", ErrorValue.MarketplaceError,
                "Der Marktplatz unterstütz maximal 30 parallele Kategorien auf einem Level / einer Ebene, bzw. maximal 30 Unterkategorien einer Kategorie.<br>Bitte stellen Sie Ihren Kategoriebaum entsprechend um, bzw. legen einen eigenen Kategoriebaum für diesen Marktplatz an, den Sie danach in unicorn 2 als Wurzelkategorie kennzeichnen können.", true);

            /// <summary>
            /// A non-empty category cannot be deleted; links must be removed by hand.
            /// </summary>
            public static readonly Kategorien CategoryMustBeEmpty = new Kategorien(21019, "CategoryMustBeEmpty",
                "Die Shopkategorie kann nicht gelöscht werden, da sie nicht leer ist.<br>Bitte löschen Sie alle Artikelverknüpfungen (bzw. Artikel) der Kategorie im Marktplatz von Hand.", true);

            /// <summary>
            /// Unregistered, with no description.
            /// </summary>
            public static readonly Kategorien CategoryTryLaterAgain = new Kategorien(21020, "CategoryTryLaterAgain", ErrorValue.MarketplaceError, false);

            /// <summary>
            /// Catch-all 21999 with explicit MarketplaceError and no description.
            /// </summary>
            public static readonly Kategorien UnknownCategoryKategorien = new Kategorien(21999, "UnknownCategoryKategorien", ErrorValue.MarketplaceError, true);


            /// <summary>
            /// Seven pass-through constructors, each calling the ItemError overload with the same
            /// argument list.
            /// </summary>
            public Kategorien(int code, string message, bool lookup)
                : base(code, message, lookup) { }
            public Kategorien(int code, string message, string description, bool lookup)
                : base(code, message, description, lookup) { }
            public Kategorien(int code, string message, ErrorValue type, bool lookup)
                : base(code, message, type, lookup) { }
            public Kategorien(int code, string message, Link link, bool lookup)
                : base(code, message, link, lookup) { }
            public Kategorien(int code, string message, string description, Link link, bool lookup)
                : base(code, message, description, link, lookup) { }
            public Kategorien(int code, string message, ErrorValue type, string description, bool lookup)
                : base(code, message, type, description, lookup) { }
            public Kategorien(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                : base(code, message, type, description, link, lookup) { }
        }
        /// <summary>
        /// Order errors, 31001 to 31023 and the catch-all 31999. Most entries pass a one-line
        /// description on the same line, which binds to the (code, message, description, lookup)
        /// path.
        /// </summary>
        public class Bestellungen : ItemError
        {
            /// <summary>
            /// Description only; orders are not supported at present.
            /// </summary>
            public static readonly Bestellungen OrderNotSupported = new Bestellungen(31001, "OrderNotSupported", "Es werden derzeit keine Bestellungen unterstützt.", true);

            /// <summary>
            /// The order status is not supported.
            /// </summary>
            public static readonly Bestellungen OrderStateNotSupported = new Bestellungen(31002, "OrderStateNotSupported", "Der Bestellstatus wird nicht unterstützt.", true);

            /// <summary>
            /// Explicit type and description: reaches ItemError(code, message, type, description,
            /// lookup).
            /// </summary>
            public static readonly Bestellungen OrderStateInvalid = new Bestellungen(31003, "OrderStateInvalid", ErrorValue.MarketplaceError, "Der Bestellstatus ist ungültig.", true);

            /// <summary>
            /// No order status was sent.
            /// </summary>
            public static readonly Bestellungen OrderStateIsMissing = new Bestellungen(31004, "OrderStateIsMissing", "Es wurde keine Bestellstatus übermittelt.", true);

            /// <summary>
            /// The text asks the user to update the order on the marketplace by hand.
            /// </summary>
            public static readonly Bestellungen OrderIdInvalid = new Bestellungen(31005, "OrderIdInvalid", "Die übermittelte Bestellnummer ist ungültig. Bitte updaten Sie die Bestellung von Hand im Marktplatz.", true);

            /// <summary>
            /// Same manual-update remedy, for a missing order number.
            /// </summary>
            public static readonly Bestellungen OrderIdIsMissing = new Bestellungen(31006, "OrderIdIsMissing", "Es wurde keine Bestellnummer übermittelt. Bitte updaten Sie die Bestellung von Hand im Marktplatz.", true);

            /// <summary>
            /// Same manual-update remedy, for an order that was not found.
            /// </summary>
            public static readonly Bestellungen OrderNotFound = new Bestellungen(31007, "OrderNotFound", "Die Bestellung wurde nicht gefunden. Bitte updaten Sie die Bestellung von Hand im Marktplatz.", true);

            /// <summary>
            /// Explicit type: the order and its status can no longer be changed.
            /// </summary>
            public static readonly Bestellungen OrderIsntEditable = new Bestellungen(31008, "OrderIsntEditable", ErrorValue.MarketplaceError, "Die Bestellung (und ihr Status) ist nicht mehr veränderbar.", true);

            /// <summary>
            /// Already marked as sent.
            /// </summary>
            public static readonly Bestellungen OrderAlreadySent = new Bestellungen(31009, "OrderAlreadySent", "Die Bestellung wurde bereits auf versendet gesetzt.", true);

            /// <summary>
            /// Already cancelled.
            /// </summary>
            public static readonly Bestellungen OrderAlreadyCancelled = new Bestellungen(31010, "OrderAlreadyCancelled", "Die Bestellung wurde bereits storniert.", true);

            /// <summary>
            /// Tracking transfer is not supported, or not for this carrier.
            /// </summary>
            public static readonly Bestellungen TrackingNotSupported = new Bestellungen(31011, "TrackingNotSupported", "Die Übermittlung der TrackingInformationen wird derzeit (bzw. bei diesem Logistiker) nicht unterstützt.", true);

            /// <summary>
            /// Carrier, tracking number or tracking URL is invalid.
            /// </summary>
            public static readonly Bestellungen TrackingInvalid = new Bestellungen(31012, "TrackingInvalid", "Die Trackinginformationen (Logistiker / TrackingNr / TrackingURL) sind ungültig.", true);

            /// <summary>
            /// The marketplace requires tracking information.
            /// </summary>
            public static readonly Bestellungen TrackingIsMissing = new Bestellungen(31013, "TrackingIsMissing", "Es wurden keine Trackinginformationen übermittelt, der Marktplatz benötigt diese jedoch.", true);

            /// <summary>
            /// Partial shipments are not supported.
            /// </summary>
            public static readonly Bestellungen PartialSendingNotSupported = new Bestellungen(31014, "PartialSendingNotSupported", "Der Marktplatz / Shop / Logistiker unterstützt keine Teillieferungen.", true);

            /// <summary>
            /// Download items cannot be shipped.
            /// </summary>
            public static readonly Bestellungen ArticleIsDownload = new Bestellungen(31015, "ArticleIsDownload", "Ein Versand ist für diesen Artikel oder einen Artikel der Bestellung nicht möglich, da es sich um einen Downloadartikel handelt (bzw. dieser als solcher gekennzeichnet ist).", true);

            /// <summary>
            /// Explicit type; cancelling is blocked until a deadline passes, per the text.
            /// </summary>
            public static readonly Bestellungen OrderCancelIsToEarly = new Bestellungen(31016, "OrderCancelIsToEarly", ErrorValue.MarketplaceError,
                "Die Bestellung kann jetzt noch nicht storniert werden, da eine entsprechende Frist noch nicht abgelaufen ist.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um die Frist zu erfahren und ggf. eine Stornierung dort zu erwirken.", true);

            /// <summary>
            /// Explicit type; a return requires the order to be marked as sent first.
            /// </summary>
            public static readonly Bestellungen ReturnNotPossibleBecauseOrderNotSent = new Bestellungen(31017, "ReturnNotPossibleBecauseOrderNotSent", ErrorValue.MarketplaceError,
                "Eine Retoure kann nicht übermittelt werden, da die Bestellung noch nicht versendet wurde, bzw. noch nicht als versendet im Marktplatz gekennzeichnet wurde.<br>Bitte setzten Sie die Bestellung manuell auf Versendet im Marktplatz und anschließend auf Retourniert.", true);

            /// <summary>
            /// The order already has the requested status.
            /// </summary>
            public static readonly Bestellungen OrderStateAlreadySet = new Bestellungen(31018, "OrderStateAlreadySet", "Die Bestellung hat bereits diesen Status (bezahlt / teilversendet / versendet / retourniert / storniert).", true);

            /// <summary>
            /// At least one product of the order no longer exists.
            /// </summary>
            public static readonly Bestellungen ProductNotfound = new Bestellungen(31019, "ProductNotfound", "Mindestens eines der Produkte der Bestellung konnte nicht mehr gefunden werden. Bitte ändern Sie den gewünschten Status der Bestellung von Hand im Marktplatz.", true);

            /// <summary>
            /// Already marked as paid.
            /// </summary>
            public static readonly Bestellungen OrderAlreadyPaid = new Bestellungen(31020, "OrderAlreadyPaid", "Die Bestellung wurde bereits als bezahlt gekennzeichnet.", true);

            /// <summary>
            /// Already marked as sent.
            /// </summary>
            public static readonly Bestellungen ProductAlreadySent = new Bestellungen(31021, "ProductAlreadySent", "Die Bestellung wurde bereist als versendet gekennzeichnet.", true);

            /// <summary>
            /// Explicit type; marking as sent is blocked until a deadline passes.
            /// </summary>
            public static readonly Bestellungen OrderSentIsToEarly = new Bestellungen(31022, "OrderSentIsToEarly", ErrorValue.MarketplaceError,
                "Die Bestellung kann jetzt noch nicht versendet werden, da eine entsprechende Frist noch nicht abgelaufen ist.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um die Frist zu erfahren und ggf. eine Versandkennzeichnung dort zu erwirken.", true);

            /// <summary>
            /// A cancelled order cannot be sent.
            /// </summary>
            public static readonly Bestellungen SentNotPossibleBecauseOrderCancelled = new Bestellungen(31023, "SentNotPossibleBecauseOrderCancelled", "Die Bestellung kann nicht versendet werden, da sie bereits storniert wurde.", true);

            /// <summary>
            /// Catch-all 31999 with explicit MarketplaceError and no description.
            /// </summary>
            public static readonly Bestellungen UnknownOrderBestellungen = new Bestellungen(31999, "UnknownOrderBestellungen", ErrorValue.MarketplaceError, true);


            /// <summary>
            /// Seven pass-through constructors, each calling the ItemError overload with the same
            /// argument list.
            /// </summary>
            public Bestellungen(int code, string message, bool lookup)
                : base(code, message, lookup) { }
            public Bestellungen(int code, string message, string description, bool lookup)
                : base(code, message, description, lookup) { }
            public Bestellungen(int code, string message, ErrorValue type, bool lookup)
                : base(code, message, type, lookup) { }
            public Bestellungen(int code, string message, Link link, bool lookup)
                : base(code, message, link, lookup) { }
            public Bestellungen(int code, string message, string description, Link link, bool lookup)
                : base(code, message, description, link, lookup) { }
            public Bestellungen(int code, string message, ErrorValue type, string description, bool lookup)
                : base(code, message, type, description, lookup) { }
            public Bestellungen(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                : base(code, message, type, description, link, lookup) { }
        }
        /// <summary>
        /// Shipping-class errors, 41001 to 41003 and the catch-all 41999.
        /// </summary>
        public class Versandklassen : ItemError
        {
            /// <summary>
            /// Description only; Type defaulted by ItemError.
            /// </summary>
            public static readonly Versandklassen ShippingClassNotSupported = new Versandklassen(41001, "ShippingClassNotSupported", "Die Versandklasse wird nicht unterstützt.", true);

            /// <summary>
            /// Description only; the shipping class was not found.
            /// </summary>
            public static readonly Versandklassen ShippingClassNotFound = new Versandklassen(41002, "ShippingClassNotFound", "Die Versandklasse wurde nicht gefunden.", true);

            /// <summary>
            /// The text explains how to set a special age-checked shipping class per item in the
            /// configuration interface.
            /// </summary>
            public static readonly Versandklassen ShippingClassForFsk18NotFound = new Versandklassen(41003, "ShippingClassForFsk18NotFound",
                "Dieser Artikel benötigt einen Versandklasse für den Spezialversand ab 18 (mit Identitätsprüfung).<br>Bitte öffnen Sie die unicorn 2 Konfigurationsoberfläche, suchen Sie den betreffenden Artikel für den Shop raus und öffnen Sie die Artikeldetails per Doppelklick. Hier können Sie gesonderte (in dem Fall Spezialversand ab 18) Versandklassen und -kosten für einzelne Artikel hinterlegen (alternativ geht dies auch per Funktionsattribut).", true);

            /// <summary>
            /// Catch-all 41999 with explicit MarketplaceError and no description.
            /// </summary>
            public static readonly Versandklassen UnknownShippingClassError = new Versandklassen(41999, "UnknownShippingClassError", ErrorValue.MarketplaceError, true);


            /// <summary>
            /// Seven pass-through constructors, each calling the ItemError overload with the same
            /// argument list.
            /// </summary>
            public Versandklassen(int code, string message, bool lookup)
                : base(code, message, lookup) { }
            public Versandklassen(int code, string message, string description, bool lookup)
                : base(code, message, description, lookup) { }
            public Versandklassen(int code, string message, ErrorValue type, bool lookup)
                : base(code, message, type, lookup) { }
            public Versandklassen(int code, string message, Link link, bool lookup)
                : base(code, message, link, lookup) { }
            public Versandklassen(int code, string message, string description, Link link, bool lookup)
                : base(code, message, description, link, lookup) { }
            public Versandklassen(int code, string message, ErrorValue type, string description, bool lookup)
                : base(code, message, type, description, lookup) { }
            public Versandklassen(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                : base(code, message, type, description, link, lookup) { }
        }

        /// <summary>
        /// General errors at 59001 to 59012 and 59999, and base class of Authentifizierung (51xxx),
        /// Kommunikation (52xxx) and Format (53xxx). Reading a Sonstiges field builds only
        /// Sonstiges's own instances and not those of its subclasses, which is why GetFromId
        /// touches each of them separately.
        /// </summary>
        public class Sonstiges : ItemError
        {
            #region instance
			/// <summary>
			/// Code, message and lookup only: registered, Type MarketplaceError, no description.
			/// </summary>
			public static readonly Sonstiges InternalSonstiges = new Sonstiges(59001, "InternalSonstiges", true);

			/// <summary>
			/// Same shape as InternalSonstiges.
			/// </summary>
			public static readonly Sonstiges UnknownWarning = new Sonstiges(59002, "UnknownWarning", true);

			/// <summary>
			/// Same shape; distinct from Unknown (59999) by code and message.
			/// </summary>
			public static readonly Sonstiges UnknownSonstiges = new Sonstiges(59003, "UnknownSonstiges", true);

			/// <summary>
			/// Description only; no search term was given.
			/// </summary>
			public static readonly Sonstiges NeedleMissing = new Sonstiges(59004, "NeedleMissing", "Es wurde kein Suchbegriff übergeben.", true);

            /// <summary>
            /// Also the Sonstiges field GetFromMessage reads; GetFromId reads Unknown instead, and
            /// either read initializes the whole class.
            /// </summary>
            public static readonly Sonstiges OrderMissing = new Sonstiges(59005, "OrderMissing", "Es wurde keine Bestellung übergeben.", true);

            /// <summary>
            /// The field to search by is invalid here.
            /// </summary>
            public static readonly Sonstiges SearchFieldIsInvalid = new Sonstiges(59006, "SearchFieldIsInvalid", "Die Eigenschaft nach der gesucht werden soll, ist hier ungültig.", true);

            /// <summary>
            /// The order passed is invalid.
            /// </summary>
            public static readonly Sonstiges OrderIsInvalid = new Sonstiges(59007, "OrderIsInvalid", "Die Bestellung ist nicht gültig.", true);

            /// <summary>
            /// The search term is invalid.
            /// </summary>
            public static readonly Sonstiges NeedleIsInvalid = new Sonstiges(59008, "NeedleIsInvalid", "Der Suchbegriff ist nicht gültig.", true);

            /// <summary>
            /// The text describes the error as arising while items are sorted out by fixed rules.
            /// </summary>
            public static readonly Sonstiges ErrorOnAsserting = new Sonstiges(59009, "ErrorOnAsserting", "Es gab einen Fehler beim Asserting (aussortieren von Artikeln / Regeln durch fest definierte Regeln, z.B. vom Marktplatz)", true);

            /// <summary>
            /// The connected system's version is too old.
            /// </summary>
            public static readonly Sonstiges WawiVersionTooOld = new Sonstiges(59010, "WawiVersionTooOld", "Die Version der angebundenen Wawi ist zu alt.", true);

            /// <summary>
            /// The connected system's version is too new.
            /// </summary>
            public static readonly Sonstiges WawiVersionTooNew = new Sonstiges(59011, "WawiVersionTooNew", "Die Version der angebundenen Wawi ist zu neu.", true);

            /// <summary>
            /// lookup false, no description: never registered.
            /// </summary>
            public static readonly Sonstiges CouldNotGenerateRequest = new Sonstiges(59012, "CouldNotGenerateRequest", false);

            /// <summary>
            /// Catch-all at 59999; also the field GetFromId reads to make Sonstiges build its
            /// instances.
            /// </summary>
            public static readonly Sonstiges Unknown = new Sonstiges(59999, "Unknown", true);
            #endregion

            /// <summary>
            /// Seven constructors forwarding to ItemError; the nested Authentifizierung,
            /// Kommunikation and Format classes call these in turn, so their chains are two steps
            /// long.
            /// </summary>
            public Sonstiges(int code, string message, bool lookup)
                : base(code, message, lookup) { }
            public Sonstiges(int code, string message, string description, bool lookup)
                : base(code, message, description, lookup) { }
            public Sonstiges(int code, string message, ErrorValue type, bool lookup)
                : base(code, message, type, lookup) { }
            public Sonstiges(int code, string message, Link link, bool lookup)
                : base(code, message, link, lookup) { }
            public Sonstiges(int code, string message, string description, Link link, bool lookup)
                : base(code, message, description, link, lookup) { }
            public Sonstiges(int code, string message, ErrorValue type, string description, bool lookup)
                : base(code, message, type, description, lookup) { }
            public Sonstiges(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                : base(code, message, type, description, link, lookup) { }

            /// <summary>
            /// Access and account errors, 51001 to 51025. Unlike most groups, this one has no x999
            /// catch-all.
            /// </summary>
            public class Authentifizierung : Sonstiges
            {
                /// <summary>
                /// Description plus link; API key, user name, password and token each get a missing
                /// and an invalid entry sharing one help link per pair.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung ApiKeyMissing = new Sonstiges.Authentifizierung(51001, "ApiKeyMissing",
                    "Die Zugangsdaten (API Key) zum Marktplatz fehlen.<br>Bitte tragen Sie diese in der unicorn 2 Konfigurationsoberfläche ein.",
                    new Link("http://help.example/error51001"), true);

                /// <summary>
                /// Shares its link with ApiKeyMissing.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung ApiKeyInvalid = new Sonstiges.Authentifizierung(51002, "ApiKeyInvalid",
                    "Die Zugangsdaten (API Key) zum Marktplatz sind ungültig, bzw. nicht mehr gültig.<br>Bitte erzeugen Sie neue Zugangsdaten (API Key) und tragen Sie diese in der unicorn 2 Konfigurationsoberläche ein",
                    new Link("http://help.example/error51001"), true);

                /// <summary>
                /// The text says the daily request limit will reset and no action is needed.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung ApiKeyExhaustedToday = new Sonstiges.Authentifizierung(51003, "ApiKeyExhaustedToday",
                    "Das Limit an API Anfragen ist für diesen Tag erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Tag ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für tägliche API Anfragen hochsetzen zu lassen.", true);

                /// <summary>
                /// The overall request limit is used up; the user must ask the marketplace.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung ApiKeyExhaustedGeneral = new Sonstiges.Authentifizierung(51004, "ApiKeyExhaustedGeneral",
                    "Das Limit für API Anfragen ist für diesen Händeraccount erschöpft.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit erneut freischalten zu lassen.", true);

                /// <summary>
                /// The key lacks the rights it needs.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung ApiKeyHasntRights = new Sonstiges.Authentifizierung(51005, "ApiKeyHasntRights",
                    "Die Zugangsdaten (API Key) haben nicht die benötigten Rechte.<br>Bitte loggen Sie sich in Ihren Händleraccount im Marktplatz ein und vergeben Sie für die Zugangsdaten (API Key) alle Rechte.", true);

                /// <summary>
                /// The key was blocked by the marketplace.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung ApiKeyIsBlocked = new Sonstiges.Authentifizierung(51006, "ApiKeyIsBlocked",
                    "Die Zugangsdaten (API Key) wurden vom Marktplatz gesperrt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um wieder freigeschaltet zu werden.", true);

                /// <summary>
                /// Description plus link, pair partner of UsernameInvalid.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung UsernameMissing = new Sonstiges.Authentifizierung(51007, "UsernameMissing",
                    "Die Zugangsdaten, speziell der Benutzername, zum Marktplatz fehlen.<br>Bitte tragen Sie diese in der unicorn 2 Konfigurationsoberfläche ein.",
                    new Link("http://help.example/error51007"), true);

                /// <summary>
                /// Shares its link with UsernameMissing.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung UsernameInvalid = new Sonstiges.Authentifizierung(51008, "UsernameInvalid",
                    "Die Zugangsdaten, speziell der Benutzername, zum Marktplatz sind ungültig, bzw. nicht mehr gültig.<br>Bitte überprüfen Sie den Benutzernamen und tragen diesen in der unicorn 2 Konfigurationsoberfläche ein.",
                    new Link("http://help.example/error51007"), true);

                /// <summary>
                /// The user lacks the rights it needs.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung UserHasntRights = new Sonstiges.Authentifizierung(51009, "UserHasntRights",
                    "Die Zugangsdaten / der Benutzer haben nicht die benötigten Reche.<br>Bitte loggen Sie sich in Ihren Händleraccount im Marktplatz ein und vergeben Sie für die Zugangsdaten alle Rechte.", true);

                /// <summary>
                /// The user was blocked.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung UserIsBlocked = new Sonstiges.Authentifizierung(51010, "UserIsBlocked",
                    "Die Zugangsdaten / der Benutzer wurden vom Marktplatz gesperrt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um wieder freigeschaltet zu werden.", true);

                /// <summary>
                /// Description plus link, pair partner of PasswordInvalid.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung PasswordMissing = new Sonstiges.Authentifizierung(51011, "PasswordMissing",
                    "Die Zugangsdaten, speziell das Passwort, zum Marktplatz fehlen.<br>Bitte tragen Sie diese in der unicorn 2 Konfigurationsoberfläche ein.",
                    new Link("http://help.example/error51011"), true);

                /// <summary>
                /// Shares its link with PasswordMissing.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung PasswordInvalid = new Sonstiges.Authentifizierung(51012, "PasswordInvalid",
                    "Die Zugangsdaten, speziell das Passwort, zum Marktplatz sind ungültig, bzw. nicht mehr gültig.<br>Bitte überprüfen Sie das Passwort, bzw. vergeben Sie ein neues und tragen dies in der unicorn 2 Konfigurationsoberfläche ein.",
                    new Link("http://help.example/error51011"), true);

                /// <summary>
                /// Description plus link, pair partner of TokenInvalid.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung TokenMissing = new Sonstiges.Authentifizierung(51013, "TokenMissing",
                    "Die Zugangsdaten (Token) zum Marktplatz fehlen.<br>Bitte erzeugen Sie ein neues Token und tragen dies in der unicorn 2 Konfigurationsoberfläche ein.",
                    new Link("http://help.example/error51013"), true);

                /// <summary>
                /// The text includes the expired-token case.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung TokenInvalid = new Sonstiges.Authentifizierung(51014, "TokenInvalid",
                    "Die Zugangsdaten (Token) zum Marktplatz sind ungültig, bzw. nicht mehr gültig (abgelaufenes Token).<br>Bitte loggen Sie sich in die unicorn 2 Konfigurationsoberfläche ein und erzeugen Sie ein neues Token",
                    new Link("http://help.example/error51013"), true);

                /// <summary>
                /// Token twin of ApiKeyExhaustedToday, with the same text.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung TokenExhaustedToday = new Sonstiges.Authentifizierung(51015, "TokenExhaustedToday",
                    "Das Limit an API Anfragen ist für diesen Tag erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Tag ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für tägliche API Anfragen hochsetzen zu lassen.", true);

                /// <summary>
                /// Token twin of ApiKeyExhaustedGeneral.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung TokenExhaustedGeneral = new Sonstiges.Authentifizierung(51016, "TokenExhaustedGeneral",
                    "Das Limit für API Anfragen ist für diesen Händeraccount erschöpft.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit erneut freischalten zu lassen.", true);

                /// <summary>
                /// The token lacks the rights it needs.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung TokenHasntRights = new Sonstiges.Authentifizierung(51017, "TokenHasntRights",
                    "Die Zugangsdaten (Token) haben nicht die benötigten Rechte.<br>Bitte loggen Sie sich in Ihren Händleraccount im Marktplatz ein und vergeben Sie für die Zugangsdaten (Token) alle Rechte.", true);

                /// <summary>
                /// The token was blocked.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung TokenIsBlocked = new Sonstiges.Authentifizierung(51018, "TokenIsBlocked",
                    "Die Zugangsdaten (Token) wurden vom Marktplatz gesperrt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um wieder freigeschaltet zu werden.", true);

                /// <summary>
                /// The merchant account was not found.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung MerchantNotFound = new Sonstiges.Authentifizierung(51019, "MerchantNotFound",
                    "Der Händleraccount wurde nicht gefunden.<br>Bitte überprüfen Sie die eingegebenen Zugangsdaten in der unicorn 2 Konfigurationsoberfläche und korrigieren Sie diese ggf.. Sollten die Zugangsdaten hier stimmen, wenden Sie sich bitte an den Händlerservice des Marktplatzes.", true);

                /// <summary>
                /// The merchant account was blocked.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung MerchantIsBlocked = new Sonstiges.Authentifizierung(51020, "MerchantIsBlocked",
                    "Der Händleraccount wurde vom Marktplatz gesperrt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzs um wieder freigeschaltet zu werden.", true);

                /// <summary>
                /// The merchant account lacks rights.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung MerchantHasntRights = new Sonstiges.Authentifizierung(51021, "MerchantHasntRights",
                    "Der Händleraccount hat nicht genügend Rechte.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um alle benötigten Rechte zu erhalten.", true);

                /// <summary>
                /// The merchant shop was not found.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung ShopNotFound = new Sonstiges.Authentifizierung(51022, "ShopNotFound",
                    "Der Händlershop wurde nicht gefunden.<br>Bitte überprüfen Sie die eingegebenen Zugangsdaten in der unicorn 2 Konfigurationsoberfläche und korrigieren Sie diese ggf. Sollten die Zugangsdaten hier jedoch stimmen, wenden Sie sich bitte an den Händlerservice des Marktplatzes.", true);

                /// <summary>
                /// The merchant shop was blocked.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung ShopIsBlocked = new Sonstiges.Authentifizierung(51023, "ShopIsBlocked",
                    "Der Händlershop wurde vom Marktplatz gesperrt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzs um den Shop wieder freigeschalten zu lassen.", true);

                /// <summary>
                /// The merchant shop lacks rights.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung ShopHasntRights = new Sonstiges.Authentifizierung(51024, "ShopHasntRights",
                    "Der Händlershop hat nicht genügend Rechte.<br><br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um alle benötigten Rechte zu erhalten.", true);

                /// <summary>
                /// General invalid-credentials case.
                /// </summary>
                public static readonly Sonstiges.Authentifizierung CredentialsInvalid = new Sonstiges.Authentifizierung(51025, "CredentialsInvalid",
                    "Die Zugangsdaten sind nicht gültig.<br>Bitte überprüfen Sie die Zugangsdaten in der unicorn 2 Konfigurationsoberfläche und korrigieren Sie diese ggf.. Sollten die Zugangsdaten hier jedoch stimmen, wenden Sie sich bitte an den Händlerservice des Marktplatzes.", true);

                /// <summary>
                /// Constructors forwarding to the matching Sonstiges overloads, which forward to
                /// ItemError.
                /// </summary>
                public Authentifizierung(int code, string message, bool lookup)
                    : base(code, message, lookup) { }
                public Authentifizierung(int code, string message, string description, bool lookup)
                    : base(code, message, description, lookup) { }
                public Authentifizierung(int code, string message, ErrorValue type, bool lookup)
                    : base(code, message, type, lookup) { }
                public Authentifizierung(int code, string message, Link link, bool lookup)
                    : base(code, message, link, lookup) { }
                public Authentifizierung(int code, string message, string description, Link link, bool lookup)
                    : base(code, message, description, link, lookup) { }
                public Authentifizierung(int code, string message, ErrorValue type, string description, bool lookup)
                    : base(code, message, type, description, lookup) { }
                public Authentifizierung(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                    : base(code, message, type, description, link, lookup) { }
            }
            /// <summary>
            /// API communication errors, 52001 to 52017, with no x999 catch-all.
            /// </summary>
            public class Kommunikation : Sonstiges
            {
                /// <summary>
                /// Same text as ApiKeyExhaustedGeneral, under a separate code and message.
                /// </summary>
                public static readonly Sonstiges.Kommunikation ApiLimitReached = new Sonstiges.Kommunikation(52001, "ApiLimitReached",
                    "Das Limit für API Anfragen ist für diesen Händeraccount erschöpft.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit erneut freischalten zu lassen.", true);

                /// <summary>
                /// Daily limit; same text as ApiKeyExhaustedToday.
                /// </summary>
                public static readonly Sonstiges.Kommunikation DailyApiLimitReached = new Sonstiges.Kommunikation(52002, "DailyApiLimitReached",
                    "Das Limit an API Anfragen ist für diesen Tag erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Tag ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für tägliche API Anfragen hochsetzen zu lassen.", true);

                /// <summary>
                /// Weekly limit; the text says the shop is synced again the next week.
                /// </summary>
                public static readonly Sonstiges.Kommunikation WeeklyApiLimitReached = new Sonstiges.Kommunikation(52003, "WeeklyApiLimitReached",
                    "Das Limit an API Anfragen ist für diese Woche erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab der nächsten Woche ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für wöchentliche API Anfragen hochsetzen zu lassen.", true);

                /// <summary>
                /// Monthly limit; same pattern as the weekly entry.
                /// </summary>
                public static readonly Sonstiges.Kommunikation MonthlyApiLimitReached = new Sonstiges.Kommunikation(52004, "MonthlyApiLimitReached",
                    "Das Limit an API Anfragen ist für diesen Monat erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Monat ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für monatliche API Anfragen hochsetzen zu lassen.", true);

                /// <summary>
                /// Description plus ticket link; the called API method was not found.
                /// </summary>
                public static readonly Sonstiges.Kommunikation ApiMethodNotFound = new Sonstiges.Kommunikation(52005, "ApiMethodNotFound",
                    "Die von unicorn 2 aufgerufene API Methode wurde nicht gefunden.<br>Bitte erstellen Sie in ein Ticket hierzu in unserem Kundencenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Same remedy, for an invalid method.
                /// </summary>
                public static readonly Sonstiges.Kommunikation ApiMethodNotValid = new Sonstiges.Kommunikation(52006, "ApiMethodNotValid",
                    "Die von unicorn 2 aufgerufene API Methode ist ungültig.<br>Bitte erstellen Sie in ein Ticket hierzu in unserem Kundencenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Same remedy, for a method without rights.
                /// </summary>
                public static readonly Sonstiges.Kommunikation ApiMethodHasntRights = new Sonstiges.Kommunikation(52007, "ApiMethodHasntRights",
                    "Die von unicorn 2 aufgerufene API Methode hat nicht genügend Rechte.<br>Bitte erstellen Sie in ein Ticket hierzu in unserem Kundencenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// Code, message and lookup only: registered with no description.
                /// </summary>
                public static readonly Sonstiges.Kommunikation IpNotValid = new Sonstiges.Kommunikation(52008, "IpNotValid", true);

                /// <summary>
                /// The text treats internal API errors as short-lived and self-resolving.
                /// </summary>
                public static readonly Sonstiges.Kommunikation ApiInternalError = new Sonstiges.Kommunikation(52009, "ApiInternalError",
                    "Die API ds Marktplatzes hatte einen internen Fehler bei der Bearbeitung der Anfrage.<br>In der Regel geschieht dies durch kurzfristige Arbeiten an der API durch den Marktplatz - diese Fehler bedürfen keiner weiterer Aktion und lösen sich von selbst.", true);

                /// <summary>
                /// Message spelled as written ("Missung"); lookup by message must use this
                /// spelling.
                /// </summary>
                public static readonly Sonstiges.Kommunikation ParameterIsMissung = new Sonstiges.Kommunikation(52010, "ParameterIsMissung",
                    "Die von unicorn 2 aufgerufene API Methode hat nicht alle benötigten Parameter erhalten.<br>Bitte erstellen Sie in ein Ticket hierzu in unserem Kundencenter.",
                    new Link("http://help.example/ticketerstellen"), true);

                /// <summary>
                /// The only entry in this catalog typed ErrorValue.MarketplaceAssert; every other
                /// instance is MarketplaceError, explicitly or by default.
                /// </summary>
                public static readonly Sonstiges.Kommunikation ParameterHasInvalidValue = new Sonstiges.Kommunikation(52011, "ParameterHasInvalidValue", ErrorValue.MarketplaceAssert,
                    "Ein übergebener Parameter hatte einen ungültigen Wert.<br>Bitte erstellen Sie in ein Ticket hierzu in unserem Kundencenter.",
                    new Link("http://help.example/ticketerstellen"), true);


                /// <summary>
                /// The text recommends a minimum connection speed and ping; the link goes to a
                /// public speed test.
                /// </summary>
                public static readonly Sonstiges.Kommunikation ApiAnswerResponseStateMissing = new Sonstiges.Kommunikation(52012, "ApiAnswerResponseStateMissing",
                    "Die API des Marktplatzes hat nicht oder nicht rechtzeitig geantwortet. Dies kann passieren, wenn zur Zeit sehr viele Anfragen an die API gesendet werden (von vielen Händlern) oder aber Ihre Internetanbindung zu langsam ist. Wir empfehlen mindestens eine Internetverbindungsgeschwindigkeit ab DSL 6000 (besser: ab 16.000), bzw. einen vergleichbaren Upstream, sowie einen durchschnittlichen Ping zu deutschen Internetseiten von unter 50 ms",
                    new Link("http://speedtest-1.unitymedia.de"), true);

                /// <summary>
                /// Covers no answer, a late answer or an invalid answer; same speed advice and link
                /// as the previous entry.
                /// </summary>
                public static readonly Sonstiges.Kommunikation ApiAnswerInvalid = new Sonstiges.Kommunikation(52013, "ApiAnswerInvalid",
                    "Die API des Marktplatzes hat nicht oder nicht rechtzeitig geantwortet oder aber eine ungültige Antwort versendet. Dies kann passieren, wenn zur Zeit sehr viele Anfragen an die API gesendet werden (von vielen Händlern) oder an der API seitens des Marktplatzes gearbeitet wird. Ebenso kann es sein. dass Ihre Internetanbindung zu langsam ist. Wir empfehlen mindestens eine Internetverbindungsgeschwindigkeit ab DSL 6000 (besser: ab 16.000), bzw. einen vergleichbaren Upstream, sowie einen durchschnittlichen Ping zu deutschen Internetseiten von unter 50 ms",
                    new Link("http://speedtest-1.unitymedia.de"), true);

                /// <summary>
                /// Daily upload limit for CSV files.
                /// </summary>
                public static readonly Sonstiges.Kommunikation DailyCSVLimitReached = new Sonstiges.Kommunikation(52014, "DailyCSVLimitReached",
                    "Das Limit an CSV Uploads ist für diesen Tag erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Tag ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für tägliche CSV Uploads hochsetzen zu lassen.", true);

                /// <summary>
                /// lookup false, with a description saying the item was skipped for now and will be
                /// retried; reachable only through this field.
                /// </summary>
                public static readonly Sonstiges.Kommunikation NoProductsInRequest = new Sonstiges.Kommunikation(52015, "NoProductsInRequest",
                    "Der zu bearbeitende Artikel wurde aufgrund einer Regel, eines Asserts, etc. temporär übersprungen.<br>unicorn bearbeitet diesen Artikel zu einem späteren Zeitpunkt,<br>es ist nichts weiter zu beachten.",
                    false);
                
                /// <summary>
                /// The marketplace allows at most one new creation of the same item per 24 hours.
                /// </summary>
                public static readonly Sonstiges.Kommunikation ArtikelMaxUploadOncePerDay = new Sonstiges.Kommunikation(52016, "ArtikelMaxUploadOncePerDay",
					"Der hochzuladene Artikel wurde in den letzten 24h bereits 1x angelegt und wieder gelöscht<br>und der Marktplatz erlaubt maximal 1 Neuanlegung pro 24h", true);

				/// <summary>
				/// Listing credit is used up.
				/// </summary>
				public static readonly Sonstiges.Kommunikation CreditLimitExceedet = new Sonstiges.Kommunikation(52017, "CreditLimitExceedet",
					"Ihr Guthaben zur Listung beim Marktplatz ist aufgebraucht.<br>Bitte wenden Sie sich an den Händlersupport des Marktplatzes,<br>und lassen Sie Ihr Guthaben zum weiteren Listen wieder auffüllen.", true);

				
                /// <summary>
                /// Constructors forwarding to the matching Sonstiges overloads.
                /// </summary>
                public Kommunikation(int code, string message, bool lookup)
                    : base(code, message, lookup) { }
                public Kommunikation(int code, string message, string description, bool lookup)
                    : base(code, message, description, lookup) { }
                public Kommunikation(int code, string message, ErrorValue type, bool lookup)
                    : base(code, message, type, lookup) { }
                public Kommunikation(int code, string message, Link link, bool lookup)
                    : base(code, message, link, lookup) { }
                public Kommunikation(int code, string message, string description, Link link, bool lookup)
                    : base(code, message, description, link, lookup) { }
                public Kommunikation(int code, string message, ErrorValue type, string description, bool lookup)
                    : base(code, message, type, description, lookup) { }
                public Kommunikation(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                    : base(code, message, type, description, link, lookup) { }
            }
            /// <summary>
            /// Value-format errors, 53001 to 53014 and 53999; every entry passes a one-line
            /// description.
            /// </summary>
            public class Format : Sonstiges
            {
                #region instance
				/// <summary>
				/// Description only; Type defaulted through Sonstiges and ItemError.
				/// </summary>
				public static readonly Sonstiges.Format InvalidFormatInt = new Sonstiges.Format(53001, "InvalidFormatInt", "Die Zahl (int) hat ein ungültiges Format.", true);

                /// <summary>
                /// Float format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatFloat = new Sonstiges.Format(53002, "InvalidFormatFloat", "Die Kommazahl (float) hat ein ungültiges Format.", true);

                /// <summary>
                /// Double format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatDouble = new Sonstiges.Format(53003, "InvalidFormatDouble", "Die Kommazahl (double) hat ein ungültiges Format.", true);

                /// <summary>
                /// Decimal format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatDecimal = new Sonstiges.Format(53004, "InvalidFormatDecimal", "Die Kommazahl (decimal) hat ein ungültiges Format.", true);

                /// <summary>
                /// String format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatString = new Sonstiges.Format(53005, "InvalidFormatString", "Die Zeichenfolge (string) hat ein ungültiges Format.", true);

                /// <summary>
                /// Char format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatChar = new Sonstiges.Format(53006, "InvalidFormatChar", "Der Buchstabe (char) hat ein ungültiges Format.", true);

                /// <summary>
                /// Also the field GetFromId and GetFromMessage read to make Format build its
                /// instances.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatBoolean = new Sonstiges.Format(53007, "InvalidFormatBoolean", "Das Boolean hat ein ungültiges Format.", true);

                /// <summary>
                /// Date format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatDate = new Sonstiges.Format(53008, "InvalidFormatDate", "Das Datum (date) hat ein ungültiges Format.", true);

                /// <summary>
                /// Date-time format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatDateTime = new Sonstiges.Format(53009, "InvalidFormatDateTime", "Das Datum (datetime) hat ein ungültiges Format.", true);

                /// <summary>
                /// URL format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatUrl = new Sonstiges.Format(53010, "InvalidFormatUrl", "Die URL hat ein ungültiges Format.", true);

                /// <summary>
                /// XML format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatXml = new Sonstiges.Format(53011, "InvalidFormatXml", "Das XML hat ein ungültiges Format.", true);

                /// <summary>
                /// JSON format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatJson = new Sonstiges.Format(53012, "InvalidFormatJson", "Der JSON hat ein ungültiges Format.", true);

                /// <summary>
                /// SOAP request format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatSoap = new Sonstiges.Format(53013, "InvalidFormatSoap", "Der SOAP Request hat ein ungültiges Format.", true);

                /// <summary>
                /// Serialized-string format.
                /// </summary>
                public static readonly Sonstiges.Format InvalidFormatSerialized = new Sonstiges.Format(53014, "InvalidFormatSerialized", "Die serialisierte Zeichenfolge (serialized) hat ein ungültiges Format.", true);

				/// <summary>
				/// Catch-all 53999; unlike most catch-alls it carries a description.
				/// </summary>
				public static readonly Sonstiges.Format UnknownFormat = new Sonstiges.Format(53999, "UnknownFormat", "Ungültiges oder unbekanntes Format.", true);
				#endregion

                /// <summary>
                /// Constructors forwarding to the matching Sonstiges overloads.
                /// </summary>
                public Format(int code, string message, bool lookup)
                    : base(code, message, lookup) { }
                public Format(int code, string message, string description, bool lookup)
                    : base(code, message, description, lookup) { }
                public Format(int code, string message, ErrorValue type, bool lookup)
                    : base(code, message, type, lookup) { }
                public Format(int code, string message, Link link, bool lookup)
                    : base(code, message, link, lookup) { }
                public Format(int code, string message, string description, Link link, bool lookup)
                    : base(code, message, description, link, lookup) { }
                public Format(int code, string message, ErrorValue type, string description, bool lookup)
                    : base(code, message, type, description, lookup) { }
                public Format(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                    : base(code, message, type, description, link, lookup) { }
            }
        }
        /// <summary>
        /// Shipping-label and logistics errors, 61001 to 61016 and the catch-all 61999.
        /// </summary>
        public class Logistican : ItemError
        {
            /// <summary>
            /// Label creation was already cancelled; the text says an administrator can restart it.
            /// </summary>
            public static readonly Logistican VersandAlreadyCancelled = new Logistican(61001, "VersandAlreadyCancelled",
                "Die Versandlabelerzeugung wurde bereits abgebrochen.<br>Sie können in der Übersicht das Erzeugen als Administrator erneut anstoßen.", true);

            /// <summary>
            /// The label was already printed.
            /// </summary>
            public static readonly Logistican VersandAlreadyPrinted = new Logistican(61002, "VersandAlreadyPrinted",
                "Das Versandlabel wurde bereits gedruckt.<br>Sie können in der Übersicht den Druck als Administartor erneut anstoßen.", true);

            /// <summary>
            /// No shipping method was found.
            /// </summary>
            public static readonly Logistican VersandNotFound = new Logistican(61003, "VersandNotFound", "Es wurde keine Versandart gefunden.", true);

            /// <summary>
            /// No carrier was found.
            /// </summary>
            public static readonly Logistican LogistikerNotFound = new Logistican(61004, "LogistikerNotFound", "Es wurde kein Logistiker gefunden.", true);

            /// <summary>
            /// The chosen carrier is not supported.
            /// </summary>
            public static readonly Logistican LogistikerNotSupported = new Logistican(61005, "LogistikerNotSupported", "Der ausgesuchte Logistiker wird derzeit nicht unterstützt.", true);

            /// <summary>
            /// No delivery note was found.
            /// </summary>
            public static readonly Logistican LieferscheinNotFound = new Logistican(61006, "LieferscheinNotFound", "Es wurde kein Lieferschein gefunden.", true);

            /// <summary>
            /// Also the field GetFromId and GetFromMessage read, twice each, to build Logistican's
            /// instances.
            /// </summary>
            public static readonly Logistican BestellungNotFound = new Logistican(61007, "BestellungNotFound", "Es wurde keine Bestellung gefunden.", true);

            /// <summary>
            /// No delivery address was found.
            /// </summary>
            public static readonly Logistican LieferadresseNotFound = new Logistican(61008, "LieferadresseNotFound", "Es wurde keine Lieferadresse gefunden.", true);

            /// <summary>
            /// Label creation is already running; an administrator can reset it.
            /// </summary>
            public static readonly Logistican LabelAlreadyInProcess = new Logistican(61009, "LabelAlreadyInProcess",
                "Die Versandlabererzeugung wurde bereits gestartet.<br>Sie können in der Übersicht die Erzeugng als Administrator zurücksetzen.", true);

            /// <summary>
            /// The shipping method was not found.
            /// </summary>
            public static readonly Logistican VersandArtNotFound = new Logistican(61010, "VersandArtNotFound", "Die Versandart wurde nicht gefunden.", true);

            /// <summary>
            /// The carrier is not enabled in the configuration interface.
            /// </summary>
            public static readonly Logistican LogistikerNotAllowed = new Logistican(61011, "LogistikerNotAllowed",
                "Der Logistiker ist nicht erlaubt.<br>Bitte prüfen Sie die Aktivierung des Logistikers in der unicorn 2 Konfiguartionsoberfläche.", true);

            /// <summary>
            /// No parcels were found.
            /// </summary>
            public static readonly Logistican ParcelNotFound = new Logistican(61012, "ParcelNotFound", "Es wurden keine Pakete gefunden.", true);

            /// <summary>
            /// The text says this occurs when the shipment was created on another PC.
            /// </summary>
            public static readonly Logistican WrongWorkstation = new Logistican(61013, "WrongWorkstation",
                "Die Versandlabelerzeugung für diese Sendung kann an diesem PC nicht gestartet werden.<br>Diese Warnung tritt in der Regel dann auf, wenn die Sendung mit einem WMS an einem anderem PC erzeugt wurde.", true);

            /// <summary>
            /// Cash on delivery is not supported.
            /// </summary>
            public static readonly Logistican NachnahmeNotSupported = new Logistican(61014, "NachnahmeNotSupported", "Derzeit wird keine Nachnahme unterstützt.", true);

            /// <summary>
            /// Tracking already exists.
            /// </summary>
            public static readonly Logistican TrackingAlreadySet = new Logistican(61015, "TrackingAlreadySet", "Es wurde bereits ein Tracking erzeugt / übergeben", true);

            /// <summary>
            /// The order is already marked as in progress.
            /// </summary>
            public static readonly Logistican AlreadyInLogistics = new Logistican(61016, "AlreadyInLogistics", "Die Bestellung wurde bereits als \"in Bearbeitung\" gekennzeichnet", true);

            /// <summary>
            /// Catch-all 61999 with explicit MarketplaceError and no description.
            /// </summary>
            public static readonly Logistican UnknownLogisticanError = new Logistican(61999, "UnknownLogisticanError", ErrorValue.MarketplaceError, true);


            /// <summary>
            /// Seven pass-through constructors, each calling the ItemError overload with the same
            /// argument list.
            /// </summary>
            public Logistican(int code, string message, bool lookup)
                : base(code, message, lookup) { }
            public Logistican(int code, string message, string description, bool lookup)
                : base(code, message, description, lookup) { }
            public Logistican(int code, string message, ErrorValue type, bool lookup)
                : base(code, message, type, lookup) { }
            public Logistican(int code, string message, Link link, bool lookup)
                : base(code, message, link, lookup) { }
            public Logistican(int code, string message, string description, Link link, bool lookup)
                : base(code, message, description, link, lookup) { }
            public Logistican(int code, string message, ErrorValue type, string description, bool lookup)
                : base(code, message, type, description, lookup) { }
            public Logistican(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                : base(code, message, type, description, link, lookup) { }
        }
        /// <summary>
        /// Payment-method errors: one specific entry and the catch-all 71999.
        /// </summary>
        public class Zahlungsarten : ItemError
        {
            /// <summary>
            /// The text says bank details for prepayment must be stored in the marketplace back
            /// end.
            /// </summary>
            public static readonly Zahlungsarten VorkasseBankAccountIsMissing = new Zahlungsarten(71001, "VorkasseBankAccountIsMissing",
                "Sie bieten die Zahlungsart Vorkasse per Überweisung an, haben jedoch keine Bankdaten für Ihre Kunden hinterlegt. Die nötigen Angaben müssen im Backend des Marktplatzes hinterlegt werden.", true);

            /// <summary>
            /// Catch-all with explicit MarketplaceError and no description.
            /// </summary>
            public static readonly Zahlungsarten UnknownPaymentOptionError = new Zahlungsarten(71999, "UnknownPaymentOptionError", ErrorValue.MarketplaceError, true);


            /// <summary>
            /// Seven pass-through constructors, each calling the ItemError overload with the same
            /// argument list.
            /// </summary>
            public Zahlungsarten(int code, string message, bool lookup)
                : base(code, message, lookup) { }
            public Zahlungsarten(int code, string message, string description, bool lookup)
                : base(code, message, description, lookup) { }
            public Zahlungsarten(int code, string message, ErrorValue type, bool lookup)
                : base(code, message, type, lookup) { }
            public Zahlungsarten(int code, string message, Link link, bool lookup)
                : base(code, message, link, lookup) { }
            public Zahlungsarten(int code, string message, string description, Link link, bool lookup)
                : base(code, message, description, link, lookup) { }
            public Zahlungsarten(int code, string message, ErrorValue type, string description, bool lookup)
                : base(code, message, type, description, lookup) { }
            public Zahlungsarten(int code, string message, ErrorValue type, string description, Link link, bool lookup)
                : base(code, message, type, description, link, lookup) { }
        }


        #region props

        /// <summary>
        /// Registry keyed by code, written by every constructor called with lookup true. Writes go
        /// through the indexer, so a later instance with the same code replaces the earlier one
        /// instead of throwing; runtime errors built with new ItemError("text") all land under -1
        /// and replace one another there.
        /// </summary>
        private static readonly Dictionary<int, ItemError> errors = new Dictionary<int, ItemError>();
        /// <summary>
        /// Registry keyed by Message with the default string comparer, so keys match exactly and
        /// case-sensitively. The code-only constructor never writes here, and a null message with
        /// lookup true makes the indexer throw ArgumentNullException.
        /// </summary>
        private static readonly Dictionary<string, ItemError> errorsMessage = new Dictionary<string, ItemError>();

        // props
        private readonly int code;
        /// <summary>
        /// Numeric identifier; catalog entries group by leading digits, and -1 marks errors built
        /// from an exception or from bare text.
        /// </summary>
        public int Code { get { return this.code; } }

        private readonly string message;
        /// <summary>
        /// Name-like key such as "ArticleNotFound", not the German text; that lives in Description.
        /// </summary>
        public string Message { get { return this.message; } }

        private readonly ErrorValue type;
        /// <summary>
        /// Set by every constructor; MarketplaceError unless an ErrorValue argument is passed.
        /// </summary>
        public ErrorValue Type { get { return this.type; } }

        /// <summary>
        /// Typed dynamic, so its comparison in Equals is bound at runtime. Only the two param
        /// constructors set it, and every catalog instance here leaves both parameters null.
        /// </summary>
        private readonly dynamic param1;
        /// <summary>
        /// Exposes the dynamic value as object.
        /// </summary>
        public object Param1 { get { return this.param1; } }

        /// <summary>
        /// Second free parameter; set only by the two-parameter constructor.
        /// </summary>
        private readonly dynamic param2;
        public object Param2 { get { return this.param2; } }

        /// <summary>
        /// Stored as dynamic but returned through a string property, so the getter converts at
        /// runtime; each constructor assigns it from a string parameter, and it is null when none
        /// is given.
        /// </summary>
        private readonly dynamic description;
        public string Description { get { return this.description; } }

        private readonly Link link;
        /// <summary>
        /// Optional help link; null unless a Link overload was used.
        /// </summary>
        public Link Link { get { return this.link; } }

        /// <summary>
        /// The initializer's true is always replaced, because every constructor, directly or
        /// through this(...), assigns the lookup argument.
        /// </summary>
        private readonly bool lookUp = true;
        /// <summary>
        /// Reports whether the instance was put into the registry when it was built.
        /// </summary>
        public bool LookUp { get { return this.lookUp; } }
        #endregion

        #region constructors

        /// <summary>
        /// Creates an ItemError from an Exception.
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <param name="lookup">Save this error</param>
        public ItemError(Exception exception, bool lookup)
            : this(-1, exception.Message, lookup)
        {
            // By the time this body runs, the chained (code, message, lookup) constructor has
            // stored code -1 and exception.Message, and with lookup true has put this instance in
            // both dictionaries under -1 and that text. A null exception throws
            // NullReferenceException at exception.Message before any of that.
            this.type = ErrorValue.MarketplaceError;
        }

        /// <summary>
        /// Creates and ItemError with a (unknown) message
        /// </summary>
        public ItemError(string message, bool lookup = true)
            : this(-1, message, lookup)
        {
            // The chained constructor already stored -1 and the message; with the default lookup
            // true each call registers, so the latest such error is the one held under -1 in the
            // code dictionary.
            this.type = ErrorValue.MarketplaceError;
        }

        /// <summary>
        /// Code-only form: message becomes "unknown" and Type MarketplaceError, and with lookup
        /// true only the code dictionary is written. The lookups build their fallback with this
        /// constructor and lookup false, which gives code -1 and ToString "-1: unknown" without
        /// touching the registry.
        /// </summary>
        public ItemError(int code, bool lookup = true)
        {
            this.code = code;
            this.message = "unknown";
            this.type = ErrorValue.MarketplaceError;
            this.lookUp = lookup;

            if (lookup)
            {
                // Indexer write: replaces any earlier entry for this code.
                errors[code] = this;
            }
        }

        /// <summary>
        /// Path for entries with neither description nor link; for example Sonstiges.Unknown ends
        /// here and is stored under 59999 and under "Unknown".
        /// </summary>
        public ItemError(int code, string message, bool lookup = true)
        {
            this.code = code;
            this.message = message;
            this.type = ErrorValue.MarketplaceError;
            this.lookUp = lookup;

            if (lookup)
            {
                // The code entry is written before the message entry, so a null message leaves the
                // instance in the code dictionary when the second write throws.
                errors[code] = this;
                errorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Same as the previous constructor but keeps the given type;
        /// Kommunikation.ParameterHasInvalidValue is not built here, it passes description and link
        /// too.
        /// </summary>
        public ItemError(int code, string message, ErrorValue type, bool lookup = true)
        {
            this.code = code;
            this.message = message;
            this.type = type;
            this.lookUp = lookup;

            if (lookup)
            {
                errors[code] = this;
                errorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Chosen over the dynamic-parameter overload below when the fourth argument is a bool:
        /// (code, message, description, true) matches exactly without filling an optional
        /// parameter, while that overload would need true converted to dynamic.
        /// </summary>
        public ItemError(int code, string message, string description, bool lookup = true)
        {
            this.code = code;
            this.message = message;
            this.type = ErrorValue.MarketplaceError;
            this.description = description;
            this.lookUp = lookup;

            if (lookup)
            {
                errors[code] = this;
                errorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Link form without description; a Link argument binds here rather than to a dynamic
        /// parameter, because the exact type is the better conversion.
        /// </summary>
        public ItemError(int code, string message, Link link, bool lookup = true)
        {
            this.code = code;
            this.message = message;
            this.type = ErrorValue.MarketplaceError;
            this.link = link;
            this.lookUp = lookup;

            if (lookup)
            {
                errors[code] = this;
                errorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Explicit type with link; Description stays null.
        /// </summary>
        public ItemError(int code, string message, ErrorValue type, Link link, bool lookup = true)
        {
            this.code = code;
            this.message = message;
            this.type = type;
            this.link = link;
            this.lookUp = lookup;

            if (lookup)
            {
                errors[code] = this;
                errorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Description and link with default type; the path behind entries like IsbnNotValid once
        /// the subclasses have forwarded.
        /// </summary>
        public ItemError(int code, string message, string description, Link link, bool lookup = true)
        {
            this.code = code;
            this.message = message;
            this.type = ErrorValue.MarketplaceError;
            this.description = description;
            this.link = link;
            this.lookUp = lookup;

            if (lookup)
            {
                errors[code] = this;
                errorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Explicit type with description; the end of the chain for entries such as
        /// ArticleNotFound.
        /// </summary>
        public ItemError(int code, string message, ErrorValue type, string description, bool lookup = true)
        {
            this.code = code;
            this.message = message;
            this.type = type;
            this.description = description;
            this.lookUp = lookup;

            if (lookup)
            {
                errors[code] = this;
                errorsMessage[message] = this;
            }
        }


        /// <summary>
        /// Full form; ParameterHasInvalidValue reaches this with MarketplaceAssert.
        /// </summary>
        public ItemError(int code, string message, ErrorValue type, string description, Link link, bool lookup = true)
        {
            this.code = code;
            this.message = message;
            this.type = type;
            this.description = description;
            this.link = link;
            this.lookUp = lookup;

            if (lookup)
            {
                errors[code] = this;
                errorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Reached only with a fourth argument that is neither bool nor Link, for example (code,
        /// message, description, 42); param1 then joins code and message in Equals and the hash.
        /// </summary>
        public ItemError(int code, string message, string description, dynamic param1, bool lookup = true)
        {
            this.code = code;
            this.message = message;
            this.type = ErrorValue.MarketplaceError;
            this.description = description;
            this.param1 = param1;
            this.lookUp = lookup;

            if (lookup)
            {
                errors[code] = this;
                errorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Two-parameter form, for example (code, message, description, 1, 2); with lookup true it
        /// still registers under code and message, so parameters do not separate registry entries.
        /// </summary>
        public ItemError(int code, string message, string description, dynamic param1, dynamic param2, bool lookup = true)
        {
            this.code = code;
            this.message = message;
            this.type = ErrorValue.MarketplaceError;
            this.description = description;
            this.param1 = param1;
            this.param2 = param2;
            this.lookUp = lookup;

            if (lookup)
            {
                errors[code] = this;
                errorsMessage[message] = this;
            }
        }

        #endregion

        /// <summary>
        /// Wraps this instance in a new single-element list; each call builds a fresh list.
        /// </summary>
        public List<ItemError> ToList()
        {
            return new List<ItemError>() { this };
        }

        #region object

        /// <summary>
        /// Joins the code and message only; ArticleNotFound gives "11001: ArticleNotFound", and
        /// Description and Type are left out.
        /// </summary>
        public override string ToString()
        {
            return this.Code + ": " + message;
        }

        /// <summary>
        /// Two instances are equal when code, message, param1 and param2 match; Type, Description,
        /// Link and LookUp are ignored, so an unregistered copy with the same code and message
        /// equals the catalog entry. Null or any other type gives false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            var other = obj as ItemError;
            // Because param1 and param2 are dynamic, != is chosen at runtime from the values'
            // actual types: boxed 5 and 5 compare by value, two strings by content, two nulls as
            // equal.
            return other != null && !(this.code != other.code || message != other.message || param1 != other.param1 || param2 != other.param2);
        }

        /// <summary>
        /// Draws on exactly the four values Equals compares, joined by the Implode helper and
        /// hashed as a string, and on none of the members Equals ignores.
        /// </summary>
        public override int GetHashCode()
        {
            return new object[] { code, message, param1, param2 }.Implode(";").GetHashCode();
        }

        #endregion

        #region static methods

        /// <summary>
        /// Resolves a numeric code to its registered instance. The discarded reads below exist only
        /// for their side effect: each touches one static field of a nested class, which forces
        /// that class's initializers to run and so registers all its lookup-true instances before
        /// the dictionary is searched.
        /// </summary>
        public static ItemError GetFromId(int code)
        {
            // Reads that repeat a class (Versandklassen, Logistican, Bestellungen) have no further
            // effect, because a type's initializers run at most once.
            _ = ItemError.Versandklassen.ShippingClassNotFound;
            _ = ItemError.Sonstiges.Unknown;
            _ = ItemError.Logistican.BestellungNotFound;
            _ = ItemError.Kategorien.CategoriesNotSupported;
            _ = ItemError.Bestellungen.ArticleIsDownload;
            // Touching a nested item group initializes that group only; Artikel itself declares no
            // instances, so it needs no read of its own.
            _ = ItemError.Artikel.Allgemeines.ArtNoIsNotUnique;
            _ = ItemError.Artikel.ArtikelKategorien.ArticleDoesntSupportShopCategories;
            _ = ItemError.Artikel.Attribute.ArticleDoesntSupportAttribute;
            _ = ItemError.Artikel.Beschreibungen.DescriptionNotFound;
            _ = ItemError.Bestellungen.ArticleIsDownload;
            _ = ItemError.Artikel.Bilder.ArticleAlreadyGotPicture;
            _ = ItemError.Kategorien.CategoryAlreadyExists;
            _ = ItemError.Logistican.BestellungNotFound;
            _ = ItemError.Artikel.Preise.ArticleNotSupportsPrice;
            _ = ItemError.Sonstiges.OrderMissing;
            // Needed even though Sonstiges was touched above, since initializing a base class does
            // not initialize its subclasses; the same holds for Kommunikation and Format.
            _ = ItemError.Sonstiges.Authentifizierung.ApiKeyExhaustedGeneral;
            _ = ItemError.Sonstiges.Kommunikation.ApiLimitReached;
            _ = ItemError.Sonstiges.Format.InvalidFormatBoolean;
            _ = ItemError.Artikel.Varianten.ArticleDoesntSupportVariants;
            _ = ItemError.Versandklassen.ShippingClassNotFound;
            _ = ItemError.Zahlungsarten.VorkasseBankAccountIsMissing;

            // Get receives a new unregistered ItemError(-1, false) as its second argument; it is
            // allocated on every call, found or not, and never enters the dictionary. Example:
            // 11001 yields ArticleNotFound, while 15001 belongs to the lookup-false
            // ArticleHasNoVariants, so the code dictionary holds nothing for it.
            return errors.Get(code, new ItemError(-1, false));
        }

        /// <summary>
        /// Same as GetFromId but keyed by the name-like message: "ArticleNotFound" finds the 11001
        /// entry, while "articlenotfound" or the German text finds nothing, since keys compare
        /// exactly.
        /// </summary>
        public static ItemError GetFromMessage(string message)
        {
            // The same forcing reads as in GetFromId, with Sonstiges touched through OrderMissing
            // here; either field builds all of Sonstiges.
            _ = ItemError.Versandklassen.ShippingClassNotFound;
            _ = ItemError.Sonstiges.Unknown;
            _ = ItemError.Logistican.BestellungNotFound;
            _ = ItemError.Kategorien.CategoriesNotSupported;
            _ = ItemError.Bestellungen.ArticleIsDownload;
            _ = ItemError.Artikel.Allgemeines.ArtNoIsNotUnique;
            _ = ItemError.Artikel.ArtikelKategorien.ArticleDoesntSupportShopCategories;
            _ = ItemError.Artikel.Attribute.ArticleDoesntSupportAttribute;
            _ = ItemError.Artikel.Beschreibungen.DescriptionNotFound;
            _ = ItemError.Bestellungen.ArticleIsDownload;
            _ = ItemError.Artikel.Bilder.ArticleAlreadyGotPicture;
            _ = ItemError.Kategorien.CategoryAlreadyExists;
            _ = ItemError.Logistican.BestellungNotFound;
            _ = ItemError.Artikel.Preise.ArticleNotSupportsPrice;
            _ = ItemError.Sonstiges.OrderMissing;
            _ = ItemError.Sonstiges.Authentifizierung.ApiKeyExhaustedGeneral;
            _ = ItemError.Sonstiges.Kommunikation.ApiLimitReached;
            _ = ItemError.Sonstiges.Format.InvalidFormatBoolean;
            _ = ItemError.Artikel.Varianten.ArticleDoesntSupportVariants;
            _ = ItemError.Versandklassen.ShippingClassNotFound;
            _ = ItemError.Zahlungsarten.VorkasseBankAccountIsMissing;

            // Same fallback argument as GetFromId; with the last instance built under a message
            // being the one stored, a repeated message resolves to that instance.
            return errorsMessage.Get(message, new ItemError(-1, false));
        }

        /// <summary>
        /// Maps raw text that matches no catalog key onto a known entry by fixed fragments, and
        /// returns null when the text has no content or holds neither fragment. Checks run in
        /// order, so text holding both fragments yields KonfigArticleNotSupported.
        /// </summary>
        public static ItemError TryGetUnknownError(string message)
        {
            // Returns null at once when HasContent reports no content, before any Contains call.
            if (!message.HasContent()) return null;

            // string.Contains is ordinal and case-sensitive, so "konfigartikel not supported" does
            // not match; reading the field also initializes Allgemeines if that has not happened
            // yet.
            if (message.Contains("Konfigartikel not supported")) return Artikel.Allgemeines.KonfigArticleNotSupported;
            // Maps the count-mismatch wording to the Varianten entry 15020.
            if (message.Contains("Eigenschaften count must be equals to EigenschaftWerte count")) return Artikel.Varianten.VariantCountWasDifferentFromVariantValueCount;

            // No fragment matched; callers get null rather than a fallback instance, unlike
            // GetFromId and GetFromMessage.
            return null;
        }
        #endregion
    }
}
