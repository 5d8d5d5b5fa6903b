/*
 * Reconciles one imported marketplace order with its order record in the Wawi database. It reports
 * sales statistics once, syncs the order's release, hold and payment state, and fills blanks in
 * the customer record and in the order's billing and delivery addresses. Input comes from the
 * incoming Bestellung and the UBestellung tracking row in the unicorn database. Flags on that row
 * (Statistic, Locked, Paid) are written back so later calls skip finished steps or reverse a lock.
 * Most steps have their own try/catch that logs a warning and moves on, but the payment branch can
 * return early and skip all address work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.Workflow;
using DatabaseConnector = Draderel.Common.Database.DatabaseConnector;
using Draderel.Wawi.CYLATRO.NewTable;
using TAdresse = Draderel.Wawi.JTL.NewTable.TAdresse;
using TKunde = Draderel.Wawi.JTL.NewTable.TKunde;
using TSpracheUsed = Draderel.Wawi.JTL.NewTable.TSpracheUsed;

namespace Draderel.Wawi.JTL;

public partial class JtlConnector
{
    /// <summary>
    /// Called with an order that already has a Wawi counterpart id in uBestellung.WawiOrderId. The
    /// steps run in a fixed order: statistics, order lookup, release and lock, payment, payment
    /// method, customer, then addresses. The tAuftrag resolved once near the top is reused by every
    /// later step, and no step runs a second lookup.
    /// </summary>
    private void CheckFlags(DatabaseConnector wawi, DatabaseConnector unicorn, Bestellung bestellung, UBestellung uBestellung, TZahlungsart tZahlungsart, string licence, string haendlerPlz, Land haendlerLand, UShop uShop, ShopSettings settings)
    {
        // Statistics are sent only while the Statistic flag is unset. The flag is written only
        // after a successful send, so a failed send is retried on the next call.
        if (!uBestellung.Statistic)
        {
            // Cancelled orders use a separate send path that skips both the currency conversion
            // and the article mapping below.
            if (uBestellung.Canceled)
            {
                if (Common.Statistic.SendCancelled(bestellung, licence))
                {
                    Log.ReleaseVerbose("Bestellung set statistics, {0}", bestellung.ShopId);
                    UBestellung.SetStatistic(unicorn, this.Shop, bestellung, true);
                }
            }
            else
            {
                // Converts Gesamtkosten by dividing it by the currency rate. This changes
                // bestellung.Gesamtkosten in place, and the payment block further down uses that
                // same value. Example: a total of 110 with a rate of 1.1 becomes 100.
                if (bestellung.Waehrung != Waehrung.Unknown)
                {
                    try
                    {
                        UKurs uKurs = UKurs.GetUKurs(unicorn, bestellung.Waehrung);
                        decimal kurs;
                        // The cached rate from unicorn is used only if it was checked within the
                        // last two days and is not negative. A cached rate of 0 passes this test
                        // and then falls to a divisor of 1 below.
                        if (uKurs != null && uKurs.LastCheck != null && uKurs.LastCheck.Value > DateTime.Now.AddDays(-2.0) && uKurs.Kurs >= 0m)
                        {
                            kurs = uKurs.Kurs;
                        }
                        else
                        {
                            // Fallback reads the rate from the Wawi currency table. TVersion.IsOld
                            // for the shop decides which table class is queried.
                            kurs = (decimal)(TVersion.IsOld(wawi, uShop.Id) ? Table.TWaehrung.GetKurs(wawi, bestellung.Waehrung) : NewTable.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                        }

                        // A zero or negative rate gives a divisor of 1, which leaves the total
                        // unchanged. Example: kurs 0 gives divisor 1 and no division. kurs 0.85
                        // turns 85 into 100.
                        decimal divisor = ((kurs > 0m) ? kurs : 1m);
                        if (divisor != 1m)
                        {
                            bestellung.Gesamtkosten /= divisor;
                        }
                    }
                    catch (Exception ex)
                    {
                        // On any error the conversion is skipped and statistics are still sent
                        // with the unconverted total.
                        Log.Warning(ex.Message, this.Shop);
                    }
                }

                try
                {
                    // Mappings are loaded for each article before Send. An exception ends the loop
                    // for the remaining articles, but Send still runs.
                    foreach (Artikel artikel in bestellung.Artikel)
                    {
                        TArtikel.LoadMapping(wawi, uShop, artikel, settings);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }

                // SetStatistic runs only when Send reports success, which keeps the retry
                // behaviour described above.
                if (Common.Statistic.Send(bestellung, licence, haendlerLand, haendlerPlz, unicorn, uShop))
                {
                    Log.ReleaseVerbose("Bestellung set statistics, {0}", bestellung.ShopId);
                    UBestellung.SetStatistic(unicorn, this.Shop, bestellung, true);
                }
            }
        }

        // The order is first looked up by the stored id. A failed lookup is logged and treated the
        // same as a missing order.
        TAuftrag tAuftrag = null;
        try
        {
            tAuftrag = TAuftrag.GetById(wawi, uBestellung.WawiOrderId);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, this.Shop);
        }

        if (tAuftrag == null)
        {
            try
            {
                // If the stored order no longer exists, the merge log is asked for the id of the
                // order it was merged into. Zero or a negative value means no merge was recorded,
                // and tAuftrag stays null.
                int newWawiOrderId = TAuftragMergeLog.GetNewWawiOrderId(wawi, uBestellung.WawiOrderId);
                if (newWawiOrderId > 0)
                {
                    tAuftrag = TAuftrag.GetById(wawi, newWawiOrderId);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        // Every Wawi order change below needs a resolved order. Without one, only the paid flag
        // and the customer update can still run.
        if (tAuftrag != null)
        {
            // Release runs once the order has left the Eingegangen state or is marked paid through
            // either paid field.
            if (bestellung.BestellStatus != Status.Eingegangen || bestellung.Bezahlt || bestellung.Paid)
            {
                // Any positive process status is reset to 0 before the order is written back.
                if (tAuftrag.VorgangStatus > 0)
                {
                    tAuftrag.VorgangStatus = 0;
                }

                TVorgangstatus.GetName(wawi, tAuftrag.VorgangStatus);
                // For open or in-progress orders the pending flag is also cleared. The payment
                // method is overwritten unless the shop settings forbid changing it.
                if (bestellung.BestellStatus == Status.Offen || bestellung.BestellStatus == Status.InBearbeitung)
                {
                    tAuftrag.VorgangStatus = 0;
                    tAuftrag.Pending = 0;
                    if (!settings.ZahlungsartNichtAendern)
                    {
                        tAuftrag.Zahlungsart = (int)tZahlungsart.Id;
                    }
                }

                Log.ReleaseVerbose("Bestellung freigeben, {0}", bestellung.ShopId);
                try
                {
                    // AuftragAendern writes the changed tAuftrag fields back to Wawi. A failure
                    // here is logged and the lock handling below still runs.
                    Procedures.Wawi.AuftragAendern(wawi, tAuftrag);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
            }

            try
            {
                // Locking happens only when it is not yet marked locally, the marketplace reports
                // InPruefung, and the Wawi order has no hold reason yet. This prevents locking
                // twice or replacing a reason set by someone else.
                if (!uBestellung.Locked && bestellung.BestellStatus == Status.InPruefung && tAuftrag.RueckhalteGrund <= 0L)
                {
                    // The hold reason is looked up or created by its fixed text. It is used only
                    // if a valid positive id comes back.
                    TRueckhalteGrund tRueckhalteGrund = TRueckhalteGrund.GetOrCreate(wawi, "In Prüfung durch Marktplatz");
                    if (tRueckhalteGrund != null && tRueckhalteGrund.Id > 0)
                    {
                        tAuftrag.Pending = 1;
                        tAuftrag.RueckhalteGrund = (int)tRueckhalteGrund.Id;
                        Procedures.Wawi.AuftragAendern(wawi, tAuftrag);
                        // The local Locked flag is set only after the Wawi order is updated, so
                        // the unlock branch below can later find and reverse this lock.
                        UBestellung.SetLocked(unicorn, this.Shop, bestellung, true);
                        Log.ReleaseVerbose("Bestellung gesperrt, {0}", bestellung.ShopId);
                        TLog.OrderChanged(wawi, this.Shop, bestellung, $"[{bestellung.WawiId}] Bestellung gesperrt, wird vom Marktplatz aktuell geprüft");
                    }
                }

                // Unlocking needs the local lock flag, a status other than InPruefung, and a
                // positive hold reason. It then clears Pending and resets the hold reason to 0,
                // whichever reason is set.
                if (uBestellung.Locked && bestellung.BestellStatus != Status.InPruefung && tAuftrag.RueckhalteGrund > 0)
                {
                    tAuftrag.Pending = 0;
                    tAuftrag.RueckhalteGrund = 0;
                    Procedures.Wawi.AuftragAendern(wawi, tAuftrag);
                    UBestellung.SetLocked(unicorn, this.Shop, bestellung, false);
                    Log.ReleaseVerbose("Bestellung entsperrt, {0}", bestellung.ShopId);
                    TLog.OrderChanged(wawi, this.Shop, bestellung, $"[{bestellung.WawiId}] Bestellung entsperrt, wurde vom Marktplatz zuerst geprüft");
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
        }

        // A payment is booked only on the change from not paid to paid. Shipped orders count as
        // paid. Example: uBestellung.Paid false and status Versandt gives becamePaid true. A
        // second call sees Paid true and skips this block.
        bool wasPaid = uBestellung.Paid;
        bool isPaid = bestellung.BestellStatus == Status.Versandt || bestellung.Bezahlt || bestellung.Paid;
        bool becamePaid = !wasPaid && isPaid;
        // The Unicorn user is fetched on every call. Its id goes into the payment record and the
        // customer update below.
        TBenutzer tBenutzer = TBenutzer.GetOrCreateUnicornBenutzer(unicorn, uShop);
        if (becamePaid)
        {
            Log.ReleaseVerbose("Bestellung bezahlt setzen, {0}", bestellung.ShopId);
            // The Paid flag is stored before the payment is booked. A later exception in this
            // block therefore does not make the block run again on the next call.
            UBestellung.SetPaid(unicorn, this.Shop, bestellung, true);
            decimal gesamtkosten = bestellung.Gesamtkosten;
            // A total of zero or less is rebuilt from the article lines and shipping, starting
            // from the current total. Each line adds price times quantity, with a quantity of 0 or
            // less counted as 1. Lines and shipping under 0.01 are ignored.
            if (gesamtkosten <= 0m)
            {
                foreach (Artikel item in bestellung.Artikel ?? new List<Artikel>())
                {
                    // Example: price 9.99 with quantity 2 gives 19.98. Price 5.00 with quantity 0
                    // gives 5.00. With shipping 4.90 and a starting total of 0, the sum is 29.88.
                    decimal artikelSumme = item.Preis * ((item.Menge > 0m) ? item.Menge : 1m);
                    if (artikelSumme >= 0.01m)
                    {
                        gesamtkosten += artikelSumme;
                    }
                }

                if (bestellung.Versandkosten >= 0.01m)
                {
                    gesamtkosten += bestellung.Versandkosten;
                }

                // The total is replaced only when the rebuilt sum is positive. Otherwise the
                // original value stays.
                if (gesamtkosten > 0m)
                {
                    bestellung.Gesamtkosten = gesamtkosten;
                }
            }

            // A payment record is created only with a resolved order, ZahlungUebernehmen enabled,
            // and a positive total.
            if (tAuftrag != null && settings.ZahlungUebernehmen && bestellung.Gesamtkosten > 0m)
            {
                long id = tAuftrag.Id;
                // The record's Bestellung field holds the Wawi order id narrowed to int. The
                // payment date falls back to the current time when the order carries none.
                TZahlung tZahlung = new TZahlung
                {
                    Datum = bestellung.ZahlungsDatum ?? DateTime.Now,
                    Betrag = bestellung.Gesamtkosten,
                    Bestellung = (int)id,
                    Anzahlung = 0,
                    Hinweis = null,
                    KeinExport = 0,
                    SKRManuell = null,
                    Name = tZahlungsart.Name,
                    Zahlungsart = (int)tZahlungsart.Id,
                    Benutzer = (int)tBenutzer.Id,
                    Zahlungstyp = 0
                };
                // For PayPal, the method name is compared case-insensitively after spaces and
                // hyphens are removed, so "Pay-Pal" and "pay pal" both match. If a payment already
                // exists with the same order, name, user, amount and method, the paid flag is
                // written again and the method returns. That return skips AuftragAendern, the
                // Eckdaten update, the workflow and all address updates.
                if (bestellung.Zahlungsart.ToString().Trim().Replace(" ", string.Empty)
                        .Replace("-", string.Empty)
                        .Equals("paypal", StringComparison.OrdinalIgnoreCase) && wawi.Select<TZahlung>().Where(TZahlung.Columns.Bestellung, tZahlung.Bestellung)
                        .Where(TZahlung.Columns.Name, tZahlung.Name)
                        .Where(TZahlung.Columns.Benutzer, tZahlung.Benutzer)
                        .Where(TZahlung.Columns.Betrag, tZahlung.Betrag)
                        .Where(TZahlung.Columns.Zahlungsart, tZahlung.Zahlungsart)
                        .ExecuteFirst() != null)
                {
                    ExceptionUtils.DoCatched(delegate
                    {
                        UBestellung.SetPaid(unicorn, this.Shop, bestellung, true);
                    }, false, Log.LogLevel.Class);
                    return;
                }

                // A payment is inserted only when none exists for the same order, amount and
                // method, and the amount is at least 0.01. Example: a second call with 29.88 for
                // the same order and method inserts nothing.
                if (wawi.Select<TZahlung>().Where(TZahlung.Columns.Bestellung, tZahlung.Bestellung)
                        .Where(TZahlung.Columns.Betrag, tZahlung.Betrag)
                        .Where(TZahlung.Columns.Zahlungsart, tZahlung.Zahlungsart)
                        .ExecuteFirst() == null && tZahlung.Betrag >= 0.01m)
                {
                    wawi.Insert(tZahlung);
                    TLog.OrderSetPaid(wawi, this.Shop, bestellung, (tZahlungsart?.Name?.WithFallback("") ?? string.Empty) + "[2]");
                }

                // The order is written back even when no new payment was inserted.
                Procedures.Wawi.AuftragAendern(wawi, tAuftrag);
                try
                {
                    // Eckdaten are read with the same order id. Both the order value and the paid
                    // amount are set to the final total.
                    TAuftragEckdaten tAuftragEckdaten = TAuftragEckdaten.GetById(wawi, id);
                    if (tAuftragEckdaten != null)
                    {
                        Log.Info("Update Bestellung Eckdaten");
                        tAuftragEckdaten.Wert = bestellung.Gesamtkosten;
                        tAuftragEckdaten.Zahlung = bestellung.Gesamtkosten;
                        TAuftragEckdaten.Update(wawi, tAuftragEckdaten);
                    }
                }
                catch (Exception exception)
                {
                    Log.Warning(exception);
                }

                // The external workflow runs only if it is enabled and the configured assembly
                // file exists on disk. It receives the AuftragKomplettBezahlt event for this
                // order.
                if (settings.UseJTLWorkflow)
                {
                    try
                    {
                        if (File.Exists(settings.JTLWorkflowAssemblyPath))
                        {
                            new JTLWorkflow(wawi, unicorn, this.Shop, settings).Auftrag(bestellung, JTLWorkflow.AuftragEvent.AuftragKomplettBezahlt);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, this.Shop);
                    }
                }
            }
        }
        else if (tAuftrag != null && !settings.ZahlungsartNichtAendern && tAuftrag.Zahlungsart != tZahlungsart.Id)
        {
            try
            {
                // The stored method is looked up by id, then by name. A stored method whose name
                // equals Zahlungsart.UNI is never assigned.
                TZahlungsart storedZahlungsart = TZahlungsart.GetByIdThenName(wawi, tZahlungsart.Id, tZahlungsart.Name);
                if (storedZahlungsart != null && !storedZahlungsart.Name.Equals(Zahlungsart.UNI.ToString()))
                {
                    tAuftrag.Zahlungsart = (int)storedZahlungsart.Id;
                    Log.ReleaseVerbose("Auftrag Zahlungsart setzen, {0}", bestellung.ShopId);
                    Procedures.Wawi.AuftragAendern(wawi, tAuftrag);
                    TLog.OrderChanged(wawi, this.Shop, bestellung, $"Zahlungsart gesetzt: {storedZahlungsart.Name}({storedZahlungsart.Id})");
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
        }

        // Both addresses are read null-safely. Each later step checks that its address has a
        // street before it does anything.
        Adresse adresse = bestellung.Kunde?.Adresse;
        Adresse lieferAdresse = bestellung.Lieferanschrift?.Adresse;
        // The customer record is touched only when the billing address has a street. In that case
        // bestellung.Kunde is non-null, because adresse was read from it.
        if (adresse != null && adresse.StrHr.HasContent())
        {
            try
            {
                TKunde tKunde = null;
                // The Wawi customer is found by the order's e-mail address. With no match, the
                // customer update is skipped.
                int? kundeByEmail = TAdresse.GetKundeByEmail(wawi, bestellung.Kunde.Email);
                if (kundeByEmail.HasValue)
                {
                    tKunde = TKunde.GetById(wawi, kundeByEmail.Value);
                }

                if (tKunde != null)
                {
                    // Each customer field is filled only when Wawi has it empty and the order
                    // supplies a value, so existing Wawi data is never overwritten. These changes
                    // are saved only when the street condition below holds, because KundeUpdate is
                    // called only there.
                    if (tKunde.Anrede.IsNullOrEmpty() && bestellung.Kunde.Anrede.HasContent())
                    {
                        tKunde.Anrede = bestellung.Kunde.Anrede;
                    }

                    if (tKunde.Titel.IsNullOrEmpty() && bestellung.Kunde.Titel.HasContent())
                    {
                        tKunde.Titel = bestellung.Kunde.Titel;
                    }

                    if (tKunde.Fax.IsNullOrEmpty() && bestellung.Kunde.Fax.HasContent())
                    {
                        tKunde.Fax = bestellung.Kunde.Fax;
                    }

                    if (tKunde.Tel.IsNullOrEmpty() && bestellung.Kunde.Telefon.HasContent())
                    {
                        tKunde.Tel = bestellung.Kunde.Telefon;
                    }

                    if (tKunde.Firma.IsNullOrEmpty() && bestellung.Kunde.Firma.HasContent())
                    {
                        tKunde.Firma = bestellung.Kunde.Firma;
                    }

                    if (tKunde.Geburtstag.IsNullOrEmpty() && bestellung.Kunde.Geburtstag.HasContent())
                    {
                        tKunde.Geburtstag = bestellung.Kunde.Geburtstag;
                    }

                    if (tKunde.EbayName.IsNullOrEmpty() && bestellung.Kunde.Benutzername.HasContent())
                    {
                        tKunde.EbayName = bestellung.Kunde.Benutzername;
                    }

                    if (tKunde.Mobil.IsNullOrEmpty() && bestellung.Kunde.Mobil.HasContent())
                    {
                        tKunde.Mobil = bestellung.Kunde.Mobil;
                    }

                    if (tKunde.Name.IsNullOrEmpty() && bestellung.Kunde.Nachname.HasContent())
                    {
                        tKunde.Name = bestellung.Kunde.Nachname;
                    }

                    if (tKunde.USTID.IsNullOrEmpty() && bestellung.Kunde.UStId.HasContent())
                    {
                        tKunde.USTID = bestellung.Kunde.UStId;
                    }

                    if (tKunde.Vorname.IsNullOrEmpty() && bestellung.Kunde.Vorname.HasContent())
                    {
                        tKunde.Vorname = bestellung.Kunde.Vorname;
                    }

                    if (tKunde.ZHaenden.IsNullOrEmpty() && bestellung.Kunde.Zhd.HasContent())
                    {
                        tKunde.ZHaenden = bestellung.Kunde.Zhd;
                    }

                    if (tKunde.Zusatz.IsNullOrEmpty() && bestellung.Kunde.FirmenZusatz.HasContent())
                    {
                        tKunde.Zusatz = bestellung.Kunde.FirmenZusatz;
                    }

                    List<TAdresse> tAdressen = TAdresse.GetByKundeId(wawi, tKunde.Id, AdresseTyp.Rechnungsadresse);
                    // The customer's main address is replaced when any billing address has a
                    // different non-empty street, or when every billing address has no street. A
                    // customer with no billing addresses also matches, since All on an empty list
                    // is true.
                    if (tAdressen.Any((TAdresse tAdresse) => tAdresse.Strasse.HasContent() && !tAdresse.Strasse.Equals(adresse.StrHr, StringComparison.OrdinalIgnoreCase)) || tAdressen.All((TAdresse tAdresse) => tAdresse.Strasse.IsNullOrEmpty()))
                    {
                        tKunde.Strasse = adresse.StrHr;
                        tKunde.PLZ = adresse.PLZ;
                        tKunde.Ort = adresse.Ort;
                        tKunde.Bundesland = adresse.Bundesland;
                        // A missing country falls back to the German name "Deutschland" and ISO
                        // code "DE".
                        tKunde.Land = adresse.Land?.Deutsch ?? "Deutschland";
                        tKunde.ISO = adresse.Land?.Iso2 ?? "DE";
                        // Semicolons in the note are replaced with commas before it is stored as
                        // the address addition.
                        tKunde.AdressZusatz = adresse.Anmerkung?.Replace(";", ",");
                        // The language id is found by the country's ISO3 code, with "DEU" used
                        // when there is none. If that gives nothing, the standard language is
                        // used, and after that 1.
                        tKunde.Sprache = (int)(TSpracheUsed.GetIdByIso(wawi, (adresse.Land?.Iso3).WithFallback("DEU")) ?? TSpracheUsed.GetIdStandard(wawi) ?? 1);
                        // When no Unicorn user is available, user id 1 is passed.
                        Procedures.Wawi.KundeUpdate(wawi, tKunde, (int)(tBenutzer?.Id ?? 1));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
        }

        if (tAuftrag != null)
        {
            // The order's billing address is filled only when Wawi stores it with an empty street,
            // so a filled address is never overwritten.
            if (adresse != null && adresse.StrHr.HasContent())
            {
                try
                {
                    TAuftragAdresse tAuftragAdresse = TAuftragAdresse.GetRechnungsadresseByAuftragId(wawi, tAuftrag.Id);
                    if (tAuftragAdresse != null && tAuftragAdresse.Strasse.IsNullOrEmpty())
                    {
                        // With a separate billing address, each empty field takes that address's
                        // value and falls back to the customer's value. Without one, only the
                        // customer's values are used.
                        if (bestellung.Rechnungsanschrift != null)
                        {
                            // All fill decisions are computed before any field is assigned.
                            bool fillAnrede = tAuftragAdresse.Anrede.IsNullOrEmpty() && (bestellung.Rechnungsanschrift.Anrede.HasContent() || bestellung.Kunde.Anrede.HasContent());
                            bool fillTitel = tAuftragAdresse.Titel.IsNullOrEmpty() && (bestellung.Rechnungsanschrift.Titel.HasContent() || bestellung.Kunde.Titel.HasContent());
                            bool fillFax = tAuftragAdresse.Fax.IsNullOrEmpty() && (bestellung.Rechnungsanschrift.Fax.HasContent() || bestellung.Kunde.Fax.HasContent());
                            bool fillTel = tAuftragAdresse.Tel.IsNullOrEmpty() && (bestellung.Rechnungsanschrift.Telefon.HasContent() || bestellung.Kunde.Telefon.HasContent());
                            bool fillFirma = tAuftragAdresse.Firma.IsNullOrEmpty() && (bestellung.Rechnungsanschrift.Firma.HasContent() || bestellung.Kunde.Firma.HasContent());
                            bool fillMobil = tAuftragAdresse.Mobil.IsNullOrEmpty() && (bestellung.Rechnungsanschrift.Mobil.HasContent() || bestellung.Kunde.Mobil.HasContent());
                            bool fillName = tAuftragAdresse.Name.IsNullOrEmpty() && (bestellung.Rechnungsanschrift.Nachname.HasContent() || bestellung.Kunde.Nachname.HasContent());
                            bool fillVorname = tAuftragAdresse.Vorname.IsNullOrEmpty() && (bestellung.Rechnungsanschrift.Vorname.HasContent() || bestellung.Kunde.Vorname.HasContent());
                            bool fillZusatz = tAuftragAdresse.Zusatz.IsNullOrEmpty() && (bestellung.Rechnungsanschrift.FirmenZusatz.HasContent() || bestellung.Kunde.FirmenZusatz.HasContent());
                            if (fillAnrede)
                            {
                                tAuftragAdresse.Anrede = bestellung.Rechnungsanschrift.Anrede.WithFallback(bestellung.Kunde.Anrede);
                            }

                            if (fillTitel)
                            {
                                tAuftragAdresse.Titel = bestellung.Rechnungsanschrift.Titel.WithFallback(bestellung.Kunde.Titel);
                            }

                            if (fillFax)
                            {
                                tAuftragAdresse.Fax = bestellung.Rechnungsanschrift.Fax.WithFallback(bestellung.Kunde.Fax);
                            }

                            if (fillTel)
                            {
                                tAuftragAdresse.Tel = bestellung.Rechnungsanschrift.Telefon.WithFallback(bestellung.Kunde.Telefon);
                            }

                            if (fillFirma)
                            {
                                tAuftragAdresse.Firma = bestellung.Rechnungsanschrift.Firma.WithFallback(bestellung.Kunde.Firma);
                            }

                            if (fillMobil)
                            {
                                tAuftragAdresse.Mobil = bestellung.Rechnungsanschrift.Mobil.WithFallback(bestellung.Kunde.Mobil);
                            }

                            if (fillName)
                            {
                                tAuftragAdresse.Name = bestellung.Rechnungsanschrift.Nachname.WithFallback(bestellung.Kunde.Nachname);
                            }

                            if (fillVorname)
                            {
                                tAuftragAdresse.Vorname = bestellung.Rechnungsanschrift.Vorname.WithFallback(bestellung.Kunde.Vorname);
                            }

                            if (fillZusatz)
                            {
                                tAuftragAdresse.Zusatz = bestellung.Rechnungsanschrift.FirmenZusatz.WithFallback(bestellung.Kunde.FirmenZusatz);
                            }
                        }
                        else
                        {
                            if (tAuftragAdresse.Anrede.IsNullOrEmpty() && bestellung.Kunde.Anrede.HasContent())
                            {
                                tAuftragAdresse.Anrede = bestellung.Kunde.Anrede;
                            }

                            if (tAuftragAdresse.Titel.IsNullOrEmpty() && bestellung.Kunde.Titel.HasContent())
                            {
                                tAuftragAdresse.Titel = bestellung.Kunde.Titel;
                            }

                            if (tAuftragAdresse.Fax.IsNullOrEmpty() && bestellung.Kunde.Fax.HasContent())
                            {
                                tAuftragAdresse.Fax = bestellung.Kunde.Fax;
                            }

                            if (tAuftragAdresse.Tel.IsNullOrEmpty() && bestellung.Kunde.Telefon.HasContent())
                            {
                                tAuftragAdresse.Tel = bestellung.Kunde.Telefon;
                            }

                            if (tAuftragAdresse.Firma.IsNullOrEmpty() && bestellung.Kunde.Firma.HasContent())
                            {
                                tAuftragAdresse.Firma = bestellung.Kunde.Firma;
                            }

                            if (tAuftragAdresse.Mobil.IsNullOrEmpty() && bestellung.Kunde.Mobil.HasContent())
                            {
                                tAuftragAdresse.Mobil = bestellung.Kunde.Mobil;
                            }

                            if (tAuftragAdresse.Name.IsNullOrEmpty() && bestellung.Kunde.Nachname.HasContent())
                            {
                                tAuftragAdresse.Name = bestellung.Kunde.Nachname;
                            }

                            if (tAuftragAdresse.Vorname.IsNullOrEmpty() && bestellung.Kunde.Vorname.HasContent())
                            {
                                tAuftragAdresse.Vorname = bestellung.Kunde.Vorname;
                            }

                            if (tAuftragAdresse.Zusatz.IsNullOrEmpty() && bestellung.Kunde.FirmenZusatz.HasContent())
                            {
                                tAuftragAdresse.Zusatz = bestellung.Kunde.FirmenZusatz;
                            }
                        }

                        // The street, postcode, region, city and country are overwritten every
                        // time this branch runs, unlike the name fields above.
                        tAuftragAdresse.Strasse = adresse.StrHr;
                        tAuftragAdresse.PLZ = adresse.PLZ;
                        tAuftragAdresse.Bundesland = adresse.Bundesland;
                        tAuftragAdresse.Ort = adresse.Ort;
                        tAuftragAdresse.Land = adresse.Land?.Deutsch ?? "Deutschland";
                        tAuftragAdresse.ISO = adresse.Land?.Iso2 ?? "DE";
                        tAuftragAdresse.AdressZusatz = adresse.Anmerkung?.Replace(";", ",");
                        // Nothing is saved unless this branch runs, because Update is called only
                        // after a blank billing street has been filled.
                        tAuftragAdresse.Update(wawi);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
            }

            // Without a delivery street there is nothing left to do, so the method ends here.
            if (lieferAdresse == null || !lieferAdresse.StrHr.HasContent())
            {
                return;
            }

            try
            {
                TAuftragAdresse tLieferadresse = TAuftragAdresse.GetLieferadresseByAuftragId(wawi, tAuftrag.Id);
                // Only an existing delivery address with an empty street is filled. A missing or
                // already filled one ends the method.
                if (tLieferadresse == null || !tLieferadresse.Strasse.IsNullOrEmpty())
                {
                    return;
                }

                if (bestellung.Lieferanschrift != null)
                {
                    // Each empty field prefers the delivery address value and falls back to the
                    // customer's value, just as the billing address does.
                    bool fillAnrede = tLieferadresse.Anrede.IsNullOrEmpty() && (bestellung.Lieferanschrift.Anrede.HasContent() || bestellung.Kunde.Anrede.HasContent());
                    bool fillTitel = tLieferadresse.Titel.IsNullOrEmpty() && (bestellung.Lieferanschrift.Titel.HasContent() || bestellung.Kunde.Titel.HasContent());
                    bool fillFax = tLieferadresse.Fax.IsNullOrEmpty() && (bestellung.Lieferanschrift.Fax.HasContent() || bestellung.Kunde.Fax.HasContent());
                    bool fillTel = tLieferadresse.Tel.IsNullOrEmpty() && (bestellung.Lieferanschrift.Telefon.HasContent() || bestellung.Kunde.Telefon.HasContent());
                    bool fillFirma = tLieferadresse.Firma.IsNullOrEmpty() && (bestellung.Lieferanschrift.Firma.HasContent() || bestellung.Kunde.Firma.HasContent());
                    bool fillMobil = tLieferadresse.Mobil.IsNullOrEmpty() && (bestellung.Lieferanschrift.Mobil.HasContent() || bestellung.Kunde.Mobil.HasContent());
                    bool fillName = tLieferadresse.Name.IsNullOrEmpty() && (bestellung.Lieferanschrift.Nachname.HasContent() || bestellung.Kunde.Nachname.HasContent());
                    bool fillVorname = tLieferadresse.Vorname.IsNullOrEmpty() && (bestellung.Lieferanschrift.Vorname.HasContent() || bestellung.Kunde.Vorname.HasContent());
                    bool fillZusatz = tLieferadresse.Zusatz.IsNullOrEmpty() && (bestellung.Lieferanschrift.FirmenZusatz.HasContent() || bestellung.Kunde.FirmenZusatz.HasContent());
                    if (fillAnrede)
                    {
                        tLieferadresse.Anrede = bestellung.Lieferanschrift.Anrede.WithFallback(bestellung.Kunde.Anrede);
                    }

                    if (fillTitel)
                    {
                        tLieferadresse.Titel = bestellung.Lieferanschrift.Titel.WithFallback(bestellung.Kunde.Titel);
                    }

                    if (fillFax)
                    {
                        tLieferadresse.Fax = bestellung.Lieferanschrift.Fax.WithFallback(bestellung.Kunde.Fax);
                    }

                    if (fillTel)
                    {
                        tLieferadresse.Tel = bestellung.Lieferanschrift.Telefon.WithFallback(bestellung.Kunde.Telefon);
                    }

                    if (fillFirma)
                    {
                        tLieferadresse.Firma = bestellung.Lieferanschrift.Firma.WithFallback(bestellung.Kunde.Firma);
                    }

                    if (fillMobil)
                    {
                        tLieferadresse.Mobil = bestellung.Lieferanschrift.Mobil.WithFallback(bestellung.Kunde.Mobil);
                    }

                    if (fillName)
                    {
                        tLieferadresse.Name = bestellung.Lieferanschrift.Nachname.WithFallback(bestellung.Kunde.Nachname);
                    }

                    if (fillVorname)
                    {
                        tLieferadresse.Vorname = bestellung.Lieferanschrift.Vorname.WithFallback(bestellung.Kunde.Vorname);
                    }

                    if (fillZusatz)
                    {
                        tLieferadresse.Zusatz = bestellung.Lieferanschrift.FirmenZusatz.WithFallback(bestellung.Kunde.FirmenZusatz);
                    }
                }
                else
                {
                    if (tLieferadresse.Anrede.IsNullOrEmpty() && bestellung.Kunde.Anrede.HasContent())
                    {
                        tLieferadresse.Anrede = bestellung.Kunde.Anrede;
                    }

                    if (tLieferadresse.Titel.IsNullOrEmpty() && bestellung.Kunde.Titel.HasContent())
                    {
                        tLieferadresse.Titel = bestellung.Kunde.Titel;
                    }

                    if (tLieferadresse.Fax.IsNullOrEmpty() && bestellung.Kunde.Fax.HasContent())
                    {
                        tLieferadresse.Fax = bestellung.Kunde.Fax;
                    }

                    if (tLieferadresse.Tel.IsNullOrEmpty() && bestellung.Kunde.Telefon.HasContent())
                    {
                        tLieferadresse.Tel = bestellung.Kunde.Telefon;
                    }

                    if (tLieferadresse.Firma.IsNullOrEmpty() && bestellung.Kunde.Firma.HasContent())
                    {
                        tLieferadresse.Firma = bestellung.Kunde.Firma;
                    }

                    if (tLieferadresse.Mobil.IsNullOrEmpty() && bestellung.Kunde.Mobil.HasContent())
                    {
                        tLieferadresse.Mobil = bestellung.Kunde.Mobil;
                    }

                    if (tLieferadresse.Name.IsNullOrEmpty() && bestellung.Kunde.Nachname.HasContent())
                    {
                        tLieferadresse.Name = bestellung.Kunde.Nachname;
                    }

                    if (tLieferadresse.Vorname.IsNullOrEmpty() && bestellung.Kunde.Vorname.HasContent())
                    {
                        tLieferadresse.Vorname = bestellung.Kunde.Vorname;
                    }

                    if (tLieferadresse.Zusatz.IsNullOrEmpty() && bestellung.Kunde.FirmenZusatz.HasContent())
                    {
                        tLieferadresse.Zusatz = bestellung.Kunde.FirmenZusatz;
                    }
                }

                // The delivery street, postcode, city and region always come from the order's
                // delivery address.
                tLieferadresse.Strasse = lieferAdresse.StrHr;
                tLieferadresse.PLZ = lieferAdresse.PLZ;
                tLieferadresse.Ort = lieferAdresse.Ort;
                tLieferadresse.Bundesland = lieferAdresse.Bundesland;
                // A missing delivery country falls back to the billing address country, and then
                // to "Deutschland" and "DE".
                tLieferadresse.Land = (lieferAdresse.Land ?? adresse.Land)?.Deutsch ?? "Deutschland";
                tLieferadresse.ISO = (lieferAdresse.Land ?? adresse.Land)?.Iso2 ?? "DE";
                // The address addition prefers the delivery "Zhd" value. Otherwise it uses the
                // delivery note with semicolons turned into commas, or an empty string.
                tLieferadresse.AdressZusatz = TextUtils.HasContent(bestellung.Lieferanschrift?.Zhd) ? bestellung.Lieferanschrift?.Zhd : bestellung.Lieferanschrift?.Adresse.Anmerkung?.Replace(";", ",") ?? string.Empty;
                tLieferadresse.Update(wawi);
            }
            catch (Exception exception)
            {
                Log.Warning(exception, this.Shop);
            }
        }
    }
}
