/*
 * Holds the configuration of one shop as typed properties over keyed values kept by SettingsBase,
 * and moves it to and from the Unicorn database through SettingsConnector. The static Load
 * overloads read an instance for a UShop, Save writes one back, and Update chains Load, a
 * caller-supplied change and Save, either on connections it opens itself or on one the caller
 * passes in. Property getters read one key with a typed helper, often with a default, and setters
 * write that key; many setters first ask IsAllowed() and silently keep the old value when it
 * returns false. A few members go beyond one key: lazily cached access objects and paths,
 * JSON-encoded time-span tables and attribute lists, and getters such as ShopAktiv and
 * ShopInsteadOfTrigger that combine several keys. IsValid ties an instance to its shop by
 * comparing ValidatorChecksum with the shop id.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Utils;
using Newtonsoft.Json;

namespace Draderel.Common.Settings
{
    public class ShopSettings : SettingsBase
    {
        #region Private Fields

        /// <summary>
        /// Cache behind JtlAccess. It is null until that getter first runs and then holds the
        /// object built from the "JtlAccess" mapping. Nothing in this class clears it, so later
        /// writes to that mapping through this same instance are not reflected in the cached
        /// object; a freshly loaded instance starts with an empty cache again.
        /// </summary>
        private JTLAccess _jtlAccess;

        /// <summary>
        /// Cache behind Access, filled the same way from the "ShopAccess" mapping on first read.
        /// Note that the mapping key differs from the property name, so searching for "Access"
        /// alone will not find where the data comes from.
        /// </summary>
        private MarketAccess _marketAccess;

        /// <summary>
        /// Fallback returned by ShopDeactivationLimit when no value is stored for that key; the
        /// value here is 1.
        /// </summary>
        private const int DefaultShopDeactivationLimit = 1;

        /// <summary>
        /// Fallback returned by ShopActivationLimit when no value is stored. It has the same value
        /// as the deactivation constant but is a separate constant, so the two defaults can be
        /// changed independently.
        /// </summary>
        private const int DefaultShopActivationLimit = 1;

        #endregion

        #region Public Properties

        [JsonIgnore]
        public string Hash { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns whatever ClassUtils.Clone produces for this instance, typed as ShopSettings. How
        /// deep the copy goes, and whether the cached access objects and path caches come along,
        /// depends on that helper.
        /// </summary>
        public ShopSettings GetCopy()
        {
            return ClassUtils.Clone(this);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Plain auto-property with no settings key behind it, unlike the keyed properties that
        /// follow.
        /// </summary>
        public string ShopName { get; set; }

        /// <summary>
        ///     Lädt die Einstellungen zum angegebenen Shop
        /// </summary>
        /// <param name="shop">Der Shop</param>
        /// <returns>Die Einstellungen</returns>
        /// <exception cref="ArgumentNullException">Wenn shop null ist.</exception>
        public static ShopSettings Load(UShop shop)
        {
            // Checked before any connection is opened, so a null shop fails with
            // ArgumentNullException without a database round trip.
            if (shop == null)
            {
                throw new ArgumentNullException(nameof(shop));
            }

            // This overload owns its connection: a new DatabaseConnector is created from the
            // shared static UnicornLogin field and disposed by the using block once LoadSettings
            // returns or throws.
            using (var unicorn = new DatabaseConnector(UnicornLogin))
            {
                // Returning from inside the using block still disposes the connector; the value is
                // computed first, then the connector is disposed, then the result reaches the
                // caller.
                return SettingsConnector.LoadSettings(unicorn, shop);
            }
        }

        /// <summary>
        ///     Lädt die Einstellungen zum angegebenen Shop
        /// </summary>
        /// <param name="unicorn">Verbindung zur Unicorn-DB</param>
        /// <param name="shop">Der Shop</param>
        /// <returns>Die Einstellungen</returns>
        /// <exception cref="ArgumentNullException">Wenn unicorn oder shop null sind.</exception>
        public static ShopSettings Load(DatabaseConnector unicorn, UShop shop)
        {
            // Arguments are checked in order, connector first, so a call with both arguments null
            // reports unicorn in the exception.
            if (unicorn == null)
            {
                throw new ArgumentNullException(nameof(unicorn));
            }

            if (shop == null)
            {
                throw new ArgumentNullException(nameof(shop));
            }

            // Uses the caller's connector and does not dispose it. The caller keeps ownership,
            // which lets one connection serve both a Load and a following Save, as the second
            // Update overload does.
            return SettingsConnector.LoadSettings(unicorn, shop);
        }

        /// <summary>
        ///     Speichert die Einstellungen für den angegebenen Shop
        /// </summary>
        /// <param name="shop">Der Shop</param>
        /// <param name="shopSettings">Die Einstellungen</param>
        /// <param name="user">Der handelnde Benutzer</param>
        /// <param name="forceRefresh">ob ein Refresh erzwungen werden soll</param>
        public static void Save(UShop shop, ShopSettings shopSettings, string user, bool forceRefresh = true)
        {
            // Opens and disposes its own connection like the first Load overload. Unlike Load, no
            // argument checks are made here, so a null shop, shopSettings or user is handled, or
            // not, inside SaveSettings.
            using (var unicorn = new DatabaseConnector(UnicornLogin))
            {
                // SaveSettings takes the user before the shop, an order that differs from this
                // method's parameters, so both arguments are strings or objects that must not be
                // swapped when editing the call. forceRefresh is passed through as given and
                // defaults to true in both overloads.
                SettingsConnector.SaveSettings(unicorn, user, shop, shopSettings, forceRefresh);
            }
        }

        /// <summary>
        ///     Speichert die Einstellungen für den angegebenen Shop
        /// </summary>
        /// <param name="unicorn">Verbindung zur Unicorn-DB</param>
        /// <param name="shop">Der Shop</param>
        /// <param name="shopSettings">Die Einstellungen</param>
        /// <param name="user">Der handelnde Benutzer</param>
        /// <param name="forceRefresh">ob ein Refresh erzwungen werden soll</param>
        public static void Save(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, string user,
            bool forceRefresh = true)
        {
            // Same call as the other overload but on the caller's connection, which stays open
            // afterwards; there are no argument checks here either.
            SettingsConnector.SaveSettings(unicorn, user, shop, shopSettings, forceRefresh);
        }

        /// <summary>
        ///     Updated die Einstellungen für den angegebenen Shop
        /// </summary>
        /// <param name="shop">Der Shop</param>
        /// <param name="setter">Die Anweisungen was geändert werden soll</param>
        /// <param name="user">Der handelnde Benutzer</param>
        public static ShopSettings Update(UShop shop, string user, Action<ShopSettings> setter)
        {
            // Load(shop) and the Save(shop, ...) below each open their own connection, so this
            // overload uses two separate connections for one update, one for reading and one for
            // writing.
            var shopSettings = Load(shop);
            // The settings are loaded before setter runs. A null setter therefore throws
            // NullReferenceException only after the database read. The result is saved and
            // returned to the caller.
            setter(shopSettings);
            // Save is called with the default forceRefresh of true; a caller that needs false has
            // to call Load and Save itself.
            Save(shop, shopSettings, user);

            // The instance the setter changed is the one returned, so the caller sees exactly the
            // values that were handed to Save.
            return shopSettings;
        }

        /// <summary>
        ///     Updated die Einstellungen für den angegebenen Shop
        /// </summary>
        /// <param name="unicorn">Verbindung zur Unicorn-DB</param>
        /// <param name="shop">Der Shop</param>
        /// <param name="setter">Die Anweisungen was geändert werden soll</param>
        /// <param name="user">Der handelnde Benutzer</param>
        public static ShopSettings Update(DatabaseConnector unicorn, UShop shop, string user, Action<ShopSettings> setter)
        {
            // Load validates unicorn and shop here, so null arguments throw ArgumentNullException
            // before setter runs; loading and saving then share the caller's one connection.
            var shopSettings = Load(unicorn, shop);
            // Assignments made inside setter go through the property setters, so a property whose
            // setter checks IsAllowed() keeps its old value when that check fails, and that
            // unchanged value is what gets saved without any error being raised.
            setter(shopSettings);
            Save(unicorn, shop, shopSettings, user);
            return shopSettings;
        }

        /// <summary>
        ///     Prüft und repariert die Einstellungen zum Shop
        /// </summary>
        /// <param name="uShop">Der Shop</param>
        /// <param name="shopSettings">Die Einstellungen</param>
        /// <returns>True, wenn die Einstellungen gültig sind, ansonsten false</returns>
        public static bool IsValid(UShop uShop, ShopSettings shopSettings)
        {
            //Hat der Shop keien ID in der Datenbank? => Muss hinzugefügt werden
            if (uShop.Id <= 0)
            {
                // Returned before shopSettings is read, so with uShop.Id = 0 the checksum is left
                // as it was, and a null shopSettings causes no exception on this path. A null
                // uShop throws NullReferenceException on the Id check.
                return false;
            }

            //Prüfsumme ist ungültig? => Neu setzen und bestätigen
            if (shopSettings.ValidatorChecksum <= 0)
            {
                // Repair step: a checksum at or below 0, including the -1 that ValidatorChecksum
                // reads when unset, is replaced by the shop id and the method reports valid.
                // Example: uShop.Id = 42, checksum -1 → checksum becomes 42, result true. IsValid
                // itself does not call Save, so the caller decides whether the repaired value is
                // persisted.
                shopSettings.ValidatorChecksum = uShop.Id;
                return true;
            }

            //Die Prüfsumme ist ungültig? => Merkmal muss neu erstellt werden
            if (uShop.Id != shopSettings.ValidatorChecksum)
            {
                // A positive checksum that differs from the id is rejected and, unlike the repair
                // branch above, left untouched. Example: uShop.Id = 42, checksum 17 → false,
                // checksum still 17.
                return false;
            }

            // Reached only when the positive checksum equals the id, e.g. both 42.
            return true;
        }

        /// <summary>
        ///     Prüfsumme der Einstellungen
        /// </summary>
        public long ValidatorChecksum
        {
            // Reads -1 when unset, a value IsValid treats like any other at or below 0 and
            // overwrites with the shop id.
            get => GetIntSetting("ValidatorChecksum", -1);
            set => SetSetting("ValidatorChecksum", value, false);
        }

        /// <summary>
        /// Defaults to true when unset, and the setter writes without asking IsAllowed().
        /// </summary>
        public bool RemoveTransparency
        {
            // The key string here and in the setter must match exactly; changing one of them makes
            // existing stored values unreachable under the property, and the getter then returns
            // its default.
            get => GetBoolSetting("RemoveTransparency", true);
            set => SetSetting("RemoveTransparency", value, false);
        }

        /// <summary>
        ///     Gibt an ob Kategorien vom Portal abgeholt werden sollen.
        /// </summary>
        public bool SyncKategorien
        {
            get => GetBoolSetting("SyncKategorien", false);
            set
            {
                // When IsAllowed() returns false the assignment is dropped without an exception,
                // so code that sets this and then saves can persist the previous value. Reading
                // the property back is the way to confirm the write took effect. Many setters
                // below follow this same pattern.
                if (IsAllowed())
                {
                    SetSetting("SyncKategorien", value, false);
                }
            }
        }

        /// <summary>
        ///     Gibt an ob Artikel vom Portal abgeholt werden sollen.
        /// </summary>
        public bool SyncArtikel
        {
            // Defaults to false like SyncKategorien, so an unset shop reads false for both until
            // one is assigned.
            get => GetBoolSetting("SyncArtikel", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("SyncArtikel", value, false);
                }
            }
        }

        /// <summary>
        ///     Gibt an ob Kategorien ins Portal hochgeladen werden sollen.
        /// </summary>
        public bool SyncBestellungen
        {
            // Gated by IsAllowed() like the other Sync flags; all three default to false.
            get => GetBoolSetting("SyncBestellungen", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("SyncBestellungen", value, false);
                }
            }
        }

        /// <summary>
        ///     Artikel sollen in WAWI auf korrekte Eigenschaften geprüft werden.
        ///     Falls bei dieser Einstellung eine Änderung vorgenommen wird, sollten alle Shopartikel mitaktualisiert werden, da sonst die Prüfung einen anderen Wert ergeben kann
        /// </summary>
        public bool CheckBestellungen
        {
            // Unlike the Sync flags, this setter does not ask IsAllowed(), so every assignment is
            // passed to SetSetting.
            get => GetBoolSetting("CheckBestellungen", false);
            set => SetSetting("CheckBestellungen", value, false);
        }

        /// <summary>
        ///     Externe Bestellnummer abgleichen, markierte Artikel in WAWI müssen einmalig die Shop-ID in der JTL-Wawi erhalten
        /// </summary>
        public bool UseMarketplaceOrderId
        {
            // Defaults to false. UseMarketplaceOrderIdStrategy and
            // ExternalMarketplaceOrderIdSuffix are separate keys with their own gated setters, so
            // turning this flag on does not pick a strategy or a suffix.
            get => GetBoolSetting("UseMarketplaceOrderId", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UseMarketplaceOrderId", value, false);
                }
            }
        }

        /// <summary>
        ///     Verwendet die Externe Kundenummer statt der JTL Kundenummer bei der Übertragung ins Portal (falls verfügbar).
        /// </summary>
        public bool UseMarketplaceCustomerId
        {
            // Defaults to true, unlike the gated flags around it, so an unset shop reads true
            // here.
            get => GetBoolSetting("UseMarketplaceCustomerId", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UseMarketplaceCustomerId", value, false);
                }
            }
        }

        /// <summary>
        ///     prüft auf HTML in Namen und Beschreibung
        /// </summary>
        public bool NoHtml
        {
            // Defaults to false; the setter is gated, so a refused assignment leaves an existing
            // stored true in place.
            get => GetBoolSetting("NoHtml", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoHtml", value, false);
                }
            }
        }

        /// <summary>
        ///     Gibt an bis zum welchen Datum die Synchronisation zurückgestellt werden soll.
        /// </summary>
        public DateTime ShopSuppressUntil
        {
            // Falls back to Constants.DefaultOldDate when nothing is stored, so callers get a
            // non-null DateTime even for a shop that was never suppressed.
            get => GetDateTimeSettings("ShopSuppressUntil", Constants.DefaultOldDate);
            set
            {
                // Values at or before the current local time are ignored, so this setter cannot
                // clear or shorten a suppression by assigning DateTime.Now or an earlier date.
                if (value <= DateTime.Now)
                {
                    return;
                }

                // A suppression that is still running is not extended or replaced. Example at
                // 10:00: stored 09:00 (expired) and new value 12:00 → stored; at 11:00 an
                // assignment of 15:00 is ignored because 12:00 is still ahead; after 12:00 the
                // same assignment would be stored. Both checks use DateTime.Now, so the stored
                // value is compared in local time.
                if (ShopSuppressUntil > DateTime.Now)
                {
                    return;
                }

                // Reached only when the new value lies in the future and any stored suppression
                // has already ended. This setter does not ask IsAllowed().
                SetSetting("ShopSuppressUntil", value, false);
            }
        }

        /// <summary>
        ///     Gibt die Uhrzeit an bei der der automatische Shop stoppen &quot;gedacht&quot; ist
        /// </summary>
        public DateTime? ShopDeactivationDateTime
        {
            // Null when no time is stored; ShopAktiv below treats null differently from a stored
            // time, so writing null and writing a past time are not equivalent.
            get => GetDateTimeSettingsNullable("ShopDeactivationDateTime");
            set => SetSetting("ShopDeactivationDateTime", value, false);
        }

        /// <summary>
        ///     ist der Shop aktiv ?
        /// </summary>
        public bool ShopAktiv
        {
            get
            {
                // liegt eine Stopzeit vor ?
                if (GetBoolSetting("ShopAktiv", false) && ShopDeactivationDateTime == null)
                {
                    // Only a stored flag of true together with no deactivation time reaches this
                    // shortcut.
                    return true;
                }

                // Once a deactivation time exists the stored flag no longer decides: the result is
                // whether that time is still in the future. With no time and a false flag, the
                // lifted comparison null > now evaluates to false. Example at 10:00: time 12:00 →
                // true even if the flag is false; time 09:00 → false even if the flag is true.
                return ShopDeactivationDateTime > DateTime.Now;
            }
            // Writes only the flag; ShopDeactivationDateTime is untouched, so assigning true while
            // a past deactivation time is stored still reads back false from the getter.
            set => SetSetting("ShopAktiv", value, false);
        }

        public bool TextSpinning
        {
            // Defaults to false and is gated; the value has no effect on any other property in
            // this class.
            get => GetBoolSetting("TextSpinning", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("TextSpinning", value, false);
                }
            }
        }

        public bool Katalogdaten
        {
            get => false;
            set => SetSetting("Katalogdaten", value, false);
        }

        public bool PortalWizard
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("PortalWizard", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PortalWizard", value, false);
                }
            }
        }

        /// <summary>
        ///     Wurde Kreditkarte als Bezahlmethode krefreigegeben? (JTLWert 7)
        /// </summary>
        public bool PaymentCreditCard
        {
            // The Payment* flags from here through PaymentSofortueberweisung, thirteen in all,
            // each map to their own key, default to false and have setters that do not ask
            // IsAllowed(). They are independent booleans: nothing here requires any of them to be
            // true or keeps them consistent with Zahlungsart or ZahlungsartEinstellungen.
            get => GetBoolSetting("PaymentCreditCard", false);
            set => SetSetting("PaymentCreditCard", value, false);
        }

        /// <summary>
        ///     Wurde Überweisung als Bezahlmethode krefreigegeben? (JTLWert 0)
        /// </summary>
        public bool PaymentWireTransfer
        {
            // Independent of PaymentCash and PaymentCashOnDelivery; setting one does not clear the
            // others.
            get => GetBoolSetting("PaymentWireTransfer", false);
            set => SetSetting("PaymentWireTransfer", value, false);
        }

        /// <summary>
        ///     Wurde Nachnahme als Bezahlmethode krefreigegeben? (JTLWert 2)
        /// </summary>
        public bool PaymentCashOnDelivery
        {
            get => GetBoolSetting("PaymentCashOnDelivery", false);
            set => SetSetting("PaymentCashOnDelivery", value, false);
        }

        /// <summary>
        ///     Wurde Bar als Bezahlmethode krefreigegeben? (JTLWert 1)
        /// </summary>
        public bool PaymentCash
        {
            get => GetBoolSetting("PaymentCash", false);
            set => SetSetting("PaymentCash", value, false);
        }

        /// <summary>
        ///     Wurde Anzahlung als Bezahlmethode krefreigegeben? (JTLWert 4)
        /// </summary>
        public bool PaymentEscrow
        {
            get => GetBoolSetting("PaymentEscrow", false);
            set => SetSetting("PaymentEscrow", value, false);
        }

        /// <summary>
        ///     Wurde Siehe Beschreibung als Bezahlmethode krefreigegeben? (JTLWert 8)
        /// </summary>
        public bool PaymentSeeDescription
        {
            get => GetBoolSetting("PaymentSeeDescription", false);
            set => SetSetting("PaymentSeeDescription", value, false);
        }

        /// <summary>
        ///     Wurde Click and Buy als Bezahlmethode krefreigegeben? (JTLWert 11)
        /// </summary>
        public bool PaymentClickAndBuy
        {
            get => GetBoolSetting("PaymentClickAndBuy", false);
            set => SetSetting("PaymentClickAndBuy", value, false);
        }

        /// <summary>
        ///     Wurde Paypal als Bezahlmethode krefreigegeben? (JTLWert 10)
        /// </summary>
        public bool PaymentPayPal
        {
            // Ungated like the rest of the payment flags, so any caller's assignment is written.
            get => GetBoolSetting("PaymentPayPal", false);
            set => SetSetting("PaymentPayPal", value, false);
        }

        /// <summary>
        ///     Wurde MoneyBookers als Bezahlmethode krefreigegeben? (JTLWert 12)
        /// </summary>
        public bool PaymentMoneyBookers
        {
            // PaymentMoneyBookersEscrow below is a separate key; enabling this flag does not
            // enable it.
            get => GetBoolSetting("PaymentMoneyBookers", false);
            set => SetSetting("PaymentMoneyBookers", value, false);
        }

        /// <summary>
        ///     Wurde MoneyBookers Anzahlung als Bezahlmethode krefreigegeben? (JTLWert 13)
        /// </summary>
        public bool PaymentMoneyBookersEscrow
        {
            get => GetBoolSetting("PaymentMoneyBookersEscrow", false);
            set => SetSetting("PaymentMoneyBookersEscrow", value, false);
        }

        public bool PaymentInvoice
        {
            // Same pattern as the payment flags above: default false, ungated setter.
            get => GetBoolSetting("PaymentInvoice", false);
            set => SetSetting("PaymentInvoice", value, false);
        }

        public bool PaymentBillSafe
        {
            get => GetBoolSetting("PaymentBillSafe", false);
            set => SetSetting("PaymentBillSafe", value, false);
        }

        public bool PaymentSofortueberweisung
        {
            get => GetBoolSetting("PaymentSofortueberweisung", false);
            set => SetSetting("PaymentSofortueberweisung", value, false);
        }

        public bool GoogelTranslatorActive
        {
            // Defaults to false; GoogelTranslatorKey further down is a separate key, so enabling
            // this flag does not check that a key is stored.
            get => GetBoolSetting("GoogelTranslatorActive", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("GoogelTranslatorActive", value, false);
                }
            }
        }

        public bool DeepLAutomaticActive
        {
            // DeepLSuppressedUntil and DeepLProblemCounter are separate keys; changing this flag
            // resets neither of them.
            get => GetBoolSetting("DeepLAutomaticActive", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DeepLAutomaticActive", value, false);
                }
            }
        }

        public DateTime DeepLSuppressedUntil
        {
            // Unlike ShopSuppressUntil, this setter accepts any date, past or earlier than the
            // current one, as long as IsAllowed() passes, so it can also be used to end a
            // suppression early.
            get => GetDateTimeSettings("DeepLSuppressedUntil", Constants.DefaultOldDate);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DeepLSuppressedUntil", value, false);
                }
            }
        }

        public long DeepLProblemCounter
        {
            // No default is passed, so an unset counter reads as whatever GetIntSetting returns by
            // default. The setter is ungated, so the counter can be written without passing
            // IsAllowed().
            get => GetIntSetting("DeepLProblemCounter");
            set => SetSetting("DeepLProblemCounter", value, false);
        }

        public List<string> DeepLStopwords
        {
            // ConvertAll builds a new list on every read, so adding to or removing from the
            // returned list changes nothing stored; assign the whole list back. Each element is
            // cast to string, so a stored element of another type throws InvalidCastException,
            // while a null element passes through as null.
            get => GetListSetting("DeepLStopwords").ConvertAll(x => (string) x);
            // Assigning null throws NullReferenceException from ConvertAll before SetListSetting
            // is called. The setter does not ask IsAllowed().
            set => SetListSetting("DeepLStopwords", value.ConvertAll(x => (object) x));
        }

        public bool EanVerwaltungActive
        {
            get => GetBoolSetting("EanVerwaltungActive", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("EanVerwaltungActive", value, false);
                }
            }
        }

        public List<string> UrlsToExclude
        {
            // Same copy-on-read and cast rules as DeepLStopwords: edit a copy and assign it back,
            // and expect InvalidCastException for non-string elements.
            get => GetListSetting("UrlsToExclude").ConvertAll(x => (string) x);
            set => SetListSetting("UrlsToExclude", value.ConvertAll(x => (object) x));
        }

        /// <summary>
        /// Defaults to false; its setter is the only place in this class that also writes
        /// BenachrichtigungActiveSince.
        /// </summary>
        public bool BenachrichtigungActive
        {
            get => GetBoolSetting("BenachrichtigungActive", false);
            set
            {
                if (IsAllowed())
                {
                    if (value)
                    {
                        // The activation time is stamped only when IsAllowed() passes and the new
                        // value is true. Assigning false leaves BenachrichtigungActiveSince as it
                        // was, and assigning true again restamps it with the current local time
                        // even if the flag was already true. BenachrichtigungActiveSince's own
                        // setter checks IsAllowed() a second time.
                        BenachrichtigungActiveSince = DateTime.Now;
                    }
                }

                SetSetting("BenachrichtigungActive", value, false);
            }
        }

        public DateTime BenachrichtigungActiveSince
        {
            // Falls back to Constants.DefaultOldDate when never stamped.
            get => GetDateTimeSettings("BenachrichtigungActiveSince", Constants.DefaultOldDate);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungActiveSince", value, false);
                }
            }
        }

        public bool BenachrichtigungUseSms
        {
            // Defaults to false and is gated; it is independent of BenachrichtigungUseEMail, so
            // both channels can be on at once.
            get => GetBoolSetting("BenachrichtigungUseSms", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungUseSms", value, false);
                }
            }
        }

        public bool BenachrichtigungUseEMail
        {
            get => GetBoolSetting("BenachrichtigungUseEMail", false);
            // Ungated, unlike BenachrichtigungUseSms and BenachrichtigungEMailUseHtml around it.
            set => SetSetting("BenachrichtigungUseEMail", value, false);
        }

        public bool BenachrichtigungEMailUseHtml
        {
            // Gated and default false; the plain and HTML message bodies further down are stored
            // regardless of this flag.
            get => GetBoolSetting("BenachrichtigungEMailUseHtml", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungEMailUseHtml", value, false);
                }
            }
        }

        public bool AdressvalidiererActive
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("AdressvalidiererActive", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("AdressvalidiererActive", value, false);
                }
            }
        }

        public bool CurrencyConverterActive
        {
            // Defaults to false; CurrencyConverterLastActualisation is a separate ungated string
            // key and is not touched by this setter.
            get => GetBoolSetting("CurrencyConverterActive", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("CurrencyConverterActive", value, false);
                }
            }
        }

        public bool UsePlayground
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("UsePlayground", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UsePlayground", value, false);
                }
            }
        }

        /// <summary>
        ///     Neue Artikel suchen
        /// </summary>
        public bool SearchNewArtikel
        {
            // Defaults to true and is ungated. LastSearchNewArtikel further down is a separate key
            // that this property does not touch.
            get => GetBoolSetting("SearchNewArtikel", true);
            set => SetSetting("SearchNewArtikel", value, false);
        }

        public bool LogisticanShowWeight
        {
            // Of the three weight flags, LogisticanShowWeight and
            // LogisticanSetWeightMinimum100Gramm default to true and LogisticanClearWeight to
            // false. They are independent keys and nothing here keeps them consistent with each
            // other.
            get => GetBoolSetting("LogisticanShowWeight", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanShowWeight", value, false);
                }
            }
        }

        public bool LogisticanClearWeight
        {
            // Defaults to false; can be true together with the other weight flags, as no setter
            // here clears another.
            get => GetBoolSetting("LogisticanClearWeight", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanClearWeight", value, false);
                }
            }
        }

        public bool LogisticanSetWeightMinimum100Gramm
        {
            get => GetBoolSetting("LogisticanSetWeightMinimum100Gramm", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanSetWeightMinimum100Gramm", value, false);
                }
            }
        }

        public bool LogisticanUseDefaultPrinter
        {
            // Ungated, and LogisticanPrinter is a separate ungated string; setting this flag does
            // not clear or check the stored printer name.
            get => GetBoolSetting("LogisticanUseDefaultPrinter", false);
            set => SetSetting("LogisticanUseDefaultPrinter", value, false);
        }

        public bool LogisticanConsiderWorkstation
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("LogisticanConsiderWorkstation", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanConsiderWorkstation", value, false);
                }
            }
        }

        public bool UseZahlungsartFromMarketplace
        {
            // Defaults to true; Zahlungsart and ZahlungsartEinstellungen are separate keys that
            // this setter leaves alone.
            get => GetBoolSetting("UseZahlungsartFromMarketplace", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UseZahlungsartFromMarketplace", value, false);
                }
            }
        }

        public bool DetectGhosts
        {
            // DetectGhosts and SkipDetectGhosts are two independent ungated flags; the class does
            // not relate them, so both can be true at once.
            get => GetBoolSetting("DetectGhosts", false);
            set => SetSetting("DetectGhosts", value, false);
        }

        public bool SkipDetectGhosts
        {
            get => GetBoolSetting("SkipDetectGhosts", false);
            set => SetSetting("SkipDetectGhosts", value, false);
        }

        public bool ForceEmulatedVakos
        {
            // RemoveShopFromFather reads this flag inside its setter, so it has to be true before
            // RemoveShopFromFather is assigned for a true value there to be stored.
            get => GetBoolSetting("ForceEmulatedVakos", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ForceEmulatedVakos", value, false);
                }
            }
        }

        public bool UseUpcInsteadEan
        {
            // Defaults to false and is gated; NoUpc and NoEan further down are separate keys.
            get => GetBoolSetting("UseUpcInsteadEan", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UseUpcInsteadEan", value, false);
                }
            }
        }

        /// <summary>
        ///     wieviele Tage werden in den Bestellungen im Pending aus dem Portal abgeholt
        /// </summary>
        public long BestellungZeitraum
        {
            // Defaults to 31 when unset. The stored long is not range-checked, so 0 or negative
            // values are kept as given.
            get => GetIntSetting("BestellungZeitraum", 31);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BestellungZeitraum", value, false);
                }
            }
        }

        public long ShopPriorität
        {
            // The key contains the character ä, so the exact same string has to be used wherever
            // this key is written or read. No default is passed to GetIntSetting.
            get => GetIntSetting("ShopPriorität");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ShopPriorität", value, false);
                }
            }
        }

        /// <summary>
        ///     Sprach-ID (JTL-Special)
        /// </summary>
        public long LanguageId
        {
            // Also written by the Language setter, together with LanguageName; assigning here
            // changes Language's WawiId but not its Name.
            get => GetIntSetting("LanguageId");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LanguageId", value, false);
                }
            }
        }

        public long ArtikelSyncCooldown
        {
            // No default is passed, so an unset cooldown reads as GetIntSetting's own default; the
            // value is not range-checked.
            get => GetIntSetting("ArtikelSyncCooldown");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ArtikelSyncCooldown", value, false);
                }
            }
        }

        public long BenachrichtigungEMailMailPort
        {
            // Stored as a long without a range check; no default is passed, so an unset port reads
            // as GetIntSetting's own default rather than a well-known mail port.
            get => GetIntSetting("BenachrichtigungEMailMailPort");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungEMailMailPort", value, false);
                }
            }
        }

        public long WawiUser
        {
            // Gated and read without an explicit default.
            get => GetIntSetting("WawiUser");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("WawiUser", value, false);
                }
            }
        }

        public long RootKategorie
        {
            // Ungated, unlike the neighbouring long settings.
            get => GetIntSetting("RootKategorie");
            set => SetSetting("RootKategorie", value, false);
        }

        /// <summary>
        ///     Preise aus einer Kundengruppe übernehmen
        /// </summary>
        public long PreisAusKundengruppe
        {
            // Defaults to -1 when unset, as NeukundenKundengruppe does.
            get => GetIntSetting("PreisAusKundengruppe", -1);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PreisAusKundengruppe", value, false);
                }
            }
        }

        /// <summary>
        ///     Neue Bestellung am Datum kennzeichnen.
        /// </summary>
        public long OrderColor
        {
            // Defaults to 16776960 when unset; the value is kept as a single long and not
            // range-checked here.
            get => GetIntSetting("OrderColor", 16776960);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("OrderColor", value, false);
                }
            }
        }

        public long MaximumStock
        {
            // Defaults to 0 when unset; NoStockPolicyDefaultStock below has its own default of 10.
            get => GetIntSetting("MaximumStock", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("MaximumStock", value, false);
                }
            }
        }

        public long NoStockPolicyDefaultStock
        {
            // Defaults to 10 when unset and is gated; ConsiderStockPolicy is a separate key.
            get => GetIntSetting("NoStockPolicyDefaultStock", 10);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoStockPolicyDefaultStock", value, false);
                }
            }
        }

        public long NeukundenKundengruppe
        {
            // Defaults to -1 when unset and is gated by IsAllowed().
            get => GetIntSetting("NeukundenKundengruppe", -1);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NeukundenKundengruppe", value, false);
                }
            }
        }

        public long Zahlungsart
        {
            // Defaults to 0 and is gated; independent of the Payment* flags above.
            get => GetIntSetting("Zahlungsart", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("Zahlungsart", value, false);
                }
            }
        }

        public double DifferenceLimit
        {
            // Read as double with no default passed; the setter is gated.
            get => GetDoubleSetting("DifferenceLimit");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DifferenceLimit", value, false);
                }
            }
        }

        public string GoogelTranslatorKey
        {
            // Getter and setter both pass true as the second argument, as the Icecat credential
            // and the mail login and password properties do, while properties such as PayPalEmail
            // and LanguageName pass false.
            get => GetSetting("GoogelTranslatorKey", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("GoogelTranslatorKey", value, true);
                }
            }
        }

        public string CrosssellingTitle
        {
            // Gated string, read and written with the second argument false.
            get => GetSetting("CrosssellingTitle", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("CrosssellingTitle", value, false);
                }
            }
        }

        public string LanguageName
        {
            // Also written by the Language setter together with LanguageId, so the two normally
            // change together.
            get => GetSetting("LanguageName", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LanguageName", value, false);
                }
            }
        }

        public string PayPalEmail
        {
            // Gated string; nothing here checks the format of the stored address.
            get => GetSetting("PayPalEmail", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PayPalEmail", value, false);
                }
            }
        }

        public string IcecatFullUsername
        {
            // Read and written with the second argument true, matching IcecatFullPassword below.
            get => GetSetting("IcecatFullUsername", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("IcecatFullUsername", value, true);
                }
            }
        }

        public string IcecatFullPassword
        {
            // Uses true on both read and write, like IcecatFullUsername.
            get => GetSetting("IcecatFullPassword", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("IcecatFullPassword", value, true);
                }
            }
        }

        public string IcecatPreferedLanguage
        {
            // Gated, second argument false, independent of LanguageName and LanguageId.
            get => GetSetting("IcecatPreferedLanguage", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("IcecatPreferedLanguage", value, false);
                }
            }
        }

        /// <summary>
        ///     Spaltenname für den Intervall, bis zu dem neue Katalogdaten angefragt werden (alle 7 Tage, alle 30 Tage, manuell)
        /// </summary>
        public string KatalogdatenUpdateIntervall
        {
            // Read by IcecatUpdateIntervall, OpenEanUpdateIntervall, CodecheckUpdateIntervall and
            // UnicornEanUpdateIntervall, so one assignment here changes all four; they have no
            // setters of their own.
            get => GetSetting("KatalogdatenUpdateIntervall", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("KatalogdatenUpdateIntervall", value, false);
                }
            }
        }

        /// <summary>
        ///     Spaltenname für den Intervall, bis zu dem neue Katalogdaten angefragt werden (alle 7 Tage, alle 30 Tage, manuell)
        /// </summary>
        public string IcecatUpdateIntervall => KatalogdatenUpdateIntervall;

        /// <summary>
        ///     Wann wurde der Ecb-Currency-Converter zum letzten Mal Aktualisiert
        /// </summary>
        public string CurrencyConverterLastActualisation
        {
            // Kept as a string, not a DateTime, so its format is whatever the writer chose. The
            // same holds for IcecatLastCheck, OpenEanLastCheck, CodecheckLastCheck,
            // EanPortalLastUpload and UnicornEanLastCheck below; all six setters are ungated.
            get => GetSetting("CurrencyConverterLastActualisation", false);
            set => SetSetting("CurrencyConverterLastActualisation", value, false);
        }

        /// <summary>
        ///     Wann wurde der Icecat Katalog das letzte mal abgerufen ?
        /// </summary>
        public string IcecatLastCheck
        {
            // String timestamp with an ungated setter; compare with IcecatUpdateIntervall, which
            // reads the shared catalogue interval.
            get => GetSetting("IcecatLastCheck", false);
            set => SetSetting("IcecatLastCheck", value, false);
        }

        /// <summary>
        ///     Spaltenname für den Intervall, bis zu dem neue Katalogdaten angefragt werden (alle 7 Tage, alle 30 Tage, manuell)
        /// </summary>
        public string OpenEanUpdateIntervall => KatalogdatenUpdateIntervall;

        /// <summary>
        ///     Spaltenname für den Intervall, bis zu dem neue Katalogdaten angefragt werden (alle 7 Tage, alle 30 Tage, manuell)
        /// </summary>
        public string CodecheckUpdateIntervall => KatalogdatenUpdateIntervall;

        /// <summary>
        ///     Wann wurde der Open Ean Katalog das letzte mal abgerufen ?
        /// </summary>
        public string OpenEanLastCheck
        {
            // Separate key from CodecheckLastCheck and UnicornEanLastCheck; writing one does not
            // update the others.
            get => GetSetting("OpenEanLastCheck", false);
            set => SetSetting("OpenEanLastCheck", value, false);
        }

        /// <summary>
        ///     Wann wurde der Open Ean Katalog das letzte mal abgerufen ?
        /// </summary>
        public string CodecheckLastCheck
        {
            get => GetSetting("CodecheckLastCheck", false);
            set => SetSetting("CodecheckLastCheck", value, false);
        }

        /// <summary>
        ///     Letzte Uploadzeit eines Eancodes in den EAN-Poral-Pool (aktualisierung und aufnahme)
        /// </summary>
        public string EanPortalLastUpload
        {
            // Ungated string, stored unchanged.
            get => GetSetting("EanPortalLastUpload", false);
            set => SetSetting("EanPortalLastUpload", value, false);
        }

        /// <summary>
        ///     Spaltenname für den Intervall, bis zu dem neue Katalogdaten angefragt werden (alle 7 Tage, alle 30 Tage, manuell)
        /// </summary>
        public string UnicornEanUpdateIntervall => KatalogdatenUpdateIntervall;

        /// <summary>
        ///     Wann wurde der Unicorn Eancodes Pool das letzte mal abgerufen ?
        /// </summary>
        public string UnicornEanLastCheck
        {
            // Ungated string timestamp under its own key.
            get => GetSetting("UnicornEanLastCheck", false);
            set => SetSetting("UnicornEanLastCheck", value, false);
        }

        public string BenachrichtigungEMailMessagePlain
        {
            // The plain and HTML bodies and the subject are separate gated keys; storing one does
            // not clear the others.
            get => GetSetting("BenachrichtigungEMailMessagePlain", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungEMailMessagePlain", value, false);
                }
            }
        }

        public string BenachrichtigungEMailMessageHtml
        {
            // Stored independently of BenachrichtigungEMailUseHtml.
            get => GetSetting("BenachrichtigungEMailMessageHtml", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungEMailMessageHtml", value, false);
                }
            }
        }

        public string BenachrichtigungEMailMessageSubject
        {
            // Gated string with the second argument false.
            get => GetSetting("BenachrichtigungEMailMessageSubject", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungEMailMessageSubject", value, false);
                }
            }
        }

        public string BenachrichtigungEMailFrom
        {
            // Gated string; no address format check is made here.
            get => GetSetting("BenachrichtigungEMailFrom", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungEMailFrom", value, false);
                }
            }
        }

        public string BenachrichtigungEMailMailServer
        {
            // Gated; BenachrichtigungEMailMailPort above holds the port separately.
            get => GetSetting("BenachrichtigungEMailMailServer", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungEMailMailServer", value, false);
                }
            }
        }

        public string BenachrichtigungEMailMailLogin
        {
            // Read and written with true as the second argument, like
            // BenachrichtigungEMailMailPass.
            get => GetSetting("BenachrichtigungEMailMailLogin", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungEMailMailLogin", value, true);
                }
            }
        }

        public string BenachrichtigungEMailMailPass
        {
            // Uses true for both read and write, matching the login above.
            get => GetSetting("BenachrichtigungEMailMailPass", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungEMailMailPass", value, true);
                }
            }
        }

        public string BenachrichtigungSmsAbsender
        {
            // Gated string, independent of BenachrichtigungUseSms.
            get => GetSetting("BenachrichtigungSmsAbsender", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BenachrichtigungSmsAbsender", value, false);
                }
            }
        }

        public string LogisticanPrinter
        {
            // Ungated string; LogisticanUseDefaultPrinter is a separate flag.
            get => GetSetting("LogisticanPrinter", false);
            set => SetSetting("LogisticanPrinter", value, false);
        }

        public string SMSTradeApiKey
        {
            // Gated string read and written with the second argument false.
            get => GetSetting("SMSTradeApiKey", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("SMSTradeApiKey", value, false);
                }
            }
        }

        /// <summary>
        /// Standard Portal
        /// </summary>
        public string FallbackPortalId
        {
            // Gated string; no check is made that the stored id names an existing portal.
            get => GetSetting("FallbackPortalId", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("FallbackPortalId", value, false);
                }
            }
        }

        /// <summary>
        ///     Angezogene Sprache
        /// </summary>
        public Sprache Language
        {
            // Builds a new Sprache on every read from LanguageId and LanguageName, so changing
            // WawiId or Name on the returned object writes nothing; assign a Sprache back to store
            // it.
            get => new Sprache { WawiId = LanguageId, Name = LanguageName };
            set
            {
                if (IsAllowed())
                {
                    // Both keys are written inside one gated block, so either both change or, when
                    // IsAllowed() is false, neither does. A null value throws
                    // NullReferenceException here only when IsAllowed() passes.
                    SetSetting("LanguageId", value.WawiId, false);
                    SetSetting("LanguageName", value.Name, false);
                }
            }
        }

        public DateTime LastGetOrderSync
        {
            // LastGetOrderSync, LastUpdateSync, LastSearchNewArtikel and LastPurged fall back to
            // Constants.DefaultOldDate when unset and have ungated setters.
            get => GetDateTimeSettings("LastGetOrderSync", Constants.DefaultOldDate);
            set => SetSetting("LastGetOrderSync", value, false);
        }

        public DateTime ApiQuotaCooldown
        {
            // Non-nullable with a fallback date, unlike ApiQuotaRestore below, which reads null
            // when unset.
            get => GetDateTimeSettings("ApiQuotaCooldown", Constants.DefaultOldDate);
            set => SetSetting("ApiQuotaCooldown", value, false);
        }

        public DateTime? ApiQuotaRestore
        {
            // Null when unset, so callers have to handle null rather than compare against a
            // fallback date.
            get => GetDateTimeSettingsNullable("ApiQuotaRestore");
            set => SetSetting("ApiQuotaRestore", value, false);
        }

        public long ApiUploadRequestCount
        {
            // Defaults to 0 and is ungated, as is ApiUploadRequestFreeQuota.
            get => GetIntSetting("ApiUploadRequestCount", 0);
            set => SetSetting("ApiUploadRequestCount", value, false);
        }

        public long ApiUploadRequestFreeQuota
        {
            // Defaults to 0; nothing here compares it with ApiUploadRequestCount.
            get => GetIntSetting("ApiUploadRequestFreeQuota", 0);
            set => SetSetting("ApiUploadRequestFreeQuota", value, false);
        }

        public DateTime LastUpdateSync
        {
            get => GetDateTimeSettings("LastUpdateSync", Constants.DefaultOldDate);
            set => SetSetting("LastUpdateSync", value, false);
        }

        public DateTime LastSearchNewArtikel
        {
            get => GetDateTimeSettings("LastSearchNewArtikel", Constants.DefaultOldDate);
            set => SetSetting("LastSearchNewArtikel", value, false);
        }

        public DateTime LastPurged
        {
            get => GetDateTimeSettings("LastPurged", Constants.DefaultOldDate);
            set => SetSetting("LastPurged", value, false);
        }

        public DateTime Created
        {
            // Unlike the Last* timestamps, this setter is gated by IsAllowed().
            get => GetDateTimeSettings("Created", Constants.DefaultOldDate);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("Created", value, false);
                }
            }
        }

        public UseMarketplaceOrderIdStrategyEnum UseMarketplaceOrderIdStrategy
        {
            // Enum settings here are read with GetEnumSetting<T> without a default and written by
            // passing the enum value to SetSetting; the members' numbers are fixed in the enum
            // declarations at the end of the class.
            get => GetEnumSetting<UseMarketplaceOrderIdStrategyEnum>("UseMarketplaceOrderIdStrategy");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UseMarketplaceOrderIdStrategy", value, false);
                }
            }
        }

        /// <summary>
        ///     In welchen Status sollen die abgeholten Bestellungen eintragen
        /// </summary>
        public BestellungArtEnum BestellungArt
        {
            // Gated; BestellungArtEnum has two members, Pending = 0 and Editable = 1.
            get => GetEnumSetting<BestellungArtEnum>("BestellungArt");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("BestellungArt", value, false);
                }
            }
        }

        public LogisticanPickupEnum LogisticanPickup
        {
            // The weekday flags below are independent gated keys, one each for Monday through
            // Saturday; there is no Sunday flag, and nothing ties them to the chosen
            // LogisticanPickupEnum value.
            get => GetEnumSetting<LogisticanPickupEnum>("LogisticanPickup");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanPickup", value, false);
                }
            }
        }

        public bool LogisticanPickupNextMonday
        {
            // Defaults to false like the other five weekday flags.
            get => GetBoolSetting("LogisticanPickupNextMonday", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanPickupNextMonday", value, false);
                }
            }
        }

        public bool LogisticanPickupNextTuesday
        {
            get => GetBoolSetting("LogisticanPickupNextTuesday", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanPickupNextTuesday", value, false);
                }
            }
        }

        public bool LogisticanPickupNextWednesday
        {
            get => GetBoolSetting("LogisticanPickupNextWednesday", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanPickupNextWednesday", value, false);
                }
            }
        }

        public bool LogisticanPickupNextThursday
        {
            get => GetBoolSetting("LogisticanPickupNextThursday", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanPickupNextThursday", value, false);
                }
            }
        }

        public bool LogisticanPickupNextFriday
        {
            get => GetBoolSetting("LogisticanPickupNextFriday", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanPickupNextFriday", value, false);
                }
            }
        }

        public bool LogisticanPickupNextSaturday
        {
            get => GetBoolSetting("LogisticanPickupNextSaturday", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LogisticanPickupNextSaturday", value, false);
                }
            }
        }

        public bool FeedbackEnabled
        {
            // Separate from FeedbackSettings, which is built from the "Feedback" mapping;
            // switching this flag does not change that mapping.
            get => GetBoolSetting("FeedbackEnabled", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("FeedbackEnabled", value, false);
                }
            }
        }

        /// <summary>
        ///     Vako-Namen der eigenen Kinder an den Namen des Vaters anhängen
        /// </summary>
        public bool AppendEmulatedVakoNames
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("AppendEmulatedVakoNames", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("AppendEmulatedVakoNames", value, false);
                }
            }
        }

        public bool ForceSerial
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("ForceSerial", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ForceSerial", value, false);
                }
            }
        }

        public bool NoVakoChildListing
        {
            // Defaults to false, while NoVakoChildListingDescAdd below defaults to true; they are
            // independent keys.
            get => GetBoolSetting("NoVakoChildListing", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoVakoChildListing", value, false);
                }
            }
        }

        public bool NoVakoChildListingDescAdd
        {
            // Defaults to true even when NoVakoChildListing is false; neither setter adjusts the
            // other.
            get => GetBoolSetting("NoVakoChildListingDescAdd", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoVakoChildListingDescAdd", value, false);
                }
            }
        }

        /// <summary>
        ///     Kosten statt Gewicht zum Bestimmen des Versandgeldes
        /// </summary>
        public bool UseKostenInsteadOfWeightForShipping
        {
            // Gated and default false; independent of the shipping tier values below.
            get => GetBoolSetting("UseKostenInsteadOfWeightForShipping", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UseKostenInsteadOfWeightForShipping", value, false);
                }
            }
        }

        /// <summary>
        ///     Standard Portal Versandkostenmodul
        /// </summary>
        public long DefaultShipping
        {
            // Ungated, unlike the tier values that follow.
            get => GetIntSetting("DefaultShipping", 0);
            set => SetSetting("DefaultShipping", value, false);
        }

        /// <summary>
        ///     Von-Gewicht für Versand Deutschland 1
        /// </summary>
        public double DefaultShippingDe1UpTo
        {
            // Shipping tiers: for each region code De, Au, Ch, Eu, Wo and Ful there are five
            // numbered pairs, an *UpTo threshold read as double with no default and a cost read as
            // long with default 0. Every setter in these pairs is gated. Nothing here checks that
            // thresholds ascend from tier 1 to 5 or that a stored cost has a threshold, so tier 2
            // can be stored while tier 1 is empty.
            get => GetDoubleSetting("DefaultShippingDe1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingDe1UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Deutschland 1
        /// </summary>
        public long DefaultShippingDe1
        {
            // Cost of tier 1, stored as a long; 0 when unset.
            get => GetIntSetting("DefaultShippingDe1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingDe1", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Deutschland 2
        /// </summary>
        public double DefaultShippingDe2UpTo
        {
            // Second threshold; no comparison with DefaultShippingDe1UpTo is made on write.
            get => GetDoubleSetting("DefaultShippingDe2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingDe2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Deutschland 2
        /// </summary>
        public long DefaultShippingDe2
        {
            get => GetIntSetting("DefaultShippingDe2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingDe2", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Deutschland 3
        /// </summary>
        public double DefaultShippingDe3UpTo
        {
            get => GetDoubleSetting("DefaultShippingDe3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingDe3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Deutschland 3
        /// </summary>
        public long DefaultShippingDe3
        {
            get => GetIntSetting("DefaultShippingDe3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingDe3", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Deutschland 4
        /// </summary>
        public double DefaultShippingDe4UpTo
        {
            // Fourth threshold, gated and read as double like the others.
            get => GetDoubleSetting("DefaultShippingDe4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingDe4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Deutschland 4
        /// </summary>
        public long DefaultShippingDe4
        {
            get => GetIntSetting("DefaultShippingDe4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingDe4", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Deutschland 5
        /// </summary>
        public double DefaultShippingDe5UpTo
        {
            get => GetDoubleSetting("DefaultShippingDe5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingDe5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Deutschland 5
        /// </summary>
        public long DefaultShippingDe5
        {
            // Last German tier cost; the Au block below repeats the same five-pair layout.
            get => GetIntSetting("DefaultShippingDe5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingDe5", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Österreich 1
        /// </summary>
        public double DefaultShippingAu1UpTo
        {
            // Same five-pair layout as De; the keys differ only by the Au code.
            get => GetDoubleSetting("DefaultShippingAu1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingAu1UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Österreich 1
        /// </summary>
        public long DefaultShippingAu1
        {
            get => GetIntSetting("DefaultShippingAu1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingAu1", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Österreich 2
        /// </summary>
        public double DefaultShippingAu2UpTo
        {
            get => GetDoubleSetting("DefaultShippingAu2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingAu2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Österreich 2
        /// </summary>
        public long DefaultShippingAu2
        {
            get => GetIntSetting("DefaultShippingAu2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingAu2", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Österreich 3
        /// </summary>
        public double DefaultShippingAu3UpTo
        {
            get => GetDoubleSetting("DefaultShippingAu3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingAu3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Österreich 3
        /// </summary>
        public long DefaultShippingAu3
        {
            // Tier 3 cost for Au, default 0.
            get => GetIntSetting("DefaultShippingAu3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingAu3", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Österreich 4
        /// </summary>
        public double DefaultShippingAu4UpTo
        {
            get => GetDoubleSetting("DefaultShippingAu4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingAu4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Österreich 4
        /// </summary>
        public long DefaultShippingAu4
        {
            get => GetIntSetting("DefaultShippingAu4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingAu4", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Österreich 5
        /// </summary>
        public double DefaultShippingAu5UpTo
        {
            get => GetDoubleSetting("DefaultShippingAu5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingAu5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Österreich 5
        /// </summary>
        public long DefaultShippingAu5
        {
            get => GetIntSetting("DefaultShippingAu5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingAu5", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Schweiz 1
        /// </summary>
        public double DefaultShippingCh1UpTo
        {
            // Ch block: same layout, keys differ only by the Ch code.
            get => GetDoubleSetting("DefaultShippingCh1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingCh1UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Schweiz 1
        /// </summary>
        public long DefaultShippingCh1
        {
            get => GetIntSetting("DefaultShippingCh1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingCh1", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Schweiz 2
        /// </summary>
        public double DefaultShippingCh2UpTo
        {
            get => GetDoubleSetting("DefaultShippingCh2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingCh2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Schweiz 2
        /// </summary>
        public long DefaultShippingCh2
        {
            get => GetIntSetting("DefaultShippingCh2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingCh2", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Schweiz 3
        /// </summary>
        public double DefaultShippingCh3UpTo
        {
            get => GetDoubleSetting("DefaultShippingCh3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingCh3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Schweiz 3
        /// </summary>
        public long DefaultShippingCh3
        {
            // Tier 3 cost for Ch, default 0.
            get => GetIntSetting("DefaultShippingCh3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingCh3", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Schweiz 4
        /// </summary>
        public double DefaultShippingCh4UpTo
        {
            get => GetDoubleSetting("DefaultShippingCh4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingCh4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Schweiz 4
        /// </summary>
        public long DefaultShippingCh4
        {
            get => GetIntSetting("DefaultShippingCh4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingCh4", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Schweiz 5
        /// </summary>
        public double DefaultShippingCh5UpTo
        {
            get => GetDoubleSetting("DefaultShippingCh5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingCh5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Schweiz 5
        /// </summary>
        public long DefaultShippingCh5
        {
            get => GetIntSetting("DefaultShippingCh5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingCh5", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand EU 1
        /// </summary>
        public double DefaultShippingEu1UpTo
        {
            // Eu block: same layout, keys differ only by the Eu code.
            get => GetDoubleSetting("DefaultShippingEu1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingEu1UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten EU 1
        /// </summary>
        public long DefaultShippingEu1
        {
            get => GetIntSetting("DefaultShippingEu1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingEu1", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand EU 2
        /// </summary>
        public double DefaultShippingEu2UpTo
        {
            get => GetDoubleSetting("DefaultShippingEu2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingEu2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten EU 2
        /// </summary>
        public long DefaultShippingEu2
        {
            get => GetIntSetting("DefaultShippingEu2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingEu2", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand EU 3
        /// </summary>
        public double DefaultShippingEu3UpTo
        {
            get => GetDoubleSetting("DefaultShippingEu3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingEu3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten EU 3
        /// </summary>
        public long DefaultShippingEu3
        {
            // Tier 3 cost for Eu, default 0.
            get => GetIntSetting("DefaultShippingEu3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingEu3", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand EU 4
        /// </summary>
        public double DefaultShippingEu4UpTo
        {
            get => GetDoubleSetting("DefaultShippingEu4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingEu4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten EU 4
        /// </summary>
        public long DefaultShippingEu4
        {
            get => GetIntSetting("DefaultShippingEu4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingEu4", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand EU 5
        /// </summary>
        public double DefaultShippingEu5UpTo
        {
            get => GetDoubleSetting("DefaultShippingEu5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingEu5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten EU 5
        /// </summary>
        public long DefaultShippingEu5
        {
            get => GetIntSetting("DefaultShippingEu5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingEu5", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Welt 1
        /// </summary>
        public double DefaultShippingWo1UpTo
        {
            // Wo block: same layout, keys differ only by the Wo code.
            get => GetDoubleSetting("DefaultShippingWo1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingWo1UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Welt 1
        /// </summary>
        public long DefaultShippingWo1
        {
            get => GetIntSetting("DefaultShippingWo1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingWo1", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Welt 2
        /// </summary>
        public double DefaultShippingWo2UpTo
        {
            get => GetDoubleSetting("DefaultShippingWo2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingWo2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Welt 2
        /// </summary>
        public long DefaultShippingWo2
        {
            get => GetIntSetting("DefaultShippingWo2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingWo2", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Welt 3
        /// </summary>
        public double DefaultShippingWo3UpTo
        {
            get => GetDoubleSetting("DefaultShippingWo3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingWo3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Welt 3
        /// </summary>
        public long DefaultShippingWo3
        {
            // Tier 3 cost for Wo, default 0.
            get => GetIntSetting("DefaultShippingWo3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingWo3", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Welt 4
        /// </summary>
        public double DefaultShippingWo4UpTo
        {
            get => GetDoubleSetting("DefaultShippingWo4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingWo4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Welt 4
        /// </summary>
        public long DefaultShippingWo4
        {
            get => GetIntSetting("DefaultShippingWo4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingWo4", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Welt 5
        /// </summary>
        public double DefaultShippingWo5UpTo
        {
            get => GetDoubleSetting("DefaultShippingWo5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingWo5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Welt 5
        /// </summary>
        public long DefaultShippingWo5
        {
            get => GetIntSetting("DefaultShippingWo5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingWo5", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Fulfillment 1
        /// </summary>
        public double DefaultShippingFul1UpTo
        {
            // Ful block: same layout, keys differ only by the Ful code. This region exists only
            // for the Default tiers; the Premium tiers below have no Ful keys.
            get => GetDoubleSetting("DefaultShippingFul1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingFul1UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Fulfillment 1
        /// </summary>
        public long DefaultShippingFul1
        {
            get => GetIntSetting("DefaultShippingFul1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingFul1", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Fulfillment 2
        /// </summary>
        public double DefaultShippingFul2UpTo
        {
            get => GetDoubleSetting("DefaultShippingFul2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingFul2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Fulfillment 2
        /// </summary>
        public long DefaultShippingFul2
        {
            get => GetIntSetting("DefaultShippingFul2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingFul2", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Fulfillment 3
        /// </summary>
        public double DefaultShippingFul3UpTo
        {
            get => GetDoubleSetting("DefaultShippingFul3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingFul3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Fulfillment 3
        /// </summary>
        public long DefaultShippingFul3
        {
            get => GetIntSetting("DefaultShippingFul3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingFul3", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Fulfillment 4
        /// </summary>
        public double DefaultShippingFul4UpTo
        {
            get => GetDoubleSetting("DefaultShippingFul4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingFul4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Fulfillment 4
        /// </summary>
        public long DefaultShippingFul4
        {
            get => GetIntSetting("DefaultShippingFul4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingFul4", value, false);
                }
            }
        }

        /// <summary>
        ///     Von-Gewicht für Versand Fulfillment 5
        /// </summary>
        public double DefaultShippingFul5UpTo
        {
            get => GetDoubleSetting("DefaultShippingFul5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingFul5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Fulfillment 5
        /// </summary>
        public long DefaultShippingFul5
        {
            // Last Default tier cost; the Premium set begins below.
            get => GetIntSetting("DefaultShippingFul5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DefaultShippingFul5", value, false);
                }
            }
        }

        /// <summary>
        /// Premium Portal Versandkostenmodul
        /// </summary>
        public long PremiumShipping
        {
            // Ungated like DefaultShipping. The Premium tiers that follow use the same threshold
            // and cost layout and gating as the Default ones but cover only De, Au, Ch, Eu and Wo;
            // there is no PremiumShippingFul key, so code looping over regions has to skip Ful for
            // premium.
            get => GetIntSetting("PremiumShipping", 0);
            set => SetSetting("PremiumShipping", value, false);
        }

        public double PremiumShippingDe1UpTo
        {
            // First premium threshold for De, read as double with no default.
            get => GetDoubleSetting("PremiumShippingDe1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingDe1UpTo", value, false);
                }
            }
        }

        public long PremiumShippingDe1
        {
            // First premium cost for De, 0 when unset.
            get => GetIntSetting("PremiumShippingDe1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingDe1", value, false);
                }
            }
        }

        public double PremiumShippingDe2UpTo
        {
            get => GetDoubleSetting("PremiumShippingDe2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingDe2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Deutschland 2
        /// </summary>
        public long PremiumShippingDe2
        {
            get => GetIntSetting("PremiumShippingDe2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingDe2", value, false);
                }
            }
        }

        public double PremiumShippingDe3UpTo
        {
            get => GetDoubleSetting("PremiumShippingDe3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingDe3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Deutschland 3
        /// </summary>
        public long PremiumShippingDe3
        {
            get => GetIntSetting("PremiumShippingDe3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingDe3", value, false);
                }
            }
        }

        public double PremiumShippingDe4UpTo
        {
            get => GetDoubleSetting("PremiumShippingDe4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingDe4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Deutschland 4
        /// </summary>
        public long PremiumShippingDe4
        {
            get => GetIntSetting("PremiumShippingDe4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingDe4", value, false);
                }
            }
        }

        public double PremiumShippingDe5UpTo
        {
            get => GetDoubleSetting("PremiumShippingDe5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingDe5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Deutschland 5
        /// </summary>
        public long PremiumShippingDe5
        {
            get => GetIntSetting("PremiumShippingDe5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingDe5", value, false);
                }
            }
        }

        /// <summary>
        /// Premium Au block, same layout as premium De.
        /// </summary>
        public double PremiumShippingAu1UpTo
        {
            get => GetDoubleSetting("PremiumShippingAu1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingAu1UpTo", value, false);
                }
            }
        }

        public long PremiumShippingAu1
        {
            get => GetIntSetting("PremiumShippingAu1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingAu1", value, false);
                }
            }
        }

        public double PremiumShippingAu2UpTo
        {
            get => GetDoubleSetting("PremiumShippingAu2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingAu2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Österreich 2
        /// </summary>
        public long PremiumShippingAu2
        {
            get => GetIntSetting("PremiumShippingAu2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingAu2", value, false);
                }
            }
        }

        public double PremiumShippingAu3UpTo
        {
            get => GetDoubleSetting("PremiumShippingAu3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingAu3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Österreich 3
        /// </summary>
        public long PremiumShippingAu3
        {
            get => GetIntSetting("PremiumShippingAu3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingAu3", value, false);
                }
            }
        }

        public double PremiumShippingAu4UpTo
        {
            get => GetDoubleSetting("PremiumShippingAu4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingAu4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Österreich 4
        /// </summary>
        public long PremiumShippingAu4
        {
            get => GetIntSetting("PremiumShippingAu4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingAu4", value, false);
                }
            }
        }

        public double PremiumShippingAu5UpTo
        {
            get => GetDoubleSetting("PremiumShippingAu5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingAu5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Österreich 5
        /// </summary>
        public long PremiumShippingAu5
        {
            get => GetIntSetting("PremiumShippingAu5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingAu5", value, false);
                }
            }
        }

        /// <summary>
        /// Premium Ch block, same layout.
        /// </summary>
        public double PremiumShippingCh1UpTo
        {
            get => GetDoubleSetting("PremiumShippingCh1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingCh1UpTo", value, false);
                }
            }
        }

        public long PremiumShippingCh1
        {
            get => GetIntSetting("PremiumShippingCh1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingCh1", value, false);
                }
            }
        }

        public double PremiumShippingCh2UpTo
        {
            get => GetDoubleSetting("PremiumShippingCh2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingCh2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Schweiz 2
        /// </summary>
        public long PremiumShippingCh2
        {
            get => GetIntSetting("PremiumShippingCh2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingCh2", value, false);
                }
            }
        }

        public double PremiumShippingCh3UpTo
        {
            get => GetDoubleSetting("PremiumShippingCh3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingCh3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Schweiz 3
        /// </summary>
        public long PremiumShippingCh3
        {
            get => GetIntSetting("PremiumShippingCh3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingCh3", value, false);
                }
            }
        }

        public double PremiumShippingCh4UpTo
        {
            get => GetDoubleSetting("PremiumShippingCh4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingCh4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Schweiz 4
        /// </summary>
        public long PremiumShippingCh4
        {
            get => GetIntSetting("PremiumShippingCh4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingCh4", value, false);
                }
            }
        }

        public double PremiumShippingCh5UpTo
        {
            get => GetDoubleSetting("PremiumShippingCh5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingCh5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Schweiz 5
        /// </summary>
        public long PremiumShippingCh5
        {
            get => GetIntSetting("PremiumShippingCh5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingCh5", value, false);
                }
            }
        }

        /// <summary>
        /// Premium Eu block, same layout.
        /// </summary>
        public double PremiumShippingEu1UpTo
        {
            get => GetDoubleSetting("PremiumShippingEu1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingEu1UpTo", value, false);
                }
            }
        }

        public long PremiumShippingEu1
        {
            get => GetIntSetting("PremiumShippingEu1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingEu1", value, false);
                }
            }
        }

        public double PremiumShippingEu2UpTo
        {
            get => GetDoubleSetting("PremiumShippingEu2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingEu2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten EU 2
        /// </summary>
        public long PremiumShippingEu2
        {
            get => GetIntSetting("PremiumShippingEu2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingEu2", value, false);
                }
            }
        }

        public double PremiumShippingEu3UpTo
        {
            get => GetDoubleSetting("PremiumShippingEu3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingEu3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten EU 3
        /// </summary>
        public long PremiumShippingEu3
        {
            get => GetIntSetting("PremiumShippingEu3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingEu3", value, false);
                }
            }
        }

        public double PremiumShippingEu4UpTo
        {
            get => GetDoubleSetting("PremiumShippingEu4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingEu4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten EU 4
        /// </summary>
        public long PremiumShippingEu4
        {
            get => GetIntSetting("PremiumShippingEu4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingEu4", value, false);
                }
            }
        }

        public double PremiumShippingEu5UpTo
        {
            get => GetDoubleSetting("PremiumShippingEu5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingEu5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten EU 5
        /// </summary>
        public long PremiumShippingEu5
        {
            get => GetIntSetting("PremiumShippingEu5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingEu5", value, false);
                }
            }
        }

        /// <summary>
        /// Premium Wo block, same layout; it is the last premium region.
        /// </summary>
        public double PremiumShippingWo1UpTo
        {
            get => GetDoubleSetting("PremiumShippingWo1UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingWo1UpTo", value, false);
                }
            }
        }

        public long PremiumShippingWo1
        {
            get => GetIntSetting("PremiumShippingWo1", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingWo1", value, false);
                }
            }
        }

        public double PremiumShippingWo2UpTo
        {
            get => GetDoubleSetting("PremiumShippingWo2UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingWo2UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Welt 2
        /// </summary>
        public long PremiumShippingWo2
        {
            get => GetIntSetting("PremiumShippingWo2", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingWo2", value, false);
                }
            }
        }

        public double PremiumShippingWo3UpTo
        {
            get => GetDoubleSetting("PremiumShippingWo3UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingWo3UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Welt 3
        /// </summary>
        public long PremiumShippingWo3
        {
            get => GetIntSetting("PremiumShippingWo3", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingWo3", value, false);
                }
            }
        }

        public double PremiumShippingWo4UpTo
        {
            get => GetDoubleSetting("PremiumShippingWo4UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingWo4UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Welt 4
        /// </summary>
        public long PremiumShippingWo4
        {
            get => GetIntSetting("PremiumShippingWo4", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingWo4", value, false);
                }
            }
        }

        public double PremiumShippingWo5UpTo
        {
            get => GetDoubleSetting("PremiumShippingWo5UpTo");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingWo5UpTo", value, false);
                }
            }
        }

        /// <summary>
        ///     Versandkosten Welt 5
        /// </summary>
        public long PremiumShippingWo5
        {
            // Last premium cost; no Ful tier follows.
            get => GetIntSetting("PremiumShippingWo5", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("PremiumShippingWo5", value, false);
                }
            }
        }

        public bool ZahlungUebernehmen
        {
            // Defaults to true and is gated by IsAllowed().
            get => GetBoolSetting("ZahlungUebernehmen", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ZahlungUebernehmen", value, false);
                }
            }
        }

        public JTLAccess JtlAccess
        {
            get
            {
                // Lazy: the first read builds a JTLAccess from the "JtlAccess" mapping and caches
                // it in _jtlAccess, and later reads return that same object, so changes made to it
                // are seen by every later reader of this instance. The property has no setter.
                if (_jtlAccess != null)
                {
                    return _jtlAccess;
                }

                // The field is assigned only after SetData returns, so if SetData throws nothing
                // is cached and the next read tries again.
                var jtlAccess = new JTLAccess();
                jtlAccess.SetData(GetMapping("JtlAccess"));
                _jtlAccess = jtlAccess;
                return _jtlAccess;
            }
        }

        /// <summary>
        ///     Shopzugang des Händlers
        /// </summary>
        public MarketAccess Access
        {
            get
            {
                // Same lazy pattern as JtlAccess, but the mapping key is "ShopAccess"; the object
                // is built once per instance and reused.
                if (_marketAccess != null)
                {
                    return _marketAccess;
                }

                // Cached only after SetData succeeds, so a failing SetData leaves _marketAccess
                // null.
                var marketAccess = new MarketAccess();
                marketAccess.SetData(GetMapping("ShopAccess"));
                _marketAccess = marketAccess;
                return _marketAccess;
            }
        }

        /// <summary>
        ///     wie oft ist die benötigte Version der Wawi bereits in Folge ausgefallen
        /// </summary>
        public long APIWawiVersionFailureCount
        {
            // The failure counters default to 0 and the matching WasActiveBefore flags default to
            // true; all of them are ungated. The API and non-API version counters are separate
            // keys, each with its own flag.
            get => GetIntSetting("APIWawiVersionFailureCount", 0);
            set => SetSetting("APIWawiVersionFailureCount", value, false);
        }

        /// <summary>
        ///     war der Shop beim letzten Check aktiv ?
        /// </summary>
        public bool APIVersionFailureShopWasActiveBefore
        {
            get => GetBoolSetting("APIVersionFailureShopWasActiveBefore", true);
            set => SetSetting("APIVersionFailureShopWasActiveBefore", value, false);
        }

        /// <summary>
        ///     wie oft ist die benötigte Version der Wawi bereits in Folge ausgefallen
        /// </summary>
        public long WawiVersionFailureCount
        {
            // Separate from APIWawiVersionFailureCount; incrementing one does not touch the other.
            get => GetIntSetting("WawiVersionFailureCount", 0);
            set => SetSetting("WawiVersionFailureCount", value, false);
        }

        /// <summary>
        ///     war der Shop beim letzten Check aktiv ?
        /// </summary>
        public bool VersionFailureShopWasActiveBefore
        {
            get => GetBoolSetting("VersionFailureShopWasActiveBefore", true);
            set => SetSetting("VersionFailureShopWasActiveBefore", value, false);
        }

        /// <summary>
        ///     Wie oft ist die Anmeldung zum Markt User fehlgeschlagen
        /// </summary>
        public long MarketCredentialFailureCount
        {
            // The market and Wawi credential counters share one flag,
            // CredentialFailureShopWasActiveBefore, unlike the version counters, which have one
            // flag each.
            get => GetIntSetting("MarketCredentialFailureCount", 0);
            set => SetSetting("MarketCredentialFailureCount", value, false);
        }

        /// <summary>
        ///     Wie oft ist die Anmeldung zur Wawi wegen Usernamen fehlgeschlagen?
        /// </summary>
        public long WawiCredentialFailureCount
        {
            get => GetIntSetting("WawiCredentialFailureCount", 0);
            set => SetSetting("WawiCredentialFailureCount", value, false);
        }

        /// <summary>
        ///     War der Shop als letztes aktiv ?
        /// </summary>
        public bool CredentialFailureShopWasActiveBefore
        {
            // Defaults to true, so an unset shop reads as having been active before.
            get => GetBoolSetting("CredentialFailureShopWasActiveBefore", true);
            set => SetSetting("CredentialFailureShopWasActiveBefore", value, false);
        }

        public FeedbackSettings FeedbackSettings
        {
            get
            {
                // No cache, unlike JtlAccess and Access: each read builds a new FeedbackSettings
                // from the "Feedback" mapping, so changes made to a returned object are not seen
                // by the next read.
                var feedbackSettings = new FeedbackSettings();
                feedbackSettings.SetData(GetMapping("Feedback"));
                return feedbackSettings;
            }
        }

        /// <summary>
        ///     Gibt das JTL-Attribut an, das als Vakoname verwendet wird. (Null, falls nicht gewünscht)
        /// </summary>
        public Dictionary<string, string> VakoNameMapping => GetMapping("VakoNameMapping");

        /// <summary>
        /// Read-only view of the "AttributMapping" mapping; AttributMappingNew below is a different
        /// key holding JSON values, and neither property converts between them.
        /// </summary>
        public Dictionary<string, string> AttributMapping => GetMapping("AttributMapping");

        public bool InheritAttributeToParent
        {
            // Defaults to true and is gated by IsAllowed().
            get => GetBoolSetting("InheritAttributeToParent", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("InheritAttributeToParent", value, false);
                }
            }
        }

        public Dictionary<string, List<AttributDefinitionObject>> AttributMappingNew
        {
            get
            {
                // Returns an empty or filled dictionary rather than null. Each entry of the
                // "AttributMappingNew" mapping holds a name and a JSON array of
                // AttributDefinitionObject, and only entries whose key and value have content and
                // whose JSON yields a non-empty list are copied in.
                var result = new Dictionary<string, List<AttributDefinitionObject>>();

                try
                {
                    // An exception while reading the mapping itself is caught by the outer
                    // handler, logged as a warning, and the empty result is returned.
                    var container = GetMapping("AttributMappingNew");

                    // Erkennen, ob es die neue Schreibweise ist
                    if (container.Count > 0)
                    {
                        foreach (var item in container)
                        {
                            // Per-entry handler: malformed JSON in one entry is logged and
                            // skipped, so one bad value does not hide the others. Example: A →
                            // "[{...}]", B → "not json", C → "[]" yields a result containing only
                            // A.
                            try
                            {
                                // Ergebnis ist ein JSON-Kram
                                if (!StringExtensions.HasContent(item.Key, false) ||
                                    !StringExtensions.HasContent(item.Value, false))
                                {
                                    continue;
                                }

                                var key = item.Key;
                                var json = item.Value;
                                // Json.NET builds the list; a JSON null gives null, which the
                                // check below treats like an empty list.
                                var attributListe = JsonConvert.DeserializeObject<List<AttributDefinitionObject>>(json);

                                if (attributListe == null ||
                                    attributListe.Count == 0)
                                {
                                    continue;
                                }

                                // Add cannot meet a duplicate here because the source mapping is a
                                // dictionary and its keys are unique.
                                result.Add(key, attributListe);
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                return result;
            }
            set
            {
                // Inverse of the getter: each list is serialized to JSON and the rebuilt mapping
                // is handed to SetMapping. Entries with an empty key or a null or empty list are
                // dropped, so a round trip loses them. Example: {A: [x], B: []} stores only A, and
                // reading back gives {A: [x]}.
                if (IsAllowed())
                {
                    try
                    {
                        var container = new Dictionary<string, string>();

                        // A null value throws inside the outer try; the exception is logged and
                        // SetMapping is not reached, so the stored mapping is left unchanged.
                        foreach (var kv in value)
                        {
                            try
                            {
                                if (!StringExtensions.HasContent(kv.Key, false) ||
                                    kv.Value == null || kv.Value.Count == 0)
                                {
                                    continue;
                                }

                                var key = kv.Key;
                                // Serialization of one list can fail independently; the per-entry
                                // catch logs it and continues with the next entry.
                                var json = JsonConvert.SerializeObject(kv.Value);

                                if (!StringExtensions.HasContent(json, false))
                                {
                                    continue;
                                }

                                container.Add(key, json);
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }
                        }

                        // Called once with the rebuilt container after all entries are processed,
                        // not once per entry.
                        SetMapping("AttributMappingNew", container);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
            }
        }

        /// <summary>
        ///     Erlaubte Versanddienstleister vom Portal
        /// </summary>
        public List<long> LogisticanAllowedVersandart
        {
            // (long)x is an unboxing cast, so each stored element has to be a boxed long: a boxed
            // int throws InvalidCastException and a null element throws NullReferenceException
            // when the list is read. The returned list is a new copy on every read.
            get => GetListSetting("LogisticanAllowedVersandart").ConvertAll(x => (long) x);
            // Ungated; a null value throws NullReferenceException from ConvertAll before anything
            // is written.
            set => SetListSetting("LogisticanAllowedVersandart", value.ConvertAll(x => (object) x));
        }

        /// <summary>
        ///     Erlaubte Logistiker vom Portal
        /// </summary>
        public List<string> LogisticanAllowedLogistiker
        {
            // Same copy-on-read and string cast rules as DeepLStopwords.
            get => GetListSetting("LogisticanAllowedLogistiker").ConvertAll(x => (string) x);
            set => SetListSetting("LogisticanAllowedLogistiker", value.ConvertAll(x => (object) x));
        }

        public List<Paket> LogisticanParcel
        {
            // Every element is cast to Paket on read, so a stored element that cannot be converted
            // throws when the list is read; the returned list is a fresh copy.
            get => GetListSetting("LogisticanParcel").ConvertAll(x => (Paket) x);
            set => SetListSetting("LogisticanParcel", value.ConvertAll(x => (object) x));
        }

        /// <summary>
        ///     Bestimmt welche Sprachen unter keinen Umständen verwendet werden dürfen.
        /// </summary>
        public List<Sprache> DisallowedLanguages
        {
            // Stored independently of Language; nothing here stops Language from naming an entry
            // of this list. The setter is ungated.
            get => GetListSetting("DisallowedLanguages").ConvertAll(x => (Sprache) x);
            set => SetListSetting("DisallowedLanguages", value.ConvertAll(x => (object) x));
        }

        public TimeSpan[][][] OrderTimeSpans
        {
            // The whole three-level array is stored as one JSON string under the key, and each
            // read deserializes a fresh array, so editing an element of the result changes nothing
            // until the array is assigned back.
            get => JsonConvert.DeserializeObject<TimeSpan[][][]>(GetSetting("OrderTimeSpans", string.Empty));
            set
            {
                if (IsAllowed())
                {
                    // Json.NET serializes a null array to the text null, which reads back as null.
                    SetSetting("OrderTimeSpans", JsonConvert.SerializeObject(value), false);
                }
            }
        }

        public TimeSpan[][][] QuickTimeSpans
        {
            // Same JSON storage and copy-on-read rule as OrderTimeSpans, under its own key.
            get => JsonConvert.DeserializeObject<TimeSpan[][][]>(GetSetting("QuickTimeSpans", string.Empty));
            set
            {
                if (IsAllowed())
                {
                    SetSetting("QuickTimeSpans", JsonConvert.SerializeObject(value), false);
                }
            }
        }

        public TimeSpan[][][] LazyTimeSpans
        {
            // Same JSON storage as OrderTimeSpans, under its own key.
            get => JsonConvert.DeserializeObject<TimeSpan[][][]>(GetSetting("LazyTimeSpans", string.Empty));
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LazyTimeSpans", JsonConvert.SerializeObject(value), false);
                }
            }
        }

        public TimeSpan[][][] AddOnlyTimeSpans
        {
            // Same JSON storage as OrderTimeSpans, under its own key.
            get => JsonConvert.DeserializeObject<TimeSpan[][][]>(GetSetting("AddOnlyTimeSpans", string.Empty));
            set
            {
                if (IsAllowed())
                {
                    SetSetting("AddOnlyTimeSpans", JsonConvert.SerializeObject(value), false);
                }
            }
        }

        /// <summary>
        ///     Einstellungen zu den Bezahlmethoden vom Portal
        /// </summary>
        public List<ZahlungsartEinstellung> ZahlungsartEinstellungen
        {
            // Same copy-on-read rule as the other lists, but this setter is gated by IsAllowed(),
            // unlike the other list setters in this class.
            get => GetListSetting("ZahlungsartEinstellungen").ConvertAll(x => (ZahlungsartEinstellung) x);
            set
            {
                if (IsAllowed())
                {
                    SetListSetting("ZahlungsartEinstellungen", value.ConvertAll(x => (object) x));
                }
            }
        }

        /// <summary>
        ///     Gibt an welche Details der Artikel vom Shop geladen werden sollen
        /// </summary>
        public long ArticleDetailsFromShop
        {
            // Defaults to 0; ShopInsteadOfTrigger's getter compares it with OrderAsShop.
            get => GetIntSetting("ArticleDetailsFromShop", 0);
            set => SetSetting("ArticleDetailsFromShop", value, false);
        }

        public long ShopInsteadOfTrigger
        {
            get
            {
                // -1 when unset; any stored positive value is returned at once without looking at
                // the other keys.
                var shopInsteadOfTrigger = GetIntSetting("ShopInsteadOfTrigger", -1);

                if (shopInsteadOfTrigger > 0)
                {
                    return shopInsteadOfTrigger;
                }

                // Derivation for an unset or non-positive value: when ArticleDetailsFromShop is
                // positive and equals OrderAsShop, that number is adopted and written back, so
                // this getter can change stored settings. Example: stored -1,
                // ArticleDetailsFromShop 5, OrderAsShop 5 → stores and returns 5; with OrderAsShop
                // 3 it returns -1 and writes nothing. The write-back is not gated by IsAllowed().
                if (ArticleDetailsFromShop > 0 &&
                    ArticleDetailsFromShop == OrderAsShop)
                {
                    shopInsteadOfTrigger = ArticleDetailsFromShop;
                    SetSetting("ShopInsteadOfTrigger", shopInsteadOfTrigger, false);
                }
                return shopInsteadOfTrigger;
            }
            // Ungated; assigning 0 or a negative number lets the getter derive a value again on
            // the next read.
            set => SetSetting("ShopInsteadOfTrigger", value, false);
        }

        /// <summary>
        ///     Gibt an welche Details der Artikel vom Shop geladen werden sollen
        /// </summary>
        public long OrderAsShop
        {
            // Defaults to 0; a value of 0 here never satisfies the positive-number test in
            // ShopInsteadOfTrigger.
            get => GetIntSetting("OrderAsShop", 0);
            set => SetSetting("OrderAsShop", value, false);
        }

        public bool DebitorActive
        {
            // Defaults to false and is gated; DebitorMethod and DebitorSammelkontenMethod below
            // default to 0.
            get => GetBoolSetting("DebitorActive", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorActive", value, false);
                }
            }
        }

        public long DebitorMethod
        {
            get => GetIntSetting("DebitorMethod", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorMethod", value, false);
                }
            }
        }

        public long DebitorSammelkontenMethod
        {
            get => GetIntSetting("DebitorSammelkontenMethod", 0);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenMethod", value, false);
                }
            }
        }

        public string DebitorFestesSammelkonto
        {
            // Gated string, independent of the per-letter keys below.
            get => GetSetting("DebitorFestesSammelkonto", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorFestesSammelkonto", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_A
        {
            // Start of 27 gated string keys, one per letter A to Z and a final _Other, each read
            // and written independently; nothing here chooses among them or checks that any are
            // filled.
            get => GetSetting("DebitorSammelkontenNachname_A", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_A", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_B
        {
            get => GetSetting("DebitorSammelkontenNachname_B", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_B", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_C
        {
            get => GetSetting("DebitorSammelkontenNachname_C", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_C", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_D
        {
            get => GetSetting("DebitorSammelkontenNachname_D", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_D", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_E
        {
            get => GetSetting("DebitorSammelkontenNachname_E", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_E", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_F
        {
            get => GetSetting("DebitorSammelkontenNachname_F", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_F", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_G
        {
            get => GetSetting("DebitorSammelkontenNachname_G", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_G", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_H
        {
            get => GetSetting("DebitorSammelkontenNachname_H", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_H", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_I
        {
            get => GetSetting("DebitorSammelkontenNachname_I", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_I", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_J
        {
            get => GetSetting("DebitorSammelkontenNachname_J", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_J", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_K
        {
            get => GetSetting("DebitorSammelkontenNachname_K", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_K", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_L
        {
            get => GetSetting("DebitorSammelkontenNachname_L", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_L", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_M
        {
            // One of the per-letter keys; stored like the others with the second argument false.
            get => GetSetting("DebitorSammelkontenNachname_M", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_M", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_N
        {
            get => GetSetting("DebitorSammelkontenNachname_N", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_N", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_O
        {
            get => GetSetting("DebitorSammelkontenNachname_O", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_O", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_P
        {
            get => GetSetting("DebitorSammelkontenNachname_P", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_P", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_Q
        {
            get => GetSetting("DebitorSammelkontenNachname_Q", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_Q", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_R
        {
            get => GetSetting("DebitorSammelkontenNachname_R", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_R", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_S
        {
            get => GetSetting("DebitorSammelkontenNachname_S", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_S", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_T
        {
            get => GetSetting("DebitorSammelkontenNachname_T", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_T", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_U
        {
            get => GetSetting("DebitorSammelkontenNachname_U", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_U", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_V
        {
            get => GetSetting("DebitorSammelkontenNachname_V", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_V", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_W
        {
            get => GetSetting("DebitorSammelkontenNachname_W", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_W", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_X
        {
            get => GetSetting("DebitorSammelkontenNachname_X", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_X", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_Y
        {
            get => GetSetting("DebitorSammelkontenNachname_Y", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_Y", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_Z
        {
            get => GetSetting("DebitorSammelkontenNachname_Z", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_Z", value, false);
                }
            }
        }

        public string DebitorSammelkontenNachname_Other
        {
            // Last of the per-letter keys, stored the same way as A to Z.
            get => GetSetting("DebitorSammelkontenNachname_Other", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DebitorSammelkontenNachname_Other", value, false);
                }
            }
        }

        public Dictionary<string, string> DebitorSammelkontenZahlungsarten
        {
            // Ungated mapping, unlike the per-letter strings; the dictionary is passed to
            // SetMapping as given.
            get => GetMapping("DebitorSammelkontenZahlungsarten");
            set => SetMapping("DebitorSammelkontenZahlungsarten", value);
        }

        public bool NurElternBilder
        {
            // Ungated, while VarkombiBildReihenfolge below is gated.
            get => GetBoolSetting("NurElternBilder", false);
            set => SetSetting("NurElternBilder", value, false);
        }

        public VarkombiBildReihenfolgeEnum VarkombiBildReihenfolge
        {
            // Gated enum; its four members have the values 0 to 3, listed at the end of the class.
            get => GetEnumSetting<VarkombiBildReihenfolgeEnum>("VarkombiBildReihenfolge");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("VarkombiBildReihenfolge", value, false);
                }
            }
        }

        /// <summary>
        ///     gibt das Intervall an in dem ein Komplettabgleich durchgeführt werden soll.
        /// </summary>
        public CompleteUpdateIntervallEnum CompleteUpdateIntervall
        {
            // CompleteUpdateIntervall and NextCompleteUpdate are separate keys: changing the
            // interval does not recompute NextCompleteUpdate, which stays as stored until
            // assigned.
            get => GetEnumSetting<CompleteUpdateIntervallEnum>("CompleteUpdateIntervall");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("CompleteUpdateIntervall", value, false);
                }
            }
        }

        /// <summary>
        ///     Wann der Komplettabgleich wieder ausgeführt werden soll.
        /// </summary>
        public DateTime? NextCompleteUpdate
        {
            // Null when unset; the setter is ungated.
            get => GetDateTimeSettingsNullable("NextCompleteUpdate");
            set => SetSetting("NextCompleteUpdate", value, false);
        }

        public KonfigartikelModeEnum KonfigartikelMode
        {
            // Gated enum whose six members have the values 0 to 5.
            get => GetEnumSetting<KonfigartikelModeEnum>("KonfigartikelMode");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("KonfigartikelMode", value, false);
                }
            }
        }


        public bool UseJTLWorkflow
        {
            // Independent of JTLWorkflowAssemblyPath; turning this off leaves the stored path as
            // it is.
            get => GetBoolSetting("UseJTLWorkflow", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UseJTLWorkflow", value, false);
                }
            }
        }

        /// <summary>
        ///     Pfad zu der Assembly welche den Ordner in welchen JTL-Workflow objekte werfen kann
        /// </summary>
        private string LocalTLWorkflowAssemblyPath { get; set; }

        /// <summary>
        ///     Pfad zu der Assembly welche den Ordner in welchen JTL-Workflow objekte werfen kann
        /// </summary>
        public string JTLWorkflowAssemblyPath
        {
            get
            {
                // The path is resolved on first read and cached in LocalTLWorkflowAssemblyPath for
                // the rest of this instance's life, so a later change to the stored key made by
                // other means is not seen here.
                if (LocalTLWorkflowAssemblyPath == null)
                {
                    LocalTLWorkflowAssemblyPath = GetSetting("JTLWorkflowAssemblyPath", string.Empty);

                    if (!TextUtils.HasContent(LocalTLWorkflowAssemblyPath, false))
                    {
                        // A stored value that TextUtils.HasContent rejects is replaced by
                        // WawiUtils.GetInstallDirectory(), or by an empty string when that returns
                        // null. This fallback is cached but not written back to the key.
                        LocalTLWorkflowAssemblyPath = WawiUtils.GetInstallDirectory() ?? string.Empty;
                    }
                }

                return LocalTLWorkflowAssemblyPath;
            }
            set
            {
                if (IsAllowed())
                {
                    LocalTLWorkflowAssemblyPath = value;
                }

                SetSetting("JTLWorkflowAssemblyPath", value, false);
            }
        }

        /// <summary>
        ///     Pfad zu der JTLFileWatcherPatch.exe welche in externe shops patchen kann.
        /// </summary>
        private string LocalFileWatcherPatch { get; set; }

        /// <summary>
        ///     Pfad zu der JTLFileWatcherPatch.exe welche in externe shops patchen kann.
        /// </summary>
        public string FileWatcherPatch
        {
            get
            {
                // Cached after the first read like the workflow path, but with no fallback: the
                // value GetSetting returns for an unset key is what gets cached.
                if (LocalFileWatcherPatch == null)
                {
                    LocalFileWatcherPatch = GetSetting("FileWatcherPatch", string.Empty);
                }

                return LocalFileWatcherPatch;
            }
            set
            {
                if (IsAllowed())
                {
                    LocalFileWatcherPatch = value;
                }

                SetSetting("FileWatcherPatch", value, false);
            }
        }

        /// <summary>
        ///     Rechnung hochladen
        /// </summary>
        public bool InvoiceUpload
        {
            // Defaults to false and is gated; RefundUpload below is a separate key.
            get => GetBoolSetting("InvoiceUpload", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("InvoiceUpload", value, false);
                }
            }
        }

        /// <summary>
        ///     Rechnung hochladen
        /// </summary>
        public bool RefundUpload
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("RefundUpload", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RefundUpload", value, false);
                }
            }
        }

        public bool ZahlungsartNichtAendern
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("ZahlungsartNichtAendern", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ZahlungsartNichtAendern", value, false);
                }
            }
        }

        /// <summary>
        ///     Wie viele Tage addiert der Shop standardmäßig auf die WAWI-Lieferzeit?
        /// </summary>
        public long DeliveryTimeShopAddition
        {
            // Read without an explicit default and gated on write; not range-checked, so negative
            // values are stored as given.
            get => GetIntSetting("DeliveryTimeShopAddition");
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DeliveryTimeShopAddition", value, false);
                }
            }
        }

        /// <summary>
        ///     Bei Überverkauf die Position auf 0 Menge setzen, den Auftrag auf Stornierung und eine kaputte Lieferadresse setzen.
        /// </summary>
        public bool AutoStornoOnStockout
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("AutoStornoOnStockout", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("AutoStornoOnStockout", value, false);
                }
            }
        }

        /// <summary>
        ///     Nebenkategorie-Sortierung nutzen
        /// </summary>
        public bool UseKategorieSort
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("UseKategorieSort", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UseKategorieSort", value, false);
                }
            }
        }

        /// <summary>
        ///     Sucht im Artikel-Beschreibungsfeld nach Video-Links in welchen ?url= oder &imgurl= steht und löscht dieses aus der
        ///     Beschreibung und fügt es in das Video-Feld ein.
        /// </summary>
        public bool FindUrlInDesc
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("FindUrlInDesc", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("FindUrlInDesc", value, false);
                }
            }
        }

        /// <summary>
        ///     Anmerkung nicht mit in den Lieferhinweis übernehmen und den Bestellhinweis statt den Lieferhinweis übernehmen
        /// </summary>
        public bool UseBestellHinweisInsteadOfAnmerkung
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("UseBestellHinweisInsteadOfAnmerkung", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UseBestellHinweisInsteadOfAnmerkung", value, false);
                }
            }
        }

        public bool LoadMerkmale
        {
            // Defaults to true, unlike the No* flags that follow.
            get => GetBoolSetting("LoadMerkmale", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LoadMerkmale", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll die EAN bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoEan
        {
            // First of twelve No* flags, NoEan through NoMindestbestellmenge; each defaults to
            // false and is gated, so an unset shop has all twelve off.
            get => GetBoolSetting("NoEan", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoEan", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll die HAN bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoHan
        {
            get => GetBoolSetting("NoHan", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoHan", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll der Hersteller bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoHersteller
        {
            get => GetBoolSetting("NoHersteller", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoHersteller", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll der Erscheinungsdatum bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoErscheinungsdatum
        {
            get => GetBoolSetting("NoErscheinungsdatum", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoErscheinungsdatum", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll die ISBN bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoIsbn
        {
            get => GetBoolSetting("NoIsbn", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoIsbn", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll die UPC bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoUpc
        {
            // Independent of UseUpcInsteadEan and NoEan; setting it does not change either.
            get => GetBoolSetting("NoUpc", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoUpc", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll die TARIC bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoTaric
        {
            get => GetBoolSetting("NoTaric", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoTaric", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll das Herkunftsland bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoHerkunftsland
        {
            get => GetBoolSetting("NoHerkunftsland", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoHerkunftsland", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll die UVP bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoUvp
        {
            get => GetBoolSetting("NoUvp", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoUvp", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll if SEO bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoMeta
        {
            // Gated and default false like the other No* flags.
            get => GetBoolSetting("NoMeta", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoMeta", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll die Abnahmentervall bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoAbnahmeintervall
        {
            get => GetBoolSetting("NoAbnahmeintervall", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoAbnahmeintervall", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll die Mindestbestellmenge bei der Artikelsynchronisation ignoriert werden?
        /// </summary>
        public bool NoMindestbestellmenge
        {
            // Last of the twelve No* flags.
            get => GetBoolSetting("NoMindestbestellmenge", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("NoMindestbestellmenge", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll beim Exportieren des Vaters die Verknüpfung zum bestehenden Shopartikel nach dem aufspalten entfernt werden?
        /// </summary>
        public bool RemoveShopFromFather
        {
            get => GetBoolSetting("RemoveShopFromFather", false);
            set
            {
                if (IsAllowed())
                {
                    // Stores value && ForceEmulatedVakos, so true is kept only if
                    // ForceEmulatedVakos already reads true at assignment time. Example:
                    // ForceEmulatedVakos false, assign true → false stored; set ForceEmulatedVakos
                    // true first, then assign true → true stored. Turning ForceEmulatedVakos off
                    // later does not reset this key.
                    SetSetting("RemoveShopFromFather", value && ForceEmulatedVakos, false);
                }
            }
        }

        /// <summary>
        ///     Soll der ArtikelSync den Versand in den Shop ausführen?
        /// </summary>
        public bool DontSendStorno
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("DontSendStorno", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("DontSendStorno", value, false);
                }
            }
        }

        /// <summary>
        ///     Wurde der xml-feedname hochgeladen?
        /// </summary>
        public bool FeedNameUploaded
        {
            // Three feed slots follow the same pattern: an Uploaded flag plus Header and Footer
            // hash strings, for the main feed and for Additional1 and Additional2. All nine are
            // ungated, and the hashes are read through the GetSetting overload that takes
            // string.Empty.
            get => GetBoolSetting("FeedNameUploaded", false);
            set => SetSetting("FeedNameUploaded", value, false);
        }

        public string HeaderHash
        {
            // Read with the string.Empty overload of GetSetting, unlike the other string settings,
            // which pass a bool.
            get => GetSetting("HeaderHash", string.Empty);
            set => SetSetting("HeaderHash", value, false);
        }

        public string FooterHash
        {
            get => GetSetting("FooterHash", string.Empty);
            set => SetSetting("FooterHash", value, false);
        }

        /// <summary>
        ///     Wurde der xml-feedname hochgeladen?
        /// </summary>
        public bool FeedNameAdditional1Uploaded
        {
            // Second slot; independent of FeedNameUploaded.
            get => GetBoolSetting("FeedNameAdditional1Uploaded", false);
            set => SetSetting("FeedNameAdditional1Uploaded", value, false);
        }

        public string HeaderAdditional1Hash
        {
            get => GetSetting("HeaderAdditional1Hash", string.Empty);
            set => SetSetting("HeaderAdditional1Hash", value, false);
        }

        public string FooterAdditional1Hash
        {
            get => GetSetting("FooterAdditional1Hash", string.Empty);
            set => SetSetting("FooterAdditional1Hash", value, false);
        }

        /// <summary>
        ///     Wurde der xml-feedname hochgeladen?
        /// </summary>
        public bool FeedNameAdditional2Uploaded
        {
            // Third slot; independent of the other two.
            get => GetBoolSetting("FeedNameAdditional2Uploaded", false);
            set => SetSetting("FeedNameAdditional2Uploaded", value, false);
        }

        public string HeaderAdditional2Hash
        {
            get => GetSetting("HeaderAdditional2Hash", string.Empty);
            set => SetSetting("HeaderAdditional2Hash", value, false);
        }

        public string FooterAdditional2Hash
        {
            get => GetSetting("FooterAdditional2Hash", string.Empty);
            set => SetSetting("FooterAdditional2Hash", value, false);
        }

        public bool FeedHasDeleteLock
        {
            // Defaults to false and is ungated.
            get => GetBoolSetting("FeedHasDeleteLock", false);
            set => SetSetting("FeedHasDeleteLock", value, false);
        }

        public Dictionary<long, string> VersandKlassenMapping
        {
            // Five shipping-class mappings follow, keyed by long: two to string, two to long and
            // one to bool, read with GetIsMapping, GetIiMapping and GetIbMapping to match. Their
            // setters are gated and hand the whole dictionary to SetMapping. Two of the keys are
            // spelled Versandklassen with a lower-case k, so key strings have to be copied
            // exactly.
            get => GetIsMapping("VersandKlassenMapping");
            set
            {
                if (IsAllowed())
                {
                    // ReSharper disable once ExplicitCallerInfoArgument
                    SetMapping("VersandKlassenMapping", value);
                }
            }
        }

        public Dictionary<long, long> VersandKlassenLieferzeitAddMapping
        {
            // Long-to-long mapping read with GetIiMapping.
            get => GetIiMapping("VersandKlassenLieferzeitAddMapping");
            set
            {
                if (IsAllowed())
                {
                    // ReSharper disable once ExplicitCallerInfoArgument
                    SetMapping("VersandKlassenLieferzeitAddMapping", value);
                }
            }
        }

        public Dictionary<long, string> VersandKlassenVersandkostenMapping
        {
            // Long-to-string mapping read with GetIsMapping, like VersandKlassenMapping.
            get => GetIsMapping("VersandKlassenVersandkostenMapping");
            set
            {
                if (IsAllowed())
                {
                    // ReSharper disable once ExplicitCallerInfoArgument
                    SetMapping("VersandKlassenVersandkostenMapping", value);
                }
            }
        }

        public Dictionary<long, long> VersandklassenLieferzeitBisAdditionMapping
        {
            // Key spelled with a lower-case k, unlike the three above.
            get => GetIiMapping("VersandklassenLieferzeitBisAdditionMapping");
            set
            {
                if (IsAllowed())
                {
                    // ReSharper disable once ExplicitCallerInfoArgument
                    SetMapping("VersandklassenLieferzeitBisAdditionMapping", value);
                }
            }
        }

        public Dictionary<long, bool> VersandklassenSpeditionMapping
        {
            // Only the long-to-bool mapping of the five, read with GetIbMapping.
            get => GetIbMapping("VersandklassenSpeditionMapping");
            set
            {
                if (IsAllowed())
                {
                    // ReSharper disable once ExplicitCallerInfoArgument
                    SetMapping("VersandklassenSpeditionMapping", value);
                }
            }
        }

        public bool ForwardPriorityOrders
        {
            // Defaults to true and is ungated.
            get => GetBoolSetting("ForwardPriorityOrders", true);
            set => SetSetting("ForwardPriorityOrders", value, false);
        }

        public bool SwitchKurzBeschreibungToBeschreibung
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("SwitchKurzBeschreibungToBeschreibung", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("SwitchKurzBeschreibungToBeschreibung", value, false);
                }
            }
        }

        public bool LoadCrossSellings
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("LoadCrossSellings", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("LoadCrossSellings", value, false);
                }
            }
        }

        public bool UseShopBackgroundWorker
        {
            // Defaults to true and is gated by IsAllowed().
            get => GetBoolSetting("UseShopBackgroundWorker", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("UseShopBackgroundWorker", value, false);
                }
            }
        }

        /// <summary>
        ///     bis zu dieser Anzahl wird bei einer Shopänderung die follow-up Dialoge unterdrückt und einfach so bestätigt.
        /// </summary>
        public long ShopDeactivationLimit
        {
            // Falls back to DefaultShopDeactivationLimit (1) when unset; the value is not
            // range-checked on write.
            get => GetIntSetting("ShopDeactivationLimit", DefaultShopDeactivationLimit);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ShopDeactivationLimit", value, false);
                }
            }
        }

        /// <summary>
        ///     bis zu dieser Anzahl wird bei einer Shopänderung wird der Shop nicht automatisch aktiviert, und erst
        ///     bestätigt, wenn dieser de-/aktiviert wird
        /// </summary>
        public long ShopActivationLimit
        {
            // Falls back to DefaultShopActivationLimit (1) when unset; it shares no key with
            // ShopDeactivationLimit.
            get => GetIntSetting("ShopActivationLimit", DefaultShopActivationLimit);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ShopActivationLimit", value, false);
                }
            }
        }

        public bool ConsiderStockPolicy
        {
            // Defaults to true and is gated by IsAllowed().
            get => GetBoolSetting("ConsiderStockPolicy", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ConsiderStockPolicy", value, false);
                }
            }
        }

        public string RetourenTrackingPoolCarrier
        {
            // The RetourenTrackingPool settings consist of carrier, prefix and suffix strings with
            // gated setters and start, next-free and end numbers with ungated setters, each -1
            // when unset. This class does not check that start ≤ next ≤ end or advance the
            // next-free number; code that hands out numbers has to write it back itself.
            get => GetSetting("RetourenTrackingPoolCarrier", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingPoolCarrier", value, false);
                }
            }
        }

        public string RetourenTrackingPoolPrefix
        {
            get => GetSetting("RetourenTrackingPoolPrefix", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingPoolPrefix", value, false);
                }
            }
        }

        public string RetourenTrackingPoolSuffix
        {
            get => GetSetting("RetourenTrackingPoolSuffix", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingPoolSuffix", value, false);
                }
            }
        }

        public long RetourenTrackingPoolStartNumber
        {
            // -1 when unset; ungated.
            get => GetIntSetting("RetourenTrackingPoolStartNumber", -1);
            set => SetSetting("RetourenTrackingPoolStartNumber", value, false);
        }

        public long RetourenTrackingPoolNextFreeNumber
        {
            // -1 when unset; nothing here increments it.
            get => GetIntSetting("RetourenTrackingPoolNextFreeNumber", -1);
            set => SetSetting("RetourenTrackingPoolNextFreeNumber", value, false);
        }

        public long RetourenTrackingPoolEndNumber
        {
            // -1 when unset; not compared with the start or next-free number on write.
            get => GetIntSetting("RetourenTrackingPoolEndNumber", -1);
            set => SetSetting("RetourenTrackingPoolEndNumber", value, false);
        }

        public bool RetourenTrackingPoolWarningEnabled
        {
            // Defaults to false; the five limit flags below are separate keys and are stored
            // regardless of this flag.
            get => GetBoolSetting("RetourenTrackingPoolWarningEnabled", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingPoolWarningEnabled", value, false);
                }
            }
        }

        public bool RetourenTrackingPoolWarningLimit50
        {
            // The five threshold flags 50, 100, 200, 500 and 1000 are independent; only Limit100
            // defaults to true, so an unset shop has exactly that one on.
            get => GetBoolSetting("RetourenTrackingPoolWarningLimit50", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingPoolWarningLimit50", value, false);
                }
            }
        }

        public bool RetourenTrackingPoolWarningLimit100
        {
            // Defaults to true, the only limit flag that does.
            get => GetBoolSetting("RetourenTrackingPoolWarningLimit100", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingPoolWarningLimit100", value, false);
                }
            }
        }

        public bool RetourenTrackingPoolWarningLimit200
        {
            get => GetBoolSetting("RetourenTrackingPoolWarningLimit200", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingPoolWarningLimit200", value, false);
                }
            }
        }

        public bool RetourenTrackingPoolWarningLimit500
        {
            get => GetBoolSetting("RetourenTrackingPoolWarningLimit500", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingPoolWarningLimit500", value, false);
                }
            }
        }

        public bool RetourenTrackingPoolWarningLimit1000
        {
            get => GetBoolSetting("RetourenTrackingPoolWarningLimit1000", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingPoolWarningLimit1000", value, false);
                }
            }
        }

        public string RetourenTrackingPoolWarningMail
        {
            // Gated string; stored independently of the warning flags.
            get => GetSetting("RetourenTrackingPoolWarningMail", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingPoolWarningMail", value, false);
                }
            }
        }

        public bool RetourenTrackingIdIsSameAsSendTrackingId
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("RetourenTrackingIdIsSameAsSendTrackingId", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingIdIsSameAsSendTrackingId", value, false);
                }
            }
        }

        public bool RetourenTrackingIdSwitchedToNewMethod
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("RetourenTrackingIdSwitchedToNewMethod", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RetourenTrackingIdSwitchedToNewMethod", value, false);
                }
            }
        }

        public bool EnableExterneRechnung
        {
            // Defaults to true and is gated by IsAllowed().
            get => GetBoolSetting("EnableExterneRechnung", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("EnableExterneRechnung", value, false);
                }
            }
        }

        /// <summary>
        ///     Ich möchte eine Fehlermeldung bekommen, wenn eine Bestellung erfolgen will und diese aufgrund anderer
        ///     Voraussetzungen nicht im Wawi landen kann.
        /// </summary>
        public bool PushErrorToWawi
        {
            get => GetBoolSetting("PushErrorToWawi", false);
            set
            {
                // Early-return form of the same IsAllowed() gate used elsewhere; the effect is
                // identical.
                if (!IsAllowed())
                {
                    return;
                }

                SetSetting("PushErrorToWawi", value, false);
            }
        }

        /// <summary>
        ///     Ich möchte eine Fehlermeldung bekommen, wenn eine Bestellung erfolgen will und diese aufgrund anderer
        ///     Voraussetzungen nicht im Wawi landen kann.
        /// </summary>
        public TimeSpan[][][] ErrorTimeSpans
        {
            // Same JSON storage and copy-on-read rule as OrderTimeSpans, under its own key.
            get => JsonConvert.DeserializeObject<TimeSpan[][][]>(GetSetting("ErrorTimeSpans", string.Empty));
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ErrorTimeSpans", JsonConvert.SerializeObject(value), false);
                }
            }
        }

        public bool RetourenAnMPUebertragen
        {
            get => GetBoolSetting("RetourenAnMPUebertragen", false);
            set
            {
                // Same early-return gate as PushErrorToWawi.
                if (!IsAllowed())
                {
                    return;
                }

                SetSetting("RetourenAnMPUebertragen", value, false);
            }
        }

        public DateTime? RetourenStartdate
        {
            // Null when unset; the setter is ungated.
            get => GetDateTimeSettingsNullable("RetourenStartdate");
            set => SetSetting("RetourenStartdate", value, false);
        }

        /// <summary>
        ///     Soll der ArtikelSync mit override die Einstellungen für Teilversand ignorieren und erst auf Komplett setzen statt
        ///     Teilversender das ganze rüberzuhauen ?
        /// </summary>
        public bool OnlySetCompleteVersendetOrders
        {
            // OnlySetCompleteVersendetOrders and AlwaysSetAsCompleteVersendet are separate gated
            // keys; both can be true at once, and any precedence between them is left to the code
            // that reads them.
            get => GetBoolSetting("OnlySetCompleteVersendetOrders", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("OnlySetCompleteVersendetOrders", value, false);
                }
            }
        }

        /// <summary>
        ///     Soll der ArtikelSync alle Bestellungen immer auf Kommpletversand setzen? -als Priorität zu oberem Wert
        /// </summary>
        public bool AlwaysSetAsCompleteVersendet
        {
            // Defaults to false; its setter does not touch OnlySetCompleteVersendetOrders.
            get => GetBoolSetting("AlwaysSetAsCompleteVersendet", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("AlwaysSetAsCompleteVersendet", value, false);
                }
            }
        }

        public string ExternalMarketplaceOrderIdSuffix
        {
            // Gated string, independent of UseMarketplaceOrderId and its strategy.
            get => GetSetting("ExternalMarketplaceOrderIdSuffix", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("ExternalMarketplaceOrderIdSuffix", value, false);
                }
            }
        }

        /// <summary>
        ///     Option zum Speichern des Dateinamen, den Nutzer hochgeladen haben in der WAWI (dem Rechnung-
        ///     Gutschriftseintrag zugeordnet)
        /// </summary>
        public bool RechnungsFileHerunterladen
        {
            // Defaults to false; RechnungsDateiLokalPathToStore below is a separate key that this
            // flag does not check.
            get => GetBoolSetting("RechnungsFileHerunterladen", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RechnungsFileHerunterladen", value, false);
                }
            }
        }

        /// <summary>
        ///     Option zum Speichern des Dateinamen, den Nutzer hochgeladen haben in der WAWI (dem Rechnung-
        ///     Gutschriftseintrag zugeordnet)
        /// </summary>
        public string RechnungsDateiLokalPathToStore
        {
            // Gated string; no path check is made on write.
            get => GetSetting("RechnungsDateiLokalPathToStore", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RechnungsDateiLokalPathToStore", value, false);
                }
            }
        }

        /// <summary>
        ///     Option zur Generierung einer Rechnung beim Abholen der Bestellung
        /// </summary>
        public bool RechnungInWawiErzeugen
        {
            // Defaults to false and is gated by IsAllowed().
            get => GetBoolSetting("RechnungInWawiErzeugen", false);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("RechnungInWawiErzeugen", value, false);
                }
            }
        }

        public bool EnableRequestHash
        {
            // Defaults to true and is gated by IsAllowed().
            get => GetBoolSetting("EnableRequestHash", true);
            set
            {
                if (IsAllowed())
                {
                    SetSetting("EnableRequestHash", value, false);
                }
            }
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Has no body; the lazy fields start null, so the access objects and the two cached paths
        /// are resolved on first read.
        /// </summary>
        public ShopSettings()
        {
        }

        #endregion

        #region Static Fields

        /// <summary>
        /// One UnicornLogin shared by all instances and by both overloads that open their own
        /// connection; it is created when the type is initialized. Where a value is expected inside
        /// this class, the name UnicornLogin resolves to this field, so new
        /// DatabaseConnector(UnicornLogin) passes it.
        /// </summary>
        private static readonly UnicornLogin UnicornLogin = new UnicornLogin();

        #endregion

        /// <summary>
        /// Replace and Onlyorderid take the implicit values 2 and 3 by following AttachToExternal =
        /// 1; adding or reordering members before them would shift those numbers.
        /// </summary>
        public enum UseMarketplaceOrderIdStrategyEnum
        {
            AttachToInternal = 0,
            AttachToExternal = 1,
            // Names the ERP tables (024) use; where a meaning stands above, the name takes its value.
            Replace,
            Onlyorderid
        }

        /// <summary>
        /// Pending = 0 is also default(BestellungArtEnum).
        /// </summary>
        public enum BestellungArtEnum
        {
            Pending = 0,
            Editable = 1
        }

        /// <summary>
        /// Values are explicit, 0 to 4, so members can be reordered in source without changing
        /// their numbers; NextDay = 0 is the default value.
        /// </summary>
        public enum LogisticanPickupEnum
        {
            NextDay = 0,
            None = 1,
            Today = 2,
            NextButOneDay = 3,
            NextSpedificDay = 4
        }

        /// <summary>
        /// VaterKindVater and KindVaterKind take the implicit values 2 and 3 after KindVater = 1.
        /// </summary>
        public enum VarkombiBildReihenfolgeEnum
        {
            VaterKind = 0,
            KindVater = 1,
            // Orders the ERP tables (024) name.
            VaterKindVater,
            KindVaterKind
        }

        /// <summary>
        /// Disabled = 0 is default(CompleteUpdateIntervallEnum).
        /// </summary>
        public enum CompleteUpdateIntervallEnum
        {
            Disabled = 0,
            Weekly = 1,
            Monthly = 2,
            Quarterly = 3
        }

        /// <summary>
        /// PERHAPS, Vakos and ExcludeInJtlWawi take the implicit values 3, 4 and 5 after AsVariants
        /// = 2; None = 0 is the default value.
        /// </summary>
        public enum KonfigartikelModeEnum
        {
            None = 0,
            OnlyFather = 1,
            AsVariants = 2,
            // Names the ERP tables (024) use; where a meaning stands above, the name takes its value.
            PERHAPS,
            Vakos,
            ExcludeInJtlWawi
        }
    }
}
