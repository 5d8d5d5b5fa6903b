/*
 * Imports marketplace orders for one shop into the Wawi, then sends order confirmations or
 * stockout cancellations back to the marketplace. DoWork fetches the connector's order list once,
 * reads the company postcode and country, and hands each order to the static HandleBestellung.
 * HandleBestellung derives an overall status from the item flags and fills in missing addresses.
 * It then calls JtlConnector.AddBestellung with three callbacks and afterwards records shipping,
 * cancellation or return in the stores. OnCreate and OnDestroy raise and lower the shared
 * OrderSyncActive counter in ApplicationSettings, so each created task should be destroyed once to
 * keep the counter balanced.
 */
using System;
using System.Linq;
using System.Threading;
using Draderel.Addon.Adressvalidierung;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Marketplace.Enums;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using THintergrundDienst = Draderel.Wawi.JTL.NewTable.THintergrundDienst;

namespace Draderel.Scheduler.Tasks
{
    public class TaskSyncBestellungGet : SyncTask
    {
        /// <summary>
        /// Used in the task identifier and in every job text written through SetJob.
        /// </summary>
        private const string CurrentTaskName = nameof(TaskSyncBestellungGet);
        /// <summary>
        /// Together with the shop, this type is the key under which SetJob and DeleteJob read and
        /// write the task record.
        /// </summary>
        private static readonly Type CurrentTaskType = typeof(TaskSyncBestellungGet);

        public TaskSyncBestellungGet(UShop shop, ShopSettings shopSettings)
            : base(shop, shopSettings.JtlAccess, null)
        {
            // The shop id keeps the identifiers of different shops apart, e.g. shop 7 gives
            // "TaskSyncBestellungGet.shop=7".
            TaskIdentifierName = $"{CurrentTaskName}.shop={shop.Id}";
        }

        public TaskSyncBestellungGet(UShop shop, ShopSettings shopSettings, ModuloSplit split)
            : base(shop, shopSettings.JtlAccess, split)
        {
            // The split's string form is appended, so two splits of the same shop get different
            // identifiers.
            TaskIdentifierName = $"{CurrentTaskName}.shop={shop.Id}.split={split}";
        }

        public override void OnCreate()
        {
            base.OnCreate();
            var appSettings = ApplicationSettings.Load(Unicorn);
            // A stored value of zero or below is reset to 1 instead of incremented, so a counter
            // that has drifted negative starts again at 1; a stored 2 becomes 3.
            appSettings.OrderSyncActive = appSettings.OrderSyncActive <= 0 ? 1 : appSettings.OrderSyncActive + 1;
            ApplicationSettings.Save(appSettings, "Worker::TaskSyncBestellungGet", true);
        }

        public override void OnDestroy()
        {
            // The calling thread is blocked for 5 seconds before the counter is lowered.
            Thread.Sleep(5000);
            var appSettings = ApplicationSettings.Load(Unicorn);
            // The counter never goes below 0: a stored 0 or negative value stays 0, a stored 3
            // becomes 2.
            appSettings.OrderSyncActive = appSettings.OrderSyncActive <= 0 ? 0 : appSettings.OrderSyncActive - 1;
            ApplicationSettings.Save(appSettings, "Worker::TaskSyncBestellungGet", true);
        }

        /// <summary>
        /// Status text for this shop and task type; a failed write is only logged, so status
        /// updates never stop the sync that calls them.
        /// </summary>
        public void SetJob(string job)
        {
            try
            {
                UTask.SetJob(Unicorn, MarketplaceConnector.Shop, CurrentTaskType, null, 0, lastExecutor, job);
            }
            catch (Exception e)
            {
                Log.Warning("Could not save task job {0} to database", job);
                Log.Warning(e, MarketplaceConnector.Shop);
            }
        }

        public override void DeleteJob()
        {
            try
            {
                // Uses the same key as SetJob (shop, task type, null, 0), so it removes the record
                // SetJob writes.
                UTask.Delete(Unicorn, MarketplaceConnector.Shop, CurrentTaskType, null, 0);
            }
            catch (Exception e)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(e, MarketplaceConnector.Shop);
            }
        }

