/*
 * Sends shipping notices for one shop by SMS or e-mail. GetSendings joins finished shipments from
 * the Wawi database with orders in the Unicorn database, reading either the old or the current
 * Wawi schema. It turns each shipment that has a carrier name, a delivery address and customer
 * contact data into a Sending. SendNotifications then matches each Sending to one of the shop's
 * carriers, checks that the parcel was delivered today and tries at most one message. It records
 * the attempt through UBenachrichtigung.Save, and GetSendings checks that record to skip shipments
 * already handled, so anything skipped before the save is looked at again on a later run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Draderel.Addon.Benachrichtigungen.Carrier;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Sex;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using NewTable = Draderel.Wawi.JTL.NewTable;

namespace Draderel.Addon.Benachrichtigungen
{
    /// <summary>
    /// Holds no state: every call reads the shop settings afresh and opens its own database
    /// connections.
    /// </summary>
    public static class Benachrichtigung
    {
        /// <summary>
        /// Versendet die Versandbenachrichtigungen eines Shops.
        /// </summary>
        public static void SendNotifications(UShop shop)
        {
            // The null check runs before any settings or database access.
            if (shop == null)
            {
                throw new ArgumentNullException("shop");
            }

            ShopSettings shopSettings = ShopSettings.Load(shop);

            // With notifications switched off, the method returns before any database is queried.
            if (!shopSettings.BenachrichtigungActive)
            {
                return;
            }

            bool useSms = shopSettings.BenachrichtigungUseSms;
            bool useEMail = shopSettings.BenachrichtigungUseEMail;

            // At least one channel must be enabled, otherwise building the sendings would be
            // wasted work.
            if (!useSms && !useEMail)
            {
                return;
            }

            // The list already excludes shipments that have a saved notification record for the
            // same order, carrier name and ident code.
            List<Sending> sendings = GetSendings(shop, shopSettings);

            List<ILogistiker> logistikers = LogistikerUtils.GetAllLogistiker(shop);
            
            foreach (Sending sending in sendings)
            {
                // Only the first carrier whose IsLogistiker accepts the sending's carrier name
                // handles it; both exits of this block break out of the inner loop.
                foreach (ILogistiker logistiker in logistikers)
                {
                    if (logistiker.IsLogistiker(sending.Logistikparter))
                    {
                        // Waits 50 ms before each delivery-status query, so consecutive carrier
                        // checks are spaced by at least that much.
                        Thread.Sleep(50);

                        // Leaving without a save means no record exists, so the same shipment is
                        // offered again on the next run until the carrier reports it delivered
                        // today.
                        if (!logistiker.IsDeliveredToday(sending))
                        {
                            break;
                        }

                        // The sending's Between value is replaced only when the carrier supplies
                        // one, so an existing value survives an empty one.
                        if (logistiker.Between.HasContent())
                        {
                            sending.Between = logistiker.Between;
                        }

                        // The carrier's own name replaces the name read from the Wawi. This is the
                        // name the saved record and the messages receive.
                        sending.Logistikparter = logistiker.Name;

                        // For delivery countries flagged EU, a notice goes out only while the
                        // local time is strictly between 07:00 and 18:00. At 06:59 or at exactly
                        // 18:00 the loop breaks without saving, so the shipment is retried on a
                        // later run, while 12:30 proceeds. Non-EU countries have no time window.
                        if (sending.Kunde.Adresse.Land.Eu)
                        {
                            if (DateTime.Now.TimeOfDay <= new TimeSpan(7, 0, 0)) break;
                            if (DateTime.Now.TimeOfDay >= new TimeSpan(18, 0, 0)) break;
                        }

                        // Both stay null unless their channel succeeds; they are what the
                        // notification record stores as the address actually used.
                        string sms = null;
                        string email = null;

                        // SMS takes precedence. CheckMobil also rewrites Kunde.Mobil into its
                        // normalized form before SMS.Send reads it. E-mail is tried only when SMS
                        // is off or no usable mobile number exists, so a failed SMS does not fall
                        // back to e-mail.
                        if (useSms && CheckMobil(sending.Kunde))
                        {
                            try
                            {
                                // The number is recorded only when SMS.Send reports success.
                                if (SMS.Send(sending, shop)) sms = sending.Kunde.Mobil;
                            }
                            catch (Exception ex)
                            {
                                // A send failure is logged and swallowed, so the record below is
                                // still saved and the loop carries on with the next sending.
                                Log.Warning(ex);
                            }
                        }
                        else if (useEMail && CheckEMail(sending.Kunde) && !sending.Marketplace.Trim().ToLower().Equals("amazon"))
                        {
                            // Reached only when the SMS branch did not apply, the customer has an
                            // e-mail address, and the order's marketplace, trimmed and
                            // lower-cased, is not "amazon".
                            try
                            {
                                EMail.Send(sending, shop);

                                // Set only after EMail.Send returned without throwing.
                                email = sending.Kunde.Email;
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex);
                            }
                        }

                        // The record is saved whether or not a message went out; with both values
                        // null it still marks the shipment as handled. Because GetSendings skips
                        // recorded shipments, a failed send is not attempted again.
                        DatabaseConnector.DoWith(delegate(DatabaseConnector unicorn)
                                                     {
                                                         UBenachrichtigung.Save(unicorn, shop, sending, email, sms);
                                                     }, new UnicornLogin());
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Prefers the stored mobile number and uses Telefon only when Mobil is empty. If Mobil has
        /// content but GetMobil rejects it, Telefon is not tried. On success Kunde.Mobil is
        /// overwritten with the normalized number as a side effect.
        /// </summary>
        private static bool CheckMobil(Kunde kunde)
        {
            if (kunde.Mobil != null && kunde.Mobil.HasContent())
            {
                string mobil = GetMobil(kunde.Mobil, kunde);
                if (mobil.HasContent())
                {
                    kunde.Mobil = mobil;
                    return true;
                }
            }
            else if (kunde.Telefon != null && kunde.Telefon.HasContent())
            {
                string mobil = GetMobil(kunde.Telefon, kunde);
                if (mobil.HasContent())
                {
                    kunde.Mobil = mobil;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Normalizes a phone number to digits with an international "00" prefix and returns it
        /// only when it starts with one of the prefixes from Vorwahlen.GetThem(); otherwise it
        /// returns an empty string.
        /// </summary>
        public static string GetMobil(string input, Kunde kunde)
        {
            List<string> vorwahlen = Vorwahlen.GetThem();

            input = input.Trim();

            // A leading "+" becomes "00", e.g. "+49 171 1234567" turns into "0049 171 1234567".
            if (input.Substring(0, 1).Equals("+"))
            {
                input = "00" + input.Substring(1);
            }

            // Every non-digit is removed, so the example becomes "00491711234567" and
            // "0171/123-4567" becomes "01711234567".
            input = new System.Text.RegularExpressions.Regex(@"[^\d]").Replace(input, string.Empty);

            // A number without "00" is taken as national: its first digit, normally the trunk
            // zero, is dropped and the delivery country's Vorwahl is put in front. With a Vorwahl
            // of "0049", "01711234567" becomes "00491711234567". A number that had no leading zero
            // still loses its first digit.
            if (input.Length > 0 && !input.StartsWith("00")) input = kunde.Adresse.Land.Vorwahl + input.Substring(1);

            // Only a number beginning with one of the listed prefixes is accepted; the list's
            // order does not matter because the first match returns the whole number.
            foreach (string vorwahl in vorwahlen)
            {
                if (input.StartsWith(vorwahl))
                {
                    return input;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks only that an address is present, not that it is well formed.
        /// </summary>
        private static bool CheckEMail(Kunde kunde)
        {
            if (kunde.Email != null && kunde.Email.HasContent())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the sendings for all finished shipments since the activation date, skipping any
        /// shipment that lacks an order in Unicorn, a delivery address, a carrier name or customer
        /// contact data. It also skips shipments whose order carries the NoSMS attribute and
        /// shipments that were already notified.
        /// </summary>
        private static List<Sending> GetSendings(UShop shop, ShopSettings shopSettings)
        {
            DateTime since = shopSettings.BenachrichtigungActiveSince;

            List<Sending> sendings = new List<Sending>();

            // Both connections stay open for the whole loop and are disposed when it ends,
            // including when an exception escapes.
            using (DatabaseConnector unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                using (DatabaseConnector wawi = new DatabaseConnector(shopSettings.JtlAccess))
                {
                    // The schema check is made once per run and selects the table classes used for
                    // every shipment below.
                    bool oldWawi = TVersion.IsOld(wawi, shop.Id);

                    foreach (TVersand tVersand in TVersand.GetDoneSinceMaxOneMonth(wawi, since))
                    {
                        int kLieferschein = tVersand.Lieferschein;
                        // The delivery note is mapped to its order id; shipments without one are
                        // skipped.
                        int? kBestellung = oldWawi
                                               ? TLieferschein.GetBestellungIdIdById(wawi, kLieferschein)
                                               : NewTable.TLieferschein.GetBestellungIdIdById(wawi, kLieferschein);

                        if (kBestellung.HasValue)
                        {
                            int kBestellungValue = kBestellung.Value;

                            // Only orders that Unicorn knows for this shop by their Wawi id
                            // produce a notice.
                            UBestellung bestellung = UBestellung.GetByWawiId(unicorn, shop, new Bestellung() { WawiId = kBestellungValue });

                            if (bestellung != null)
                            {
                                // The current schema keeps the delivery address under the order's
                                // own id (tAuftragAdresse).
                                int? kLieferadresse = oldWawi
                                                          ? TBestellung.GetLieferAdresseIdById(wawi, kBestellungValue)
                                                          : kBestellungValue;

                                if (kLieferadresse.HasValue)
                                {
                                    int kLieferadresseValue = kLieferadresse.Value;

                                    // An order attribute NoSMS with value "True" suppresses the
                                    // notice on both channels, not only SMS.
                                    if (
                                        !TBestellungAttribute.ExistsByValues(wawi, kBestellungValue, "NoSMS",
                                                                             "True"))
                                    {
                                        // The current schema's address is copied into the old
                                        // TLieferadresse type, so the code below reads one type
                                        // for both schemas.
                                        TLieferadresse lieferadresse = oldWawi
                                            ? TLieferadresse.GetById(wawi, kLieferadresseValue)
                                            : GetLieferadresse(NewTable.TAuftragAdresse.GetLieferadresseByAuftragId(wawi, kLieferadresseValue));

                                        if (lieferadresse != null)
                                        {
                                            // The carrier name comes from the shipment's logistics
                                            // id. When it is empty, the shipping information
                                            // derived from the shipment, the delivery postcode and
                                            // the order supplies the Versanddienstleister instead.
                                            string logistik = TLogistik.GetNameById(wawi, tVersand.Logistik);

                                            if (logistik.IsNullOrEmpty())
                                            {
                                                VersandInfo info = tVersand.ToVersandInfo(wawi, lieferadresse.PLZ, kBestellungValue, shop);

                                                if (info != null && info.Versanddienstleister.HasContent())
                                                {
                                                    logistik = info.Versanddienstleister;
                                                }
                                            }

                                            // A shipment without any carrier name cannot be
                                            // matched to a carrier later and is dropped.
                                            if (!logistik.IsNullOrEmpty())
                                            {
                                                // The customer is looked up by the Unicorn order's
                                                // WawiOrderId.
                                                Kunde kunde = GetKunde(unicorn, wawi, bestellung.WawiOrderId, oldWawi);

                                                // Duplicate check: a saved notification for this
                                                // order, carrier name and ident code means the
                                                // shipment was already handled.
                                                if (kunde != null && kunde.HasAnyKontaktdaten() && UBenachrichtigung.GetByValues(unicorn, bestellung, logistik, tVersand.IdentCode) == null)
                                                {
                                                    // Missing customer phone numbers are filled from the
                                                    // delivery address. Telefon prefers the address's
                                                    // Tel and Mobil prefers its Mobil, each falling back
                                                    // to the other, so an address with a single number
                                                    // puts it into both fields.
                                                    if (kunde.Telefon.IsNullOrEmpty())
                                                    {
                                                        if (lieferadresse.Tel.HasContent())
                                                        {
                                                            kunde.Telefon = lieferadresse.Tel;
                                                        }
                                                        else if (lieferadresse.Mobil.HasContent())
                                                        {
                                                            kunde.Telefon = lieferadresse.Mobil;
                                                        }
                                                    }

                                                    if (kunde.Mobil.IsNullOrEmpty())
                                                    {
                                                        if (lieferadresse.Mobil.HasContent())
                                                        {
                                                            kunde.Mobil = lieferadresse.Mobil;
                                                        }
                                                        else if (lieferadresse.Tel.HasContent())
                                                        {
                                                            kunde.Mobil = lieferadresse.Tel;
                                                        }
                                                    }

                                                    // The gender guessed from the first name overwrites
                                                    // the customer's value only when the lookup is
                                                    // conclusive; NA keeps what GetKunde set.
                                                    Geschlecht sex = Sex.GetSex(unicorn, kunde.Vorname ?? string.Empty);

                                                    if (sex != Geschlecht.NA)
                                                    {
                                                        kunde.Geschlecht = sex;
                                                    }

                                                    // The sending carries the customer record, which
                                                    // CheckMobil and CheckEMail read, and separately the
                                                    // delivery address as Lieferanschrift.
                                                    Sending sending = new Sending
                                                                          {
                                                                              Marketplace = bestellung.Marketplace,
                                                                              ShopId = bestellung.ShopId,
                                                                              WawiOrderId = bestellung.WawiOrderId.ToString(),
                                                                              MarketplaceOrderId = bestellung.MarketplaceOrderId,
                                                                              OrderDate = bestellung.OrderDate,
                                                                              Logistikparter = logistik,
                                                                              IdentCode = tVersand.IdentCode,
                                                                              SendDate = tVersand.Erstellt,
                                                                              Kunde = kunde,
                                                                              Lieferanschrift = new Anschrift
                                                                                                    {
                                                                                                        Firma = lieferadresse.Firma,
                                                                                                        Anrede = lieferadresse.Anrede,
                                                                                                        Email = lieferadresse.Mail,
                                                                                                        Fax = lieferadresse.Fax,
                                                                                                        FirmenZusatz = lieferadresse.Zusatz,
                                                                                                        Mobil = lieferadresse.Mobil,
                                                                                                        Telefon = lieferadresse.Tel,
                                                                                                        Vorname =
                                                                                                            lieferadresse.
                                                                                                            Vorname,
                                                                                                        Nachname =
                                                                                                            lieferadresse.
                                                                                                            Name,
                                                                                                        Adresse = new Adresse
                                                                                                                      {
                                                                                                                          Straße = lieferadresse.Strasse,
                                                                                                                          PLZ = lieferadresse.PLZ,
                                                                                                                          Ort = lieferadresse.Ort,
                                                                                                                          Bundesland = lieferadresse.Bundesland,
                                                                                                                          Land = Land.GetLand(
                                                                                                                              lieferadresse.
                                                                                                                                  Land)
                                                                                                                      }
                                                                                                    }
                                                                          };

                                                    sendings.Add(sending);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return sendings;
        }

        /// <summary>
        /// The current schema reads the customer from the order's billing address. The old schema
        /// goes through the order's customer id to the customer row. Either path returns null when
        /// a row is missing, and WithAnrede passes that null through.
        /// </summary>
        private static Kunde GetKunde(DatabaseConnector unicorn, DatabaseConnector wawi, long kBestellung, bool oldWawi)
        {
            if (!oldWawi) return WithAnrede(unicorn, GetAuftragKunde(wawi, kBestellung));

            long? kKunde = TBestellung.GetKundeIdById(wawi, kBestellung, false);
            if (!kKunde.HasValue) return null;

            TKunde tKunde = TKunde.GetById(wawi, kKunde.Value, false);
            if (tKunde == null) return null;

            // The customer's country resolves from tKunde.Land, or from an empty string when that
            // is null; GetMobil later reads its Vorwahl.
            return WithAnrede(unicorn, new Kunde
                       {
                           Anrede = tKunde.Anrede,
                           Vorname = tKunde.Vorname,
                           Nachname = tKunde.Name,
                           Firma = tKunde.Firma,
                           Mobil = tKunde.Mobil,
                           Kundennummer = tKunde.KundenNr,
                           Telefon = tKunde.Tel,
                           Adresse = new Adresse
                                         {
                                             Land = Land.GetLand(tKunde.Land ?? string.Empty)
                                         },
                           Email = tKunde.EMail
                       });
        }

        /// <summary>
        /// The current schema's customer of an order, as its order reads it: the billing address
        /// (tAuftragAdresse) with the customer number from tkunde; null without a billing address.
        /// </summary>
        private static Kunde GetAuftragKunde(DatabaseConnector wawi, long kAuftrag)
        {
            NewTable.TAuftragAdresse rechnungsadresse = NewTable.TAuftragAdresse.GetRechnungsadresseByAuftragId(wawi, kAuftrag);
            if (rechnungsadresse == null) return null;

            Kunde kunde = rechnungsadresse.ConvertToKunde();
            // The null-conditional leaves Kundennummer null when no customer row exists, instead
            // of dropping the whole customer.
            kunde.Kundennummer = NewTable.TKunde.GetById(wawi, rechnungsadresse.Kunde)?.KundenNr;
            return kunde;
        }

        /// <summary>
        /// The current schema's delivery address with the fields the notice reads; null without one.
        /// </summary>
        private static TLieferadresse GetLieferadresse(NewTable.TAuftragAdresse adresse)
        {
            if (adresse == null) return null;

            // Only the fields the sending and the carrier lookup read are copied.
            return new TLieferadresse
                       {
                           Firma = adresse.Firma,
                           Anrede = adresse.Anrede,
                           Vorname = adresse.Vorname,
                           Name = adresse.Name,
                           Strasse = adresse.Strasse,
                           PLZ = adresse.PLZ,
                           Ort = adresse.Ort,
                           Land = adresse.Land,
                           Tel = adresse.Tel,
                           Zusatz = adresse.Zusatz,
                           Mobil = adresse.Mobil,
                           Mail = adresse.Mail,
                           Fax = adresse.Fax,
                           Bundesland = adresse.Bundesland
                       };
        }

        /// <summary>
        /// Keeps an existing salutation and fills a missing one from the first name's gender.
        /// </summary>
        private static Kunde WithAnrede(DatabaseConnector unicorn, Kunde kunde)
        {
            if (kunde == null) return null;

            string anrede = kunde.Anrede;
            if (anrede.IsNullOrEmpty())
            {
                // Herr oder Frau ist immer besser als nichts beim Versand :-)

                switch (Sex.GetSex(unicorn, kunde.Vorname ?? string.Empty))
                {
                    // An unknown gender leaves an empty salutation, so a null Anrede is normalized
                    // to an empty string.
                    case Geschlecht.NA:
                        anrede = string.Empty;
                        break;
                    case Geschlecht.M:
                        anrede = "Herr";
                        break;
                    case Geschlecht.W:
                        anrede = "Frau";
                        break;
                    // Any Geschlecht value other than NA, M or W throws. Nothing in GetSendings or
                    // SendNotifications catches it, so the run for this shop ends there.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Written back in every case, so the returned customer is the same instance that was
            // passed in.
            kunde.Anrede = anrede;
            return kunde;
        }
    }
}
