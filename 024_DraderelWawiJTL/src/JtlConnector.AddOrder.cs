/*
 * Imports a shop order into the JTL-Wawi database, keeps the Unicorn mapping database in step, and
 * can add one missing position to an existing Wawi order. AddBestellung first cleans up the order
 * in memory: it resets the priority, maps payment types to Wawi names and ids, and moves company
 * names out of address remarks. It then looks for the order in Unicorn and, if absent, in Wawi
 * within a limited look-back window. Depending on what it finds, it hands off to CheckFlags,
 * creates the order through CreateBestellung, or rebuilds the Unicorn mapping for an order that
 * exists only in Wawi. Every return path of AddBestellung yields true. AddBestellPos writes one
 * article through ProcessArtikel, logs the change and records the position in Unicorn, returning
 * the position counter or -1.
 */
namespace Draderel.Wawi.JTL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Draderel.Common;
    using Draderel.Common.Database;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Exceptions;
    using Draderel.Common.Interface;
    using Draderel.Common.Logging;
    using Draderel.Common.Settings;
    using Draderel.Wawi.JTL.NewTable;
    using Draderel.Wawi.JTL.Table;
    using Draderel.Wawi.JTL.Workflow;
    using TSpracheUsed = Draderel.Wawi.JTL.NewTable.TSpracheUsed;

    /// <summary>
    /// Default JTL-Connector
    /// </summary>
    public partial class JtlConnector
    {
        /// <inheritdoc />
        public virtual bool AddBestellung(DatabaseConnector wawi, DatabaseConnector unicorn, Bestellung bestellung, string licence, string haendlerPlz, Land haendlerLand, Sprache sprache, Action<Bestellung> checkAddress, Action<Bestellung> onSucces, Action<List<ItemError>> onError)
        {
            // Per-shop settings from Unicorn control priority forwarding, payment mapping, the
            // look-back window, payment transfer and workflow use for the rest of the method.
            ShopSettings s = ShopSettings.Load(unicorn, this.Shop);

            // Priorität nur behalten, wenn ShopSetting "Prioritäts-Aufträge an JTL-Wawi weitergeben" aktiv ist (default false)
            if (bestellung.Priorität > 0 && !s.ForwardPriorityOrders)
            {
                bestellung.Priorität = 0;
            }

            Marketplaces marketplace = this.Shop.Marketplace;
            // The marketplace enum's name is the key passed to the payment-type mapping.
            string type = marketplace.ToString();
            (string wawiZahlungsartName, string zahlungsartOriginal) zahlungsartenStrings = GetZahlungsartenStrings(type, s, bestellung.Zahlungsart);
            var zahlungsartName = zahlungsartenStrings.wawiZahlungsartName;
            var zahlungsartOriginal = zahlungsartenStrings.zahlungsartOriginal;
            // Resolved once for the whole order and shared by CheckFlags and both CreateBestellung
            // calls.
            TZahlungsart zahlungsart = GetZahlungsart(wawi, zahlungsartName, bestellung.ZahlungsartIstLastschrift);

            // Each payment is mapped on its own because it can carry a different payment type than
            // the order; fields are overwritten only when the new value differs.
            foreach (Zahlung zahlung in bestellung.Zahlungen)
            {
                try
                {
                    string name = GetZahlungsartenStrings(type, s, zahlung.Zahlungsart).wawiZahlungsartName;
                    if (zahlung.WawiZahlungsartName != name)
                    {
                        zahlung.WawiZahlungsartName = name;
                    }

                    var wzlZahlungsart = GetZahlungsart(wawi, name, zahlung.ZahlungsartIstLastschrift);
                    // The id is taken only when positive, so a lookup without a valid record keeps
                    // the payment's existing id.
                    if ((wzlZahlungsart.Id > 0) && (zahlung.WawiZahlungsartId != wzlZahlungsart.Id))
                    {
                        zahlung.WawiZahlungsartId = wzlZahlungsart.Id;
                    }

                    // A non-empty name from the Wawi record overrides the mapped name, so the
                    // stored name matches Wawi's spelling.
                    if (wzlZahlungsart.Name.HasContent() && (zahlung.WawiZahlungsartName != wzlZahlungsart.Name))
                    {
                        zahlung.WawiZahlungsartName = wzlZahlungsart.Name;
                    }
                }
                catch (Exception ex)
                {
                    // A failing payment only logs a warning; the loop goes on with the next
                    // payment.
                    Log.Warning(ex, this.Shop);
                }
            }

            // If an address remark contains one of these legal-form markers (case-insensitive)
            // while the company field is empty, the remark is treated as the company name; for
            // example, remark "Muster GmbH" with an empty Firma makes Firma "Muster GmbH" and
            // clears the remark.
            List<string> kundenFirmaKomponenten = new List<string> { "GmbH", "GbR", "e.K.", "OHG", "haftungsbeschränkt" };

            if ((bestellung.Kunde != null) && (bestellung.Kunde.Firma.IsNullOrEmpty()) && (bestellung.Kunde.Adresse != null) && (bestellung.Kunde.Adresse.Anmerkung.HasContent()) && (bestellung.Kunde.Adresse.Anmerkung.ContainsAny(kundenFirmaKomponenten, StringComparison.InvariantCultureIgnoreCase)))
            {
                bestellung.Kunde.Firma = bestellung.Kunde.Adresse.Anmerkung;
                bestellung.Kunde.Adresse.Anmerkung = string.Empty;
                Log.Info($"Bestellung {bestellung.ShopId}: Switched Kunde.Adresse.Anmerkung ({bestellung.Kunde.Firma}) to Kunde.Firma, because it seems that this field was filled with a company name and Kunde.Firma was empty before!");
            }

            // Same rule for the billing address, checked independently of the customer address.
            if ((bestellung.Rechnungsanschrift != null) && (bestellung.Rechnungsanschrift.Firma.IsNullOrEmpty()) && (bestellung.Rechnungsanschrift.Adresse != null) && (bestellung.Rechnungsanschrift.Adresse.Anmerkung.HasContent()) && (bestellung.Rechnungsanschrift.Adresse.Anmerkung.ContainsAny(kundenFirmaKomponenten, StringComparison.InvariantCultureIgnoreCase)))
            {
                bestellung.Rechnungsanschrift.Firma = bestellung.Rechnungsanschrift.Adresse.Anmerkung;
                bestellung.Rechnungsanschrift.Adresse.Anmerkung = string.Empty;
                Log.Info($"Bestellung {bestellung.ShopId}: Switched Rechnungsanschrift.Adresse.Anmerkung ({bestellung.Rechnungsanschrift.Firma}) to Rechnungsanschrift.Firma, because it seems that this field was filled with a company name and Rechnungsanschrift.Firma was empty before!");
            }

            // Same rule for the shipping address.
            if ((bestellung.Lieferanschrift != null) && (bestellung.Lieferanschrift.Firma.IsNullOrEmpty()) && (bestellung.Lieferanschrift.Adresse != null) && (bestellung.Lieferanschrift.Adresse.Anmerkung.HasContent()) && (bestellung.Lieferanschrift.Adresse.Anmerkung.ContainsAny(kundenFirmaKomponenten, StringComparison.InvariantCultureIgnoreCase)))
            {
                bestellung.Lieferanschrift.Firma = bestellung.Lieferanschrift.Adresse.Anmerkung;
                bestellung.Lieferanschrift.Adresse.Anmerkung = string.Empty;
                Log.Info($"Bestellung {bestellung.ShopId}: Switched Lieferanschrift.Adresse.Anmerkung ({bestellung.Lieferanschrift.Firma}) to Lieferanschrift.Firma, because it seems that this field was filled with a company name and Lieferanschrift.Firma was empty before!");
            }

            // Looks up by shop id first and falls back to the order number only when that finds
            // nothing.
            UBestellung ubestellung = UBestellung.GetByShopId(unicorn, this.Shop, bestellung) ?? UBestellung.GetByOrderNumber(unicorn, this.Shop, bestellung);

            if (ubestellung != null)
            {
                Log.ReleaseVerbose("Bestellung already exists, {0}", bestellung.ShopId);

                // The order is already mapped, so only its flags are synchronised and nothing new
                // is written to Wawi.
                this.CheckFlags(wawi, unicorn, bestellung, ubestellung, zahlungsart, licence, haendlerPlz, haendlerLand, this.Shop, s);
                return true;
            }
            else
            {
                Log.ReleaseVerbose("Bestellung not exists in unicorn DB, {0}", bestellung.ShopId);

                // The look-back window is capped at 90 days: a setting of 120 gives 90, while 30
                // stays 30. ltage is the resulting cutoff date.
                var tage = Math.Min((int)s.BestellungZeitraum, 90);
                var ltage = DateTime.Now.AddDays(-tage);
                // Wawi ids already mapped in Unicorn since the cutoff are handed to the Wawi
                // lookup along with the cutoff itself.
                var bestellungenIds = UBestellung.GetAllWawiId(unicorn, ltage);
                // -1 marks "not found in Wawi" until a matching order supplies its id.
                var wawiId = -1L;

                Log.ReleaseVerbose("Bestellung try get from wawi DB, {0}", bestellung.ShopId);
                var auftrag = TAuftrag.GetByShopId(wawi, unicorn, this.Shop, bestellung, bestellungenIds, false, ltage);

                if (auftrag != null)
                {
                    wawiId = auftrag.Id;
                }

                // Salutations are normalised for all three address blocks before the address check
                // runs.
                if (wawiId <= 0)
                {
                    Log.ReleaseVerbose("Bestellung: Check anrede, {0}", bestellung.ShopId);
                    CheckAnrede(unicorn, bestellung.Kunde);
                    CheckAnrede(unicorn, bestellung.Rechnungsanschrift);
                    CheckAnrede(unicorn, bestellung.Lieferanschrift);

                    try
                    {
                        Log.ReleaseVerbose("Bestellung: Check address, {0}", bestellung.ShopId);
                        // A throwing address check is only logged, so the order is still created
                        // afterwards.
                        checkAddress(bestellung);
                    }
                    catch (Exception e)
                    {
                        Log.Verbose("Exception occured: {0}", e.Message);
                        Log.Warning(e, this.Shop);
                    }

                    Log.ReleaseVerbose("Bestellung is new, {0}", bestellung.ShopId);
                    // This call passes the cutoff date; the recreate call below does not.
                    CreateBestellung(wawi, unicorn, bestellung, zahlungsart, licence, haendlerPlz, haendlerLand, this.Shop, zahlungsartOriginal, s, sprache, onSucces, onError, ltage);
                    return true;
                }

                // From here on the order exists in Wawi but not in Unicorn, so its Wawi id is
                // carried on the order.
                bestellung.WawiId = wawiId;

                if (!TAuftragPosition.ExistsAnyByBestellungId(wawi, wawiId))
                {
                    // A Wawi order without any position is deleted and then created again from the
                    // shop data.
                    Procedures.Wawi.AuftragLoeschen(wawi, wawiId, 1, -1, "Order had no positions, so it was invalid and deleted.");
                    Log.ReleaseVerbose("Bestellung is new, {0}", bestellung.ShopId);
                    CreateBestellung(wawi, unicorn, bestellung, zahlungsart, licence, haendlerPlz, haendlerLand, this.Shop, zahlungsartOriginal, s, sprache, onSucces, onError);
                    return true;
                }

                try
                {
                    Log.ReleaseVerbose("Bestellung exists, but was corrupt, {0}", bestellung.ShopId);
                    // So that the mapping exists, if it is not loaded
                    UBestellung.Save(unicorn, this.Shop, bestellung);

                    // The paid flag is copied only when payment transfer is enabled; the workflow
                    // event fires only if the configured assembly file exists.
                    if (s.ZahlungUebernehmen && bestellung.Bezahlt)
                    {
                        UBestellung.SetPaid(unicorn, this.Shop, bestellung, true);

                        if (s.UseJTLWorkflow)
                        {
                            try
                            {
                                if (System.IO.File.Exists(s.JTLWorkflowAssemblyPath))
                                {
                                    var workflow = new JTLWorkflow(wawi, unicorn, this.Shop, s);
                                    workflow.Auftrag(bestellung, JTLWorkflow.AuftragEvent.AuftragKomplettBezahlt);
                                }
                            }
                            catch (Exception e)
                            {
                                // Workflow failures are caught here so the currency, article and
                                // statistic steps still run.
                                Log.Warning(e, this.Shop);
                            }
                        }
                    }

                    if (bestellung.Waehrung != Waehrung.Unknown)
                    {
                        try
                        {
                            var oKurs = UKurs.GetUKurs(unicorn, bestellung.Waehrung);
                            // Uses the cached Unicorn rate when it has a non-default check time
                            // within the last two days and is not negative; otherwise it reads the
                            // rate from the Wawi currency table, choosing the old or new table
                            // schema through TVersion.IsOld.
                            decimal kurs = ((oKurs != null) && (oKurs.LastCheck ?? default).IsNotDefault() && ((oKurs.LastCheck ?? default) > DateTime.Now.AddDays(-2)) && (oKurs.Kurs >= 0)) ? oKurs.Kurs : (decimal)(Table.TVersion.IsOld(wawi, this.Shop.Id) ? Table.TWaehrung.GetKurs(wawi, bestellung.Waehrung) : NewTable.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                            // A rate of 0 falls back to 1, leaving the total unchanged; with rate
                            // 1.1 a total of 110 becomes 100.
                            var faktor = kurs > 0 ? kurs : 1;

                            if (faktor != 1)
                            {
                                bestellung.Gesamtkosten = bestellung.Gesamtkosten / faktor;
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e.Message, this.Shop);
                        }
                    }

                    try
                    {
                        // The try encloses the whole loop, so one failing article skips the
                        // mapping of all articles after it.
                        foreach (Artikel artikel in bestellung.Artikel)
                        {
                            TArtikel.LoadMapping(wawi, this.Shop, artikel, s);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, this.Shop);
                    }

                    // The statistic flag is set only when sending reports success.
                    if (Draderel.Common.Statistic.Send(bestellung, licence, haendlerLand, haendlerPlz, unicorn, this.Shop))
                    {
                        UBestellung.SetStatistic(unicorn, this.Shop, bestellung, true);
                    }
                }
                catch (Exception e)
                {
                    // Any failure in the repair steps is logged, and the method still returns
                    // true.
                    Log.Warning(e, this.Shop);
                }

                return true;
            }
        }

        /// <summary>
        /// Fügt den Artikel hinzu und gibt {iWawiPos} zurück. (-1 bei Fehler)
        /// </summary>
        public int AddBestellPos(DatabaseConnector wawi, UShop uShop, ShopSettings shopSettings, long kBestellung, Artikel artikel, Bestellung b, ref int iWawiPos)
        {
            try
            {
                // The delivery country is taken from the first address found among shipping,
                // customer and billing, defaulting to DE.
                var lieferland = b.Lieferanschrift?.Adresse?.Land ?? b.Kunde?.Adresse?.Land ?? b.Rechnungsanschrift?.Adresse?.Land ?? Land.DE;
                var mwst = false;

                // The flag turns on when any of the three address blocks has a VAT id; the
                // checking order does not change the result.
                if (!string.IsNullOrEmpty(b.Lieferanschrift?.UStId))
                {
                    mwst = true;
                }
                else if (!string.IsNullOrEmpty(b.Kunde?.UStId))
                {
                    mwst = true;
                }
                else if (!string.IsNullOrEmpty(b.Rechnungsanschrift?.UStId))
                {
                    mwst = true;
                }

                // The currency factor is fixed at 1 for positions added this way.
                decimal waehrungsfaktor = 1;
                // The shipping country comes from the Wawi order's ISO code, or "DE" when the
                // order or its code is missing.
                var versandLand = Land.GetLandFromIso(TAuftrag.GetById(wawi, kBestellung)?.VersandlandISO ?? "DE");

                var firma = (int)shopSettings.JtlAccess.Company;
                var sprache = (int)TSpracheUsed.GetStandard(wawi).WawiId;
                // iWawiPos is passed by reference, so the value returned below is whatever
                // ProcessArtikel leaves in it.
                ProcessArtikel(wawi, uShop, artikel, kBestellung, lieferland, versandLand, ref iWawiPos, shopSettings, b, firma, sprache, waehrungsfaktor, mwst);
                TLog.OrderChanged(wawi, uShop, b, "Fehlende Position hinzugefuegt");

                try
                {
                    // Quantities below 0.0001 (decimal 1 with scale 4) are raised to 1; for
                    // example, 0 becomes 1, while 2.5 stays 2.5.
                    decimal menge = artikel.Menge < new decimal(1, 0, 0, false, 4) ? 1 : artikel.Menge;
                    // The stored unit price is net, derived from the article's price and VAT rate.
                    decimal pricePerUnitNet = Common.Interface.Steuer.CalcNetto(artikel.Preis, artikel.MwSt);

                    // The Unicorn write has its own try, so if it fails the position still counts
                    // as added and iWawiPos is returned.
                    DatabaseConnector.DoWithUnicorn(unicorn =>
                    {
                        UBestellungPosition.InsertOrUpdate(
                            unicorn
                            , uShop
                            , b.ShopId
                            , kBestellung
                            , artikel.IdentifierForBestellPosition
                            , artikel.AuftragsPositionId
                            , menge
                            , amountUnicornGeneratedInvoice: null, pricePerUnitNet: pricePerUnitNet);
                    });
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, uShop);
                }

                return iWawiPos;
            }
            catch (Exception e)
            {
                Log.Warning(e, uShop);
                // -1 is returned when anything before the Unicorn write fails, including
                // ProcessArtikel.
                return -1;
            }
        }
    }
}