        private string _licenceKey;
        /// <summary>
        /// Fetched lazily and cached; because the check is IsNullOrEmpty, a null or empty result is
        /// fetched again on every access.
        /// </summary>
        private string LicenceKey
        {
            get
            {
                if (string.IsNullOrEmpty(_licenceKey))
                {
                    _licenceKey = Lic.GetLicence(Licence);
                }

                return _licenceKey;
            }
        }

        private string _licenceMail;
        /// <summary>
        /// Same lazy caching as LicenceKey: an empty mail address is looked up again each time.
        /// </summary>
        private string LicenceMail
        {
            get
            {
                if (string.IsNullOrEmpty(_licenceMail))
                {
                    _licenceMail = Lic.GetEMail(Licence);
                }

                return _licenceMail;
            }
        }

        /// <summary>
        /// Returns the number of orders fetched, -1 when the Wawi version check fails, and 0 when
        /// the connector supports SyncLogistiker, because TaskSyncLogistiker handles that case
        /// instead.
        /// </summary>
        protected override int DoWork()
        {
            if (MarketplaceConnector.Supports(Features.SyncLogistiker))
            {
                return 0;
            }

            try
            {
                var shop = MarketplaceConnector.Shop;
                SetJob($"Process {CurrentTaskName} for shop {shop}");
                Log.Method();
                CheckForInterruptFlag();

                if (!TVersion.CheckWawiVersion(Wawi))
                    return -1;

                // Waits for the Wawi background worker before the order list is read.
                CheckWawiWorkerStateAndWait();
                // Sleeps rand.Next(1, 50) * 100 ms, i.e. 100 to 4900 ms, not 1 to 5 seconds,
                // because only the upper bound is scaled by 10.
                WaitRandom(1, 5, $"to check new order for shop {shop}");
                SetJob($"Check new order for shop {shop}");
                // The list is read once; the same object gives the count in the messages, the loop
                // and the return value.
                var bestellungen = MarketplaceConnector.Bestellungen;
                var message = $"Got {bestellungen.Count} Bestellungen for shop {shop}";
                SetJob(message);
                Log.ReleaseVerbose(message);
                // Sleeps 100 to 29,900 ms before the orders are processed.
                WaitRandom(1, 30, $"to process the Bestellungen for shop {shop}");
                CheckForInterruptFlag();

                var shopSettings = ShopSettings.Load(Unicorn, shop);
                // Defaults used when no company record is found or the lookup throws.
                var licencePlz = "00000";
                var licenceLand = Land.DE;
                // This flag picks the old or the new table classes here and again in the stock
                // checks inside HandleBestellung.
                var oldVersion = TVersion.IsOld(Wawi, shop.Id);

                try
                {
                    if (oldVersion)
                    {
                        var firma = Draderel.Wawi.JTL.Table.TFirma.GetFromJtlAccess(Wawi, shopSettings.JtlAccess);
                        if (firma != null)
                        {
                            licencePlz = firma.PLZ;
                            // The old table only offers the country name; an unknown name falls
                            // back to DE.
                            licenceLand = Land.GetLand(firma.Land) ?? Land.DE;
                        }
                    }
                    else
                    {
                        var firma = Draderel.Wawi.JTL.NewTable.TFirma.GetFromJtlAccess(Wawi, shopSettings.JtlAccess);
                        if (firma != null)
                        {
                            licencePlz = firma.PLZ;
                            // The new table tries the country name, then the ISO code, then DE.
                            licenceLand = Land.GetLand(firma.Land) ?? Land.GetLandFromIso(firma.LandISO) ?? Land.DE;
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failed company lookup is only logged; the orders are still processed with
                    // the defaults.
                    Log.Warning(e, shop);
                }

                // A language is passed only when the connector supports exactly one; with zero or
                // several, null goes to AddBestellung.
                Sprache sprache = null;
                if (MarketplaceConnector.SupportedLanguages.Count == 1)
                {
                    sprache = MarketplaceConnector.SupportedLanguages[0];
                }

                // Each order has its own try block, so one failing order is logged and the rest
                // are still handled.
                foreach (var bestellung in bestellungen)
                {
                    try
                    {
                        HandleBestellung(bestellung, licencePlz, licenceLand, sprache, oldVersion, shop, shopSettings,
                            JtlConnector, Wawi, Unicorn,
                            LicenceKey, LicenceMail, MarketplaceConnector);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, shop);
                    }
                }

                message = $"Finished {bestellungen.Count} Bestellungen for shop {shop}";
                SetJob(message);
                CheckForInterruptFlag();

                // Flush and Finish run once, after all orders, and only when no exception left the
                // loop.
                MarketplaceConnector.Flush();
                MarketplaceConnector.Finish();
                return bestellungen.Count;
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
                return 0;
            }
        }

        /// <summary>
        /// Static and fed only through its parameters, so it uses no instance state of the task.
        /// Steps in order: derive status, fill addresses, AddBestellung with callbacks, then status
        /// follow-ups. Any exception is caught at the end and logged, never rethrown.
        /// </summary>
        public static void HandleBestellung(Bestellung bestellung, string licencePlz, Land licenceLand, Sprache sprache, bool oldVersion,
            UShop shop, ShopSettings shopSettings, JtlConnector jtlConnector, DatabaseConnector wawi, DatabaseConnector unicorn,
            string licenceKey, string licenceMail, MarketplaceConnector marketplaceConnector)
        {
            try
            {
                Log.ReleaseVerbose($"Check Bestellung {bestellung} for shop {shop}");
                ProcessUtilsSettings.CheckAndThrottleCPU();

                try
                {
                    // Each flag starts true and is cleared by the first non-null item whose
                    // matching value equals false; null items are skipped.
                    var storniert = true;
                    var versendet = true;
                    var retourniert = true;

                    // Without this check an order with no non-null items would keep all three
                    // flags true and be marked returned.
                    var anyStatus = false;

                    foreach (var artikel in bestellung.Artikel)
                    {
                        if (artikel == null)
                            continue;

                        anyStatus = true;

                        if (artikel.Storniert == false)
                        {
                            storniert = false;
                        }

                        if (artikel.Versendet == false)
                        {
                            versendet = false;
                        }

                        if (artikel.Retourniert == false)
                        {
                            retourniert = false;
                        }
                    }

                    if (!anyStatus)
                    {
                        Log.Warning($"Order {bestellung} has no products. Skip order", shop);
                        // The order is skipped before AddBestellung, so it is not imported at all.
                        return;
                    }

                    // Later assignments win, so Retourniert beats Storniert, which beats
                    // Versendet; e.g. all items shipped and all returned gives Retourniert. If no
                    // flag holds for every item, the status from the connector is kept.
                    if (versendet)
                    {
                        bestellung.BestellStatus = Status.Versendet;
                    }

                    if (storniert)
                    {
                        bestellung.BestellStatus = Status.Storniert;
                    }

                    if (retourniert)
                    {
                        bestellung.BestellStatus = Status.Retourniert;
                    }
                }
                catch (Exception e)
                {
                    // Only the message is logged, and processing continues with the address step.
                    Log.Warning(e.Message, shop);
                }

                try
                {
                    // An address counts as missing when its Adresse is null or StrHr is empty. The
                    // fallbacks run in a fixed order: billing from shipping, shipping from
                    // billing, both from the customer, and last the customer from billing. Billing
                    // therefore prefers the shipping address over the customer address.
                    if (marketplaceConnector.Supports(Features.OrderConfirmationRemoveCustomerAddress))
                    {
                        if (bestellung.Rechnungsanschrift?.Adresse == null || bestellung.Rechnungsanschrift.Adresse.StrHr.IsNullOrEmpty())
                        {
                            if (bestellung.Lieferanschrift != null && bestellung.Lieferanschrift.Adresse != null && bestellung.Lieferanschrift.Adresse.StrHr.HasContent())
                            {
                                bestellung.Rechnungsanschrift = bestellung.Lieferanschrift;
                            }
                        }

                        if (bestellung.Lieferanschrift?.Adresse == null || bestellung.Lieferanschrift.Adresse.StrHr.IsNullOrEmpty())
                        {
                            if (bestellung.Rechnungsanschrift != null && bestellung.Rechnungsanschrift.Adresse != null && bestellung.Rechnungsanschrift.Adresse.StrHr.HasContent())
                            {
                                bestellung.Lieferanschrift = bestellung.Rechnungsanschrift;
                            }
                        }

                        if (bestellung.Rechnungsanschrift?.Adresse == null || bestellung.Rechnungsanschrift.Adresse.StrHr.IsNullOrEmpty())
                        {
                            if (bestellung.Kunde != null && bestellung.Kunde.Adresse != null && bestellung.Kunde.Adresse.StrHr.HasContent())
                            {
                                bestellung.Rechnungsanschrift = Anschrift.NewFromKunde(bestellung.Kunde);
                            }
                        }

                        if (bestellung.Lieferanschrift?.Adresse == null || bestellung.Lieferanschrift.Adresse.StrHr.IsNullOrEmpty())
                        {
                            if (bestellung.Kunde != null && bestellung.Kunde.Adresse != null && bestellung.Kunde.Adresse.StrHr.HasContent())
                            {
                                bestellung.Lieferanschrift = Anschrift.NewFromKunde(bestellung.Kunde);
                            }
                        }

                        // Runs last, so the customer can be rebuilt from a billing address that
                        // was itself filled in just above.
                        if (bestellung.Kunde?.Adresse == null || bestellung.Kunde.Adresse.StrHr.IsNullOrEmpty())
                        {
                            if (bestellung.Rechnungsanschrift != null && bestellung.Rechnungsanschrift.Adresse != null && bestellung.Rechnungsanschrift.Adresse.StrHr.HasContent())
                            {
                                bestellung.Kunde = bestellung.Rechnungsanschrift.ToKunde();
                            }
                        }

                        // Applies only to the two sync-action states, and only when no fallback
                        // produced a billing address.
                        if (bestellung.BestellStatus == Status.SyncActionCancel || bestellung.BestellStatus == Status.SyncActionComplete)
                        {
                            if (bestellung.Rechnungsanschrift?.Adresse == null || bestellung.Rechnungsanschrift.Adresse.StrHr.IsNullOrEmpty())
                            {
                                // The order is moved to ZahlungsFreigabe and every payment field
                                // is cleared, so no payment data goes into the import.
                                bestellung.BestellStatus = Status.ZahlungsFreigabe;
                                bestellung.Bezahlt = false;
                                bestellung.Zahlungsart = Zahlungsart.Unbekannt;
                                bestellung.Zahlungen.Clear();
                                bestellung.ZahlungsDatum = null;
                                bestellung.ZahlungsTransactionId = null;
                                bestellung.ZahlungszielTage = 0;
                                bestellung.ZahlungDaten = null;
                                bestellung.ZahlungsartIstÜberweisungMitAnderenBankdaten = false;
                                bestellung.ZahlungsartIstKreditkarte = false;
                                bestellung.ZahlungsartIstLastschrift = false;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e.Message, shop);
                }

                // AddBestellung gets three callbacks: the first validates an address, the second
                // runs confirmation or stockout cancellation, and the third is empty.
                jtlConnector.AddBestellung(wawi, unicorn, bestellung, licenceKey, licencePlz, licenceLand, sprache,
                (checkAddress) =>
                {
                    try
                    {
                        // Validation errors are only logged verbosely, so they do not stop the
                        // import.
                        AdressValidierer.Check(unicorn, jtlConnector.Shop, checkAddress);
                    }
                    catch (Exception e)
                    {
                        Log.ReleaseVerbose(e);
                    }
                },
                (onSuccess) =>
                {
                    // The else-if means a connector that supports SyncAuftragsbestätigung never
                    // reaches the stock-only cancellation branch, even when it also supports
                    // SyncStorno.
                    if (marketplaceConnector.Supports(Features.SyncAuftragsbestätigung))
                    {
                        try
                        {
                            var auftrags = marketplaceConnector.OrderBestätigungsMethode;
                            switch (auftrags)
                            {
                                case OrderBestätigung.OrderConfirmation:
                                {
                                    // An item fails the stock check when its WawiId is 0 or below,
                                    // or its stock is negative; zero stock passes. With the new
                                    // tables stock is checked only when UseLagerbestand is true,
                                    // so items without stock tracking always pass. E.g. stock 0
                                    // passes, -1 fails.
                                    var onStock = true;
                                    foreach (var artikel in bestellung.Artikel)
                                    {
                                        if (artikel.WawiId <= 0)
                                        {
                                            onStock = false;
                                            break;
                                        }

                                        if (oldVersion)
                                        {
                                            var lagerbestand = Draderel.Wawi.JTL.Table.VLagerbestandEx.GetLagerbestand(wawi, artikel);
                                            if (lagerbestand < 0)
                                            {
                                                onStock = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            var useLagerbestand = VStandardArtikel.UseLagerbestand(wawi, artikel);
                                            if (useLagerbestand)
                                            {
                                                var lagerbestand = Draderel.Wawi.JTL.NewTable.VLagerbestandEx.GetLagerbestand(wawi, artikel);
                                                if (lagerbestand < 0)
                                                {
                                                    onStock = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (onStock)
                                    {
                                        // On success the confirmation is recorded in Unicorn; the
                                        // error callback is empty, so a failed confirmation leaves
                                        // no record.
                                        marketplaceConnector.SettAuftragsbestätigung(new BestellVersandInfo(bestellung),
                                        (suc) =>
                                        {
                                            try
                                            {
                                                UBestellung.SetOrderConfirmation(unicorn, shop, bestellung, true);
                                            }
                                            catch (Exception e)
                                            {
                                                Log.ReleaseVerbose(e);
                                            }
                                        },
                                        (err) =>
                                        {
                                        }
                                        );
                                    }
                                    else if (shopSettings.AutoStornoOnStockout)
                                    {
                                        var storno = new Storno(bestellung, StornoReason.ArticleStockout);
                                        marketplaceConnector.SettStorno(storno,
                                        (ignore) =>
                                        {
                                            // The cancellation is written to the Wawi only after
                                            // the marketplace accepts it.
                                            jtlConnector.SetStorno(wawi, unicorn, storno, licenceKey, licenceMail);
                                        },
                                        (errors) =>
                                        {
                                            // An order the marketplace reports as already
                                            // cancelled, or already in that state, is treated like
                                            // a success and still cancelled in the Wawi; any other
                                            // error is only logged.
                                            if (errors.Any(error => error.Code == ItemError.Bestellungen.OrderAlreadyCancelled.Code)
                                                || errors.Any(error => error.Code == ItemError.Bestellungen.OrderStateAlreadySet.Code))
                                            {
                                                jtlConnector.SetStorno(wawi, unicorn, storno, licenceKey, licenceMail);
                                            }
                                            else
                                            {
                                                Log.Warning("Could not set {0} Storno: {1}", shop, storno.Bestellung, errors.AsString());
                                            }
                                        }, true);
                                    }

                                    break;
                                }
                                // The confirmation is sent with no stock check; any other
                                // confirmation method matches no case and does nothing.
                                case OrderBestätigung.OrderConfirmationWhenShipped:
                                {
                                    marketplaceConnector.SettAuftragsbestätigung(new BestellVersandInfo(bestellung),
                                    (suc) =>
                                    {
                                        try
                                        {
                                            UBestellung.SetOrderConfirmation(unicorn, shop, bestellung, true);
                                        }
                                        catch (Exception e)
                                        {
                                            Log.ReleaseVerbose(e);
                                        }
                                    },
                                    (err) =>
                                    {
                                    }
                                    );

                                    break;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Exceptions while confirming are logged and do not reach
                            // AddBestellung.
                            Log.Warning(e, shop);
                        }
                    }
                    else if (marketplaceConnector.Supports(Features.SyncStorno) && shopSettings.AutoStornoOnStockout)
                    {
                        // Same stock rules as the confirmation branch: WawiId 0 or below, or
                        // negative stock where stock applies, counts as out of stock.
                        var onStock = true;
                        foreach (var artikel in bestellung.Artikel)
                        {
                            if (artikel.WawiId <= 0)
                            {
                                onStock = false;
                                break;
                            }

                            if (oldVersion)
                            {
                                var lagerbestand = Draderel.Wawi.JTL.Table.VLagerbestandEx.GetLagerbestand(wawi, artikel);
                                if (lagerbestand < 0)
                                {
                                    onStock = false;
                                    break;
                                }
                            }
                            else
                            {
                                var useLagerbestand = VStandardArtikel.UseLagerbestand(wawi, artikel);
                                if (useLagerbestand)
                                {
                                    var lagerbestand = Draderel.Wawi.JTL.NewTable.VLagerbestandEx.GetLagerbestand(wawi, artikel);
                                    if (lagerbestand < 0)
                                    {
                                        onStock = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (!onStock)
                        {
                            var storno = new Storno(bestellung, StornoReason.ArticleStockout);
                            marketplaceConnector.SettStorno(storno,
                            (ignore) =>
                            {
                                jtlConnector.SetStorno(wawi, unicorn, storno, licenceKey, licenceMail);
                            },
                            (errors) =>
                            {
                                // Already cancelled or already-set states are treated like a
                                // success, the same as in the confirmation branch.
                                if (errors.Any(error => error.Code == ItemError.Bestellungen.OrderAlreadyCancelled.Code)
                                    || errors.Any(error => error.Code == ItemError.Bestellungen.OrderStateAlreadySet.Code))
                                {
                                    jtlConnector.SetStorno(wawi, unicorn, storno, licenceKey, licenceMail);
                                }
                                else
                                {
                                    Log.Warning("Could not set {0} Storno: {1}", shop, storno.Bestellung, errors.AsString());
                                }
                            }, true);
                        }
                    }
                },
                (onError) =>
                {
                });

                // These follow-ups use the status derived above and run once AddBestellung
                // returns; each has its own try block, so one failure does not skip the next.
                try
                {
                    if (bestellung.BestellStatus == Status.Versendet)
                    {
                        UBestellung.SetSend(unicorn, shop, bestellung, true, true);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, shop);
                }

                try
                {
                    if (bestellung.BestellStatus == Status.Storniert)
                    {
                        // The order's own cancellation is used when present; otherwise a new one
                        // with reason JtlAutomatik is created.
                        jtlConnector.SetStorno(wawi, unicorn, bestellung.Storno ?? new Storno(bestellung, StornoReason.JtlAutomatik), licenceKey, licenceMail);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, shop);
                }

                try
                {
                    if (bestellung.BestellStatus == Status.Retourniert)
                    {
                        UBestellung.SetReturned(unicorn, shop, bestellung, true);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, shop);
                }
            }
            catch (Exception e)
            {
                // Catches everything, including exceptions from AddBestellung, so one failing
                // order is only logged.
                Log.Warning(e, shop);
            }
        }

        /// <summary>
        /// rand.Next has an exclusive upper bound, so the wait is (minSeconds to maxSeconds*10-1) *
        /// 100 ms; for (1, 30) that is 100 to 29,900 ms.
        /// </summary>
        private void WaitRandom(int minSeconds, int maxSeconds, string getDownForWhat)
        {
            var rand = new Random();
            var waitMs = rand.Next(minSeconds, maxSeconds * 10) * 100;
            var message = $"Wait {waitMs}ms {getDownForWhat}";
            SetJob(message);
            Thread.Sleep(waitMs);
        }

        private void CheckWawiWorkerStateAndWait()
        {
            var shop = MarketplaceConnector.Shop;

            SetJob($"Check wawi worker state for shop {shop}");
            // Waits only when the Wawi background service is enabled for this shop.
            if (THintergrundDienst.IsEnabled(Wawi, shop))
            {
                // main intereset: make sure we do not grab read lock while wawi worker grabs write lock
                // simple approach: check last executing time of wawi hintergrund/worker. if we wait
                // less than 90 seconds, the maximum lock time of the worker is < 90 seconds
                var waitTime = TWorkerInfo.GetWaitTime(Wawi);
                // waitTime is treated as seconds; e.g. 90 waits 45 s and 20 waits 20 s.
                if (waitTime > 0)
                {
                    // just wait max 45 seconds.
                    // no interest wait for 90 seconds here
                    var endTime = DateTime.Now.AddSeconds(Math.Min(waitTime, 45));
                    SetJob($"Wait till {endTime} for shop {shop}");

                    // Polls in 2.5 s steps and checks the interrupt flag between them, so the wait
                    // can run about 2.5 s past endTime.
                    while (DateTime.Now < endTime)
                    {
                        Thread.Sleep(2500);
                        CheckForInterruptFlag();
                    }
                }
            }
        }
    }
}
